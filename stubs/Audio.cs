// Stand-in for Unity's audio: AudioClip, AudioSource.PlayOneShot (recorded, not played)
// and the listener's volume.
namespace UnityEngine
{
    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        // The last clip played
        public AudioClip lastPlayed;

        public void PlayOneShot(AudioClip clip)
        {
            lastPlayed = clip;
        }
    }

    public static class AudioListener
    {
        public static float volume { get; set; } = 1;
    }
}
