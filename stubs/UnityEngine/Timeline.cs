// Stand-in for UnityEngine.Timeline: the files only import the namespace; its asset type is declared so the namespace exists.
namespace UnityEngine.Timeline
{
    public class TimelineAsset : ScriptableObject { }
}
