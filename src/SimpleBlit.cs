using UnityEngine;

/// <summary>
/// Lets the effect render in the editor without entering play mode.
/// </summary>
[ExecuteInEditMode]
public class SimpleBlit : MonoBehaviour
{
    public Material TransitionMaterial;
    // Called by camera to apply image effect
    void OnRenderImage(RenderTexture src, RenderTexture dst)
    {
        // The material's shader processes the whole camera image into dst.
        if (TransitionMaterial != null)
            Graphics.Blit(src, dst, TransitionMaterial);
    }
}
