/*
 * Touching this object fades a UI image to black over 0.2 seconds and moves the touching object to
 * the destination. It then swaps cameras through the CameraSwitchScript on this same object and
 * fades the image back to clear.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Teleporter : MonoBehaviour
{
    public Transform destintation;
    public Image image;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        // The colliding object's transform is passed in so the coroutine can move it once the fade
        // ends.
        StartCoroutine(FadeTo(1.0f, 0.2f, collision.gameObject.transform));
    }

    IEnumerator FadeTo(float aValue, float aTime, Transform _transform)
    {
        float alpha = image.color.a;
        for (float t = 0.0f; t < 1.0f; t += Time.deltaTime / aTime)
        {
            Color newColor = new Color(0, 0, 0, Mathf.Lerp(alpha, aValue, t));
            image.color = newColor;
            yield return null;
        }

        Teleport(_transform, destintation);
        GetComponent<CameraSwitchScript>().SwitchCameras();

    }

    IEnumerator FadeTo(float aValue, float aTime)
    {
        float alpha = image.color.a;
        for (float t = 0.0f; t < 1.0f; t += Time.deltaTime / aTime)
        {
            Color newColor = new Color(0, 0, 0, Mathf.Lerp(alpha, aValue, t));
            image.color = newColor;
            yield return null;
        }
    }

    void Teleport(Transform target, Transform destination)
    {
        target.position = destintation.position;
        // The fade back runs over the following frames, so the camera switch made right after this
        // call happens while the screen is still dark.
        StartCoroutine(FadeTo(0.0f, 0.2f));
    }
}
