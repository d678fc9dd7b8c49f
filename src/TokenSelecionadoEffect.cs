/*
 * Pulses a tk2d sprite's scale between 1 and 1.1 at one unit per second, so one grow-and-shrink
 * cycle takes about 0.2 s. Aumenta starts false, so the sprite first shrinks to 1.
 */
using UnityEngine;

public class TokenSelecionadoEffect : MonoBehaviour 
{
	private tk2dSprite sprite;
	private float scale;
	private bool Aumenta;

	// Use this for initialization
	void Start () 
	{
		sprite = gameObject.GetComponent<tk2dSprite>();
		scale = sprite.scale.x;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (Aumenta)
		{
			scale += Time.deltaTime;
			if (scale > 1.1f)
			{
				scale = 1.1f;
				Aumenta = false;
			}
			sprite.scale = new Vector3(scale, scale, scale);
		}
		else
		{
			scale -= Time.deltaTime;
			if (scale < 1)
			{
				scale = 1f;
				Aumenta = true;
			}
			sprite.scale = new Vector3(scale, scale, scale);
		}
	}
}
