/*
 * Sends pooled gem sprites from a point to the level interface's gem label while spinning them at
 * random rates. Each gem despawns on arrival and counts toward the gem objective and the reward
 * statistics.
 */
using UnityEngine;
using DG.Tweening;
using PathologicalGames;
using DarkTonic.MasterAudio;

public class GemToInterface : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
	
	}

	// Update is called once per frame
	void Update () 
	{
		transform.Rotate(new Vector3(0, 0, Random.Range(0,360) * Time.deltaTime * 2));
	}

	public static void Spawn(float _value, Vector3 position)
	{
		// Spawns one gem per whole unit: 3.5 spawns 3, and 0 spawns none, yet the sound below
		// still plays.
		for (int i = 1; i <= _value; i++)
		{
			Transform t = PoolManager.Pools ["BoardItems"].Spawn ("prefab_gem", position, Quaternion.identity);
			GemToInterface gemScript = t.GetComponent<GemToInterface> ();
			gemScript.Animate (position);
		}
		MasterAudio.PlaySound ("sfx_gem");
	}
	public void Animate(Vector3 _ballonPosition)
	{
		transform.position = _ballonPosition;

		transform.DOMove (LevelInterface.instance.GemLabel.transform.position, 1, false);
		transform.DOScale (new Vector3(2,2,2), .5f).SetEase (Ease.OutSine);
		// Shrinking runs from 0.8 s to 1.3 s, so Die fires after the 1 s move has ended.
		transform.DOScale (Vector3.zero, .5f).SetEase (Ease.InSine).OnComplete(Die).SetDelay(.8f);
	}

	private void Die()
	{
		MasterAudio.PlaySound ("sfx_gem");
		PoolManager.Pools ["BoardItems"].Despawn (gameObject.transform);
		// Each gem adds one to the objective count and 10 to the reward gems.
		Board.board.Objectives.Gem.QtdeCompleted++;
		Board.board.Statistics.RewardsGem += 10;
	}
}
