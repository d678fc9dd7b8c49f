// Stand-in for UnityEditor: the Editor base class an inspector file derives from (no editor runs here).
namespace UnityEditor
{
    public class Editor : UnityEngine.ScriptableObject
    {
        public UnityEngine.Object target { get; set; }
        public UnityEngine.Object[] targets { get { return new[] { target }; } }
        public virtual void OnInspectorGUI() { }
        public bool DrawDefaultInspector() { return false; }
        public void Repaint() { }
    }

    [System.AttributeUsage(System.AttributeTargets.Class, AllowMultiple = true)]
    public class CustomEditor : System.Attribute
    {
        public CustomEditor(System.Type inspectedType) { }
        public CustomEditor(System.Type inspectedType, bool editorForChildClasses) { }
    }
}
