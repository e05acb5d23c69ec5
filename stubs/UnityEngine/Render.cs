// A plain stand-in for the Unity engine's cameras, images, sprites, materials and audio: colours only.
using System;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public Color backgroundColor;
    }

    public class Material : Object
    {
        public Color color;
    }

    public class RenderTexture : Object
    {
        public Color color;
    }

    public static class Graphics
    {
        /// <summary>
        /// This stub multiplies the colours; in Unity the material's shader decides the result.
        /// </summary>
        public static void Blit(RenderTexture source, RenderTexture dest, Material mat) => dest.color = source.color * mat.color;
    }

    public class SpriteRenderer : Component
    {
        public Color color = new Color(1, 1, 1, 1);
    }

    public class AudioSource : Behaviour
    {
        public bool mute;
    }

    public class ExecuteInEditMode : Attribute
    {
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Color color = new Color(1, 1, 1, 1);
    }
}
