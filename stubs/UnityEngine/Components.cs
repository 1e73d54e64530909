// A stand-in for the Unity engine and its renderer: components that hold state and draw nothing.
namespace UnityEngine
{
    public class Animator : Component
    {
        public string state { get; private set; } = "";

        public void CrossFade(string stateName, float transitionDuration)
        {
            state = stateName;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo(state);
        }
    }

    public struct AnimatorStateInfo
    {
        private readonly string state;

        internal AnimatorStateInfo(string state)
        {
            this.state = state;
        }

        public bool IsName(string name)
        {
            return name == state;
        }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public float volume = 1f;

        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    public class TextMesh : Component
    {
        public string text = "";
        public Color color = Color.white;
    }

    /// <summary>
    /// Art is a blank placeholder: a renderer with no picture.
    /// </summary>
    public class Renderer : Component
    {
        public int sortingOrder;
    }

    public class Camera : Component
    {
        public float orthographicSize;

        /// <summary>
        /// What the last frame drew, made anew each frame.
        /// </summary>
        public RenderTexture targetTexture;
    }

    public class Material : Object
    {
    }

    /// <summary>
    /// Holds no pixels: a blit records its source and material.
    /// </summary>
    public class RenderTexture : Object
    {
        public RenderTexture source;
        public Material material;
    }

    public static class Graphics
    {
        public static void Blit(RenderTexture source, RenderTexture dest, Material mat = null)
        {
            dest.source = source;
            dest.material = mat;
        }
    }
}
