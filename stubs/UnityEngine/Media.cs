// A stand-in for the Unity engine: sound, sprites and the UI image. Nothing is drawn, and a sound
// is its clip's name printed on standard output.
namespace UnityEngine
{
    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public void PlayOneShot(AudioClip clip)
        {
            System.Console.WriteLine("sound: " + clip.name);
        }
    }

    public class Sprite : Object
    {
    }

    public class SpriteRenderer : Behaviour
    {
        public Sprite sprite;
        public bool flipX;
    }

    // The editor's drawing aid; there is no editor, so nothing is drawn.
    public static class Gizmos
    {
        public static Color color;

        public static void DrawWireSphere(Vector3 center, float radius)
        {
        }
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public float fillAmount;
    }
}
