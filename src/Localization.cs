/*
 * Switches the selected locale from a dropdown or from a direct call, and keeps its GameObject
 * across scene loads. Both entry points share the active flag, so a request made while a change is
 * still waiting for initialization is dropped, not queued.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Localization.Settings;

using TMPro;

public class Localization : MonoBehaviour
{
    bool active = false;

    public TMP_Dropdown languageDropdown;

    /// <summary>
    /// Static, so the last chosen index can be read from any script after a scene change.
    /// </summary>
    public static int currentLocaleID;

    void Start()
    {
        if (languageDropdown != null)
        {
            languageDropdown.onValueChanged.AddListener(OnDropdownValueChanged);
        }
        DontDestroyOnLoad(gameObject);
    }

    public void OnDropdownValueChanged(int index)
    {
        if (active)
        {
            return;
        }

        StartCoroutine(SetLocale(index));
    }

    public void ChangeLocale(int localID)
    {
        if (active)
        {
            return;
        }

        StartCoroutine(SetLocale(localID));
    }

    IEnumerator SetLocale(int _localID)
    {
        active = true;
        yield return LocalizationSettings.InitializationOperation;
        // The index must fall within the available locales list.
        LocalizationSettings.SelectedLocale = LocalizationSettings.AvailableLocales.Locales[_localID];
        Debug.Log(_localID);
        currentLocaleID = _localID;
        active = false;
    }
}
