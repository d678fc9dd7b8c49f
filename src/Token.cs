/*
 * A pooled token on the board: Blocked while an effect plays over it, and the fade it uses to
 * come back. A token taken from the pool comes unblocked and opaque.
 */
using UnityEngine;

public class Token : MonoBehaviour
{
    public bool Blocked;
    public SpriteFadeInOut FadeInOutEffect;

    private void OnSpawned()
    {
        Blocked = false;
        FadeInOutEffect._sprite.color = Color.white;
    }
}
