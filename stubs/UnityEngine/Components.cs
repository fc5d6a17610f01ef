// Stand-in of Unity's built-in components as plain data (Camera, SpriteRenderer, Sprite,
// Collider2D, BoxCollider2D, CanvasGroup, AudioSource, Canvas): nothing is drawn or played.
// Not Unity's code.
namespace UnityEngine
{
    /// <summary>
    /// An orthographic camera looking along z; a screen of pixelWidth by pixelHeight shows
    /// 2 * orthographicSize world units high.
    /// </summary>
    public sealed class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        public int pixelWidth = 1920;
        public int pixelHeight = 1080;

        private float UnitsPerPixel => 2f * orthographicSize / pixelHeight;

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 camera = transform.position;
            return new Vector3(
                camera.x + (position.x - pixelWidth * 0.5f) * UnitsPerPixel,
                camera.y + (position.y - pixelHeight * 0.5f) * UnitsPerPixel,
                camera.z + position.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 camera = transform.position;
            return new Vector3(
                (position.x - camera.x) / UnitsPerPixel + pixelWidth * 0.5f,
                (position.y - camera.y) / UnitsPerPixel + pixelHeight * 0.5f,
                position.z - camera.z);
        }
    }

    /// <summary>
    /// A blank placeholder picture known by its name.
    /// </summary>
    public sealed class Sprite : Object { }

    public sealed class SpriteRenderer : Behaviour
    {
        public Sprite sprite;
        public bool flipX;
    }

    public class Collider2D : Behaviour
    {
        public Vector2 offset;
    }

    /// <summary>
    /// A box of size world units around its transform's position; EngineLoop reports overlaps.
    /// </summary>
    public sealed class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;
    }

    public sealed class CanvasGroup : Behaviour
    {
        public float alpha = 1f;
        public bool blocksRaycasts = true;
        public bool interactable = true;
    }

    public sealed class AudioSource : Behaviour
    {
        public float volume = 1f;
        public bool mute;
        public bool loop;
        public bool playOnAwake = true;

        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }

        private void Awake()
        {
            if (playOnAwake)
                Play();
        }
    }

    public sealed class Canvas : Behaviour
    {
        public static void ForceUpdateCanvases() { }
    }
}
