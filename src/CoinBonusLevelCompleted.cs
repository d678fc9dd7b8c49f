/*
 * Shows a level-complete reward as a pooled popup that appears at once, rises, and then flies to
 * the gold or gem label of the level-completed form. On arrival it despawns and either adds its
 * value to the form's gold or sets the gem label to it.
 */
using UnityEngine;
using DG.Tweening;
using PathologicalGames;
using DarkTonic.MasterAudio;

public class CoinBonusLevelCompleted : MonoBehaviour 
{

	public int Value;
	public TMPro.TextMeshPro label;
	public tk2dSprite Sprite;

	// Use this for initialization
	void Start () 
	{
	
	}

	// Update is called once per frame
	void Update () 
	{
		
	}

	void OnSpawned()
	{
		gameObject.transform.localScale = new Vector3(0,0,1);
	}

	void OnDespawned()
	{
	}

	/// <summary>
	/// Spawns and plays at once, with no batching or timer.
	/// </summary>
	public static void Spawn(int _value, Vector3 _pos, string sprite)
	{
		CoinBonusLevelCompleted cb = PoolManager.Pools ["BoardItems"].Spawn ("CoinBonusLevelCompleted", _pos, Quaternion.identity).GetComponent<CoinBonusLevelCompleted> ();
		cb.Play (_value, sprite);
	}

	private void Play(int value, string sprite)
	{
		Value = value;
		gameObject.transform.localScale = new Vector3(0,0,1);

		label.gameObject.transform.localScale = Vector3.one;
		label.text = "+" + Value;


		// Grows over 0.5 s, rises 100 units from 0.3 s to 0.8 s, and then shrinks and flies from
		// 1.2 s to 1.7 s.
		transform.DOScale (Vector3.one, .5f).SetEase (Ease.OutBack);
		transform.DOLocalMoveY (100f, .5f, false).SetRelative ().SetDelay(.3f);
		transform.DOScale (Vector3.zero, .5f).SetEase (Ease.InBack).SetDelay (1.2f);

		// Only "gem" picks the gem sprite; the destination below is chosen on its own: only "gold"
		// goes to the gold label, and any other string goes to the gem label.
		Sprite.SetSprite(sprite == "gem" ? "gem" : "coin_single");
		if (sprite == "gold")
			transform.DOMove (GameUtils.Translate (formLevelCompleted.instance.lbLevelGold.transform.position, -50, 0, 0), .5f).SetDelay (1.2f).OnComplete (Completed);
		else
			transform.DOMove (GameUtils.Translate (formLevelCompleted.instance.lbLevelGem.transform.position, -50, 0, 0), .5f).SetDelay (1.2f).OnComplete (Completed);

		MasterAudio.PlaySound(Sprite.CurrentSprite.name == "gem" ? "sfx_gem" : "sfx_coin");
	}

	void Completed()
	{
		PoolManager.Pools ["BoardItems"].Despawn (transform);
		MasterAudio.PlaySound(Sprite.CurrentSprite.name == "gem" ? "sfx_gem" : "sfx_coin_get");

		// The gem label's text is replaced with this popup's value, while gold is added through
		// the form's Gold.
		if (Sprite.CurrentSprite.name == "gem")
			formLevelCompleted.instance.lbLevelGem.text = "x " + Value;
		else
			formLevelCompleted.instance.Gold += Value;
	}

}
