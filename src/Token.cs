/*
 * A pooled token on the board: Blocked while an effect plays over it, and the fade it uses to
 * come back.
 */
using UnityEngine;

public class Token : MonoBehaviour {
    public bool Blocked;
    public SpriteFadeInOut FadeInOutEffect;
}
