/*
 * A glowing sprite, switched on and off by GlowCoin while coins animate. The glow comes with the
 * garden issue (5).
 */
using UnityEngine;

public class Glow : MonoBehaviour {
}
