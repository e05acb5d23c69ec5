/*
 * Pressing space fades this sprite's alpha from its current value toward a target that drops by
 * one ninth per item.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Fade : MonoBehaviour
{
    public int numberOfItems;
    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown("space") == true)
        {
            // Example: numberOfItems = 3 gives 1 - 3/9 ≈ 0.67, and 9 gives 0, fully transparent,
            // reached over about 0.5 seconds.
            StartCoroutine(FadeTo(1-1f/9*numberOfItems, 0.5f));
        }
    }

    IEnumerator FadeTo(float aValue, float aTime)
    {
        float alpha = GetComponent<SpriteRenderer>().color.a;
        for (float t = 0.0f; t < 1.0f; t += Time.deltaTime / aTime)
        {
            Color newColor = new Color(1, 1, 1, Mathf.Lerp(alpha, aValue, t));
            GetComponent<SpriteRenderer>().color = newColor;
            yield return null;
        }
    }
}
