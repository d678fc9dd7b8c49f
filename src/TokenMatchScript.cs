/*
 * Returns a pooled particle effect to the BoardItems pool once the system and all its children
 * have no live particles.
 */
using UnityEngine;
using PathologicalGames;

public class TokenMatchScript : MonoBehaviour {

	private ParticleSystem particle;

	// Use this for initialization
	public void Awake () 
	{
		particle = gameObject.GetComponent<ParticleSystem>();
	}
	
	// Update is called once per frame
	public void Update () 
	{
		if (!particle.IsAlive(true))
		{
			particle.Stop(true);
			PoolManager.Pools["BoardItems"].Despawn(transform);
		}
	}
}
