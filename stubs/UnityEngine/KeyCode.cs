// Stand-in for UnityEngine.KeyCode: the keys the game asks for and the host presses, with Unity's values.
namespace UnityEngine
{
    public enum KeyCode
    {
        Return = 13,
        Escape = 27,
        Space = 32,
        RightArrow = 275,
        LeftArrow = 276,
        N = 110,
        R = 114,
        LeftShift = 304,
        Mouse0 = 323
    }
}
