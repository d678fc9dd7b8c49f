// Stand-in for UnityEngine.KeyCode: Unity's key codes.
namespace UnityEngine
{
    public enum KeyCode
    {
        Delete = 127,
        Tab = 9,
        Return = 13,
        Escape = 27,
        Space = 32,
        Keypad0 = 256,
        UpArrow = 273,
        DownArrow = 274,
        RightArrow = 275,
        LeftArrow = 276,
        Alpha0 = 48,
        Plus = 43,
        Minus = 45,
        A = 97,
        N = 110,
        R = 114,
        S = 115,
        LeftShift = 304,
        RightControl = 305,
        LeftControl = 306,
        RightCommand = 309,
        LeftCommand = 310,
        Menu = 319,
        Mouse0 = 323
    }
}
