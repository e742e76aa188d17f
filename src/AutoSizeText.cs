using TMPro;
using UnityEngine;
using UnityEngine.UI;

// Used for Loading Screen tips to automatically resize to fit the dialogue box 
// Make sure to set the text in AUTO SIZE
public class AutoSizeText : MonoBehaviour
{
    /// <summary>
    /// The Update loop rewrites this component's fontSize every frame. Its TextMeshPro auto-size
    /// setting is therefore overridden by the value computed here.
    /// </summary>
    public TextMeshProUGUI uiText;          // Assign the Text UI component in the Inspector
    public Button uiButton;          // Assign the Button UI component in the Inspector

    /// <summary>
    /// The size is recomputed every frame, so text changes and button resizes take effect on the
    /// next frame without any event.
    /// </summary>
    private void Update()
    {
        ResizeText();
    }

    private void ResizeText()
    {
        // If either reference is unassigned, the text keeps whatever size it last had.
        if (uiButton != null && uiText != null)
        {
            float buttonWidth = uiButton.GetComponent<RectTransform>().rect.width;
            float buttonHeight = uiButton.GetComponent<RectTransform>().rect.height;

            // The font asset argument is not read inside the calculation. Only uiText's current
            // settings are measured.
            float fontSize = CalculateFontSize(uiText.text, uiText.font, buttonWidth, buttonHeight);
            uiText.fontSize = fontSize;
        }
    }

    private float CalculateFontSize(string text, TMP_FontAsset fontAsset, float width, float height)
    {
        float minFontSize = 20.0f; // Default minimum font size
        // This assigns the text back to itself, so the measurement uses the string read a moment
        // earlier.
        uiText.text = text;
        // The search always starts at 20, then steps down 1 point at a time. Example: if 20 and 19
        // overflow but 18 fits, the result is 18. The size never grows above 20, even when there
        // is room.
        uiText.fontSize = minFontSize;

        float calculatedHeight = uiText.preferredHeight;
        // Both height and width must fit the button's rect. Each step re-reads preferredHeight and
        // preferredWidth at the new size.
        while (calculatedHeight > height || uiText.preferredWidth > width)
        {
            minFontSize--;
            uiText.fontSize = minFontSize;
            calculatedHeight = uiText.preferredHeight;
        }

        // The returned value equals the size already set on uiText. Assigning it in ResizeText
        // repeats the same value.
        return minFontSize;
    }
}
