/*
 * Plays an intro. After a delay it fades the first text in. Then each key press activates the
 * element at the current index, fades it in and advances. Once the index passes the last element,
 * a key press fades a black image in and loads "Main Scene". Each fade runs as its own coroutine
 * while the main routine waits fadeDuration, so key presses during a fade are not read.
 */
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

using System.Collections;

public class SceneText : MonoBehaviour
{
    public TextMeshProUGUI[] textObjects;
    public float delayBeforeText = 3f;
    public float fadeDuration = 1f;
    public Image fadeImage;

    private int currentTextIndex = 0;

    void Start()
    {
        StartCoroutine(ShowTextAndLoad());
    }

    IEnumerator ShowTextAndLoad()
    {
        yield return new WaitForSeconds(delayBeforeText);

        StartCoroutine(FadeInText());

        yield return new WaitForSeconds(fadeDuration);

        int keyCount = 0;
        while (keyCount < 3)
        {
            if (Input.anyKeyDown)
            {
                if (currentTextIndex < textObjects.Length)
                {
                    textObjects[currentTextIndex].gameObject.SetActive(true);
                    StartCoroutine(FadeInText());

                    yield return new WaitForSeconds(fadeDuration);

                    currentTextIndex++;
                }
                else
                {
                    StartCoroutine(FadeOut());

                    yield return new WaitForSeconds(fadeDuration);

                    SceneManager.LoadScene("Main Scene");
                }
            }

            // Without this yield the loop would spin inside one frame and hang until a key press
            // that can never register.
            yield return null;
        }
    }

    IEnumerator FadeInText()
    {
        int index = currentTextIndex;
        float elapsedTime = 0f;
        while (elapsedTime < fadeDuration)
        {
            // Example: with fadeDuration 1 and 0.25 s elapsed, alpha is 0.25. The colour is forced
            // to white, replacing any set in the inspector.
            float alpha = Mathf.Lerp(0f, 1f, elapsedTime / fadeDuration);
            // Keeps to the element that was current when the fade began.
            textObjects[index].color = new Color(1f, 1f, 1f, alpha);

            elapsedTime += Time.deltaTime;
            yield return null;
        }
        // The loop can end just before full opacity, so opacity is set here.
        textObjects[index].color = new Color(1f, 1f, 1f, 1f);
    }

    public IEnumerator FadeOut()
    {
        float elapsedTime = 0f;
        while (elapsedTime < fadeDuration)
        {
            float alpha = Mathf.Lerp(0f, 1f, elapsedTime / fadeDuration);
            fadeImage.color = new Color(0f, 0f, 0f, alpha);

            elapsedTime += Time.deltaTime;
            yield return null;
        }
        // Leaves the screen fully black while the next scene loads.
        fadeImage.color = new Color(0f, 0f, 0f, 1f);
    }
}
