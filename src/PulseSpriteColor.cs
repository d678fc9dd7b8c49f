/*
 * Pulses the colour of a placed object's sprite between white and PulseColor while enabled (its
 * BaseSprite enables it while selected); disabling it leaves the sprite white.
 */
using UnityEngine;

public class PulseSpriteColor : MonoBehaviour
{
    public Color PulseColor = new Color(0.6f, 1f, 0.6f, 1f);
    public float Speed = 1f;

    private float time;

    private void Update()
    {
        time += Time.deltaTime;
        GetComponent<tk2dBaseSprite>().color = Color.Lerp(Color.white, PulseColor, Mathf.Abs(Mathf.Sin(time * Speed * Mathf.PI)));
    }

    private void OnDisable()
    {
        GetComponent<tk2dBaseSprite>().color = Color.white;
    }
}
