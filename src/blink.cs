/*
 * Makes the Image on this object blink. Start caches the Image and launches a coroutine that
 * toggles its alpha for as long as it runs, and StopBlinking ends it.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class blink : MonoBehaviour
{
    private Image image;

    void Start()
    {
        image = GetComponent<Image>();
        StartBlinking();
    }

    void Update()
    {
    }

    /// <summary>
    /// Switches the alpha between 0 and 1 every 0.6 s; any alpha but exactly 0 switches to 0.
    /// </summary>
    IEnumerator Blink()
    {
        while (true)
        {
            switch (image.color.a.ToString())
            {
                case "0":
                    image.color = new Color(image.color.r, image.color.g, image.color.b, 1);
                    yield return new WaitForSeconds(0.6f);
                    break;
                case "1":
                default:
                    image.color = new Color(image.color.r, image.color.g, image.color.b, 0);
                    yield return new WaitForSeconds(0.6f);
                    break;
            }
        }
    }

    void StartBlinking()
    {
        // Stopping first keeps a repeated call from running two toggling loops at once.
        StopAllCoroutines();
        // The coroutine is started by name, so this string must stay equal to the coroutine
        // method's name.
        StartCoroutine("Blink");
    }

    void StopBlinking()
    {
        StopAllCoroutines();
    }
}
