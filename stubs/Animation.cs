// Stand-in for Unity's Animation and Animator: they record what was played.
namespace UnityEngine
{
    public class Animation : Behaviour
    {
        public bool isPlaying { get; private set; }

        public bool Play()
        {
            isPlaying = true;
            return true;
        }
    }

    public class Animator : Behaviour
    {
        // The last state played
        public string playedState;

        public void Play(string stateName)
        {
            playedState = stateName;
        }
    }
}
