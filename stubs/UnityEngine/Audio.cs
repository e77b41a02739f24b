// Stand-in for UnityEngine's audio (Unity can't run here): AudioSource, AudioClip and AudioListener hold the values set on them; no sound is made.
namespace UnityEngine
{
    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public float volume = 1f;

        // True after Play until Stop (a clip never ends on its own here).
        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
        public void PlayOneShot(AudioClip clip) { }
    }

    public class AudioListener : Behaviour
    {
        public static float volume = 1f;
    }
}
