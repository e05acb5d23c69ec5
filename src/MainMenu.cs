/*
 * On space, the title screen fades a UI image to opaque black over half a second and then loads
 * MainScene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MainMenu : MonoBehaviour
{
    public Image image;

    void Start()
    {

    }

    void Update()
    {
        if (Input.GetKeyDown("space"))
        {
            LoadSequence();
        }
    }

    void LoadSequence()
    {
       StartCoroutine(FadeTo(1.0f, 0.5f));
    }

    void LoadMainScene()
    {
       SceneManager.LoadScene("MainScene");
    }


    IEnumerator FadeTo(float aValue, float aTime)
    {
        // The fade lerps from the image's current alpha. Because t grows by deltaTime/aTime each
        // frame, the loop lasts about aTime seconds.
        float alpha = image.color.a;
        for (float t = 0.0f; t < 1.0f; t += Time.deltaTime / aTime)
        {
            Color newColor = new Color(0, 0, 0, Mathf.Lerp(alpha, aValue, t));
            image.color = newColor;
            yield return null;
        }

        // The scene loads only after the fade loop has finished.
        LoadMainScene();
    }

    /// <summary>
    /// Same fade toward any target alpha, but without loading a scene.
    /// </summary>
    IEnumerator FadeToNormal(float aValue, float aTime)
    {
        float alpha = image.color.a;
        for (float t = 0.0f; t < 1.0f; t += Time.deltaTime / aTime)
        {
            Color newColor = new Color(0, 0, 0, Mathf.Lerp(alpha, aValue, t));
            image.color = newColor;
            yield return null;
        }
    }
}
