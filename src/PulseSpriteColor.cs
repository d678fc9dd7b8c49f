/*
 * Pulses the colour of a placed object's sprite (its BaseSprite runtime keeps one). The pulse
 * comes with the garden issue (5).
 */
using UnityEngine;

public class PulseSpriteColor : MonoBehaviour {
}
