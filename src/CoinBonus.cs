/*
 * Batches coin rewards into one pooled popup per burst. Spawn adds to a shared pending amount and
 * restarts a timer, and UpdateCoins, when called each frame, spawns a popup once that timer passes
 * 0.1 s. The popup grows, rises, then flies to the interface's reward coin and adds its value to
 * the board statistics.
 */
using UnityEngine;
using PathologicalGames;
using DG.Tweening;
using System.Collections.Generic;
using DarkTonic.MasterAudio;

public class CoinBonus : MonoBehaviour 
{
	/// <summary>
	/// Holds every popup that is currently spawned; it is filled on spawn and emptied on despawn.
	/// </summary>
	public static List<CoinBonus> CoinList = new List<CoinBonus> ();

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
		CoinList.Add (this);
	}

	void OnDespawned()
	{
		CoinList.Remove (this);
	}

	public static float SpawnTime;
	public static int CoinToSpawnValue;
	public static Vector3 PositionToSpawn;

	public static void Spawn(int _value, Vector3 _pos)
	{
		// Amounts add up, so Spawn(5) then Spawn(3) within 0.1 s give one popup showing +8 at the
		// last position given.
		CoinToSpawnValue += _value;
		PositionToSpawn = _pos;

		SpawnTime = 0f;
	}

	public static void UpdateCoins()
	{
		SpawnTime += Time.deltaTime;
		// Each Spawn resets the timer, so the popup waits until 0.1 s pass with no new reward.
		if(SpawnTime > .1f && CoinToSpawnValue > 0)
		{
			CoinBonus bonus = PoolManager.Pools ["BoardItems"].Spawn ("CoinBonus", PositionToSpawn, Quaternion.identity).GetComponent<CoinBonus> ();
			bonus.Play (CoinToSpawnValue);
			CoinToSpawnValue = 0;

			SpawnTime = 0f;
		}
	}

	public int Value;
	public TMPro.TextMeshPro label;
	private void Play(int value)
	{
		Value = value;
		gameObject.transform.localScale = new Vector3(0,0,1);

		label.gameObject.transform.localScale = Vector3.one;
		label.text = "+" + Value;


		transform.DOScale (Vector3.one, .5f).SetEase (Ease.OutBack);
		transform.DOLocalMoveY (50f, 2f, false).SetRelative ().SetDelay(.3f);
		// Shrink and flight both start at 2.8 s and take 0.5 s, so Completed runs at about 3.3 s.
		transform.DOScale (Vector3.zero, .5f).SetEase (Ease.InBack).SetDelay (2.8f);
		transform.DOMove (LevelInterface.instance.RewardCoin.transform.position, .5f).SetDelay (2.8f).OnComplete (Completed);

		MasterAudio.PlaySound("sfx_coin");
	}

	void Completed()
	{
		Board.board.Statistics.RewardsCoin += Value;

		PoolManager.Pools ["BoardItems"].Despawn (transform);

		MasterAudio.PlaySound("sfx_coin_get");
	}
}
