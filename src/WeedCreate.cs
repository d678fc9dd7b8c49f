/*
 * Plays a pooled weed animation over a board token. Spawn places it at the token; Init blocks and
 * hides the token while the clip runs; the completion callback shows, unblocks and fades the token
 * back in before despawning.
 */
using UnityEngine;
using PathologicalGames;
using DarkTonic.MasterAudio;

public class WeedCreate : MonoBehaviour 
{
	public tk2dSpriteAnimator WeedAnim;
	public Token Token;

	// Use this for initialization
	void Awake () 
	{
		WeedAnim = gameObject.GetComponent<tk2dSpriteAnimator>();
	}

	// Update is called once per frame
	void Update () 
	{
	
	}

	public static void Spawn(Token token)
	{
		PoolManager.Pools["BoardItems"].Spawn("WeedCreate", token.transform.position, Quaternion.identity).GetComponent<WeedCreate>().Init(token);
	}

	private void Init(Token token)
	{
		Token = token;
		Token.Blocked = true;

		token.gameObject.SetActive (false);

		// Assigning, rather than adding, replaces any handler left from an earlier use of this
		// pooled instance.
		WeedAnim.AnimationCompleted = new System.Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip>(Completed);
		WeedAnim.Play ();

		MasterAudio.PlaySound("sfx_leaves");
	}

	void Completed(tk2dSpriteAnimator arg1, tk2dSpriteAnimationClip arg2)
	{
		Token.gameObject.SetActive (true);
		Token.Blocked = false;

		Token.FadeInOutEffect.FadeIn (true);

		PoolManager.Pools ["BoardItems"].Despawn (transform);
	}
}
