/*
 * Picks random idle variations for an Animator. In Base.Idle a countdown runs; when it drops below
 * zero, ActualAnim becomes 1 or 2 and the next wait is 7–14 s. In any other state ActualAnim goes
 * back to 0.
 */
using UnityEngine;
using DarkTonic.MasterAudio;
using System;

public class HammingBird : MonoBehaviour
{
	protected Animator animator;
	public float Next = 5;

	void Start ()
	{
		animator = GetComponent<Animator> ();
	}

	void Update ()
	{
		if (animator.GetCurrentAnimatorStateInfo (0).nameHash == Animator.StringToHash ("Base.Idle"))
		{
			Next -= Time.deltaTime;
			if (Next < 0)
			{
				animator.SetInteger ("ActualAnim", UnityEngine.Random.Range (1, 3));
				Next = UnityEngine.Random.Range(7,15);
			}
		}
		else
		{
			animator.SetInteger ("ActualAnim", 0);
		}
	}
}
