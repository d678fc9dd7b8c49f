// Stand-in for UnityEngine.Timeline and UnityEngine.Playables: the files only import the namespace; the asset and director types are declared.
namespace UnityEngine.Timeline
{
    public class TimelineAsset : ScriptableObject
    {
        public double duration { get { return 0; } }
    }
}

namespace UnityEngine.Playables
{
    public enum PlayState { Paused = 0, Playing = 1 }

    public class PlayableAsset : ScriptableObject { }

    public class PlayableDirector : Behaviour
    {
        public PlayableAsset playableAsset { get; set; }
        public PlayState state { get; private set; }
        public double time { get; set; }
        public void Play() { state = PlayState.Playing; }
        public void Stop() { state = PlayState.Paused; time = 0; }
        public void Pause() { state = PlayState.Paused; }
    }
}
