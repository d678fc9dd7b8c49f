/*
 * A glowing sprite, switched on and off by GlowCoin while coins animate: while enabled its alpha
 * rises and falls Speed times a second.
 */
using UnityEngine;

public class Glow : MonoBehaviour
{
    public float Speed = 1f;

    private float time;

    private void Update()
    {
        time += Time.deltaTime;
        tk2dBaseSprite sprite = GetComponent<tk2dBaseSprite>();
        sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b, Mathf.Abs(Mathf.Sin(time * Speed * Mathf.PI)));
    }
}
