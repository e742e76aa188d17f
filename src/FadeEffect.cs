/*
 * Fades a full-screen black image in or out at start, and fades a list of other images up from
 * zero to their recorded alpha as it does so. Start records each listed image's alpha, hides those
 * images, then starts one coroutine chosen by fadeType. Each coroutine runs once per frame for
 * fadeDuration seconds and scales every listed image by its recorded alpha. At the end it sets the
 * black image's final alpha and activates the images' GameObjects.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic; // Add this namespace for List<T>

public class FadeEffect : MonoBehaviour
{
    public enum FadeType { FadeIn, FadeOut } 

    public FadeType fadeType; 
    public float fadeDuration = 1.0f;
    public Image fadeImage;

    public GameObject fadeScreen;

    public List<Image> imagesToDisplay; 

    private List<float> originalAlphas; 

    void Start()
    {
        fadeImage = GetComponent<Image>();
        // Either coroutine overwrites this opaque black on its first frame.
        fadeImage.color = Color.black; 

        originalAlphas = new List<float>();
        foreach (Image img in imagesToDisplay)
        {
            // Stored for null entries too, so the alphas keep the list's indices.
            originalAlphas.Add(img != null ? img.color.a : 0f);
            if (img != null)
            {
                Color color = img.color;
                img.color = new Color(color.r, color.g, color.b, 0f);
            }
        }

        if (fadeType == FadeType.FadeIn)
        {
            StartCoroutine(FadeIn());
        }
        else if (fadeType == FadeType.FadeOut)
        {
            StartCoroutine(FadeOut());
        }
    }

    public IEnumerator FadeIn()
    {
        float elapsedTime = 0f;

        while (elapsedTime < fadeDuration)
        {
            // Example: with fadeDuration 2 and 0.5 s elapsed, t is 0.25, so the black alpha is
            // 0.75 and an image recorded at 0.8 gets 0.8 × 0.25 = 0.2.
            float alpha = Mathf.Lerp(1f, 0f, elapsedTime / fadeDuration);
            fadeImage.color = new Color(0f, 0f, 0f, alpha);

            for (int i = 0; i < imagesToDisplay.Count; i++)
            {
                Image img = imagesToDisplay[i];
                if (img != null)
                {
                    float originalAlpha = originalAlphas[i];  
                    img.color = new Color(img.color.r, img.color.g, img.color.b, originalAlpha * (1f - alpha)); 
                }
            }

            elapsedTime += Time.deltaTime;
            yield return null; 
        }

        // The loop can stop before t reaches 1, so the final alpha is set here.
        fadeImage.color = new Color(0f, 0f, 0f, 0f);

        // Activates the GameObject of every non-null listed image once the fade ends.
        ToggleImages(true);
    }

    public IEnumerator FadeOut()
    {
        float elapsedTime = 0f;

        while (elapsedTime < fadeDuration)
        {
            float alpha = Mathf.Lerp(0f, 1f, elapsedTime / fadeDuration);
            fadeImage.color = new Color(0f, 0f, 0f, alpha);

            for (int i = 0; i < imagesToDisplay.Count; i++)
            {
                Image img = imagesToDisplay[i];
                if (img != null)
                {
                    float originalAlpha = originalAlphas[i];  
                    // Here the images rise together with the black overlay rather than against it.
                    img.color = new Color(img.color.r, img.color.g, img.color.b, originalAlpha * alpha); 
                }
            }

            elapsedTime += Time.deltaTime;
            yield return null;
        }

        fadeImage.color = new Color(0f, 0f, 0f, 1f);

        ToggleImages(true);
    }

    private void ToggleImages(bool isActive) 
    {
        foreach (Image img in imagesToDisplay)
        {
            if (img != null)
            {
                img.gameObject.SetActive(isActive);
            }
        }
    }
}
