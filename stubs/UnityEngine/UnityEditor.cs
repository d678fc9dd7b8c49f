// Stand-in for UnityEditor: the Editor base class an inspector file derives from (no editor runs here).
namespace UnityEditor
{
    public class Editor : UnityEngine.ScriptableObject
    {
        public virtual void OnInspectorGUI() { }
    }
}
