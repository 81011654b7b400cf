// Stand-in for the Unity engine: assets kept as names (Sprite, Texture, Material, RenderSettings)
// and the components that only record what they were asked to do (AudioSource counts its plays,
// Animation records the clip playing, TextMesh holds its text). Written for this project.

namespace UnityEngine
{
    public class Sprite : Object
    {
        public Sprite() { }
        public Sprite(string name) { this.name = name; }
    }
    public class Texture : Object
    {
        public Texture() { }
        public Texture(string name) { this.name = name; }
    }
    public class Material : Object
    {
        public Material() { }
        public Material(string name) { this.name = name; }
    }

    public static class RenderSettings
    {
        public static Material skybox;
    }

    public class AudioSource : Behaviour
    {
        public int playCount;
        public bool isPlaying { get; private set; }
        public void Play() { playCount++; isPlaying = true; }
    }

    public class Animation : Behaviour
    {
        public string playingClip { get; private set; }
        public string lastCrossFade { get; private set; }
        // name of the clip Play() starts (the host sets it), and how many times Play() ran
        public string defaultClip = "";
        public int playCount;

        public bool Play() { playCount++; playingClip = defaultClip; return true; }

        public bool Play(string animation) { playCount++; playingClip = animation; return true; }
        public void CrossFade(string animation) { CrossFade(animation, 0.3f); }
        public void CrossFade(string animation, float fadeLength) { playingClip = animation; lastCrossFade = animation; }
    }

    public class TextMesh : Component
    {
        public string text = "";
    }
}
