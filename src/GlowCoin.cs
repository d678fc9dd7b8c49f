using UnityEngine;

public class GlowCoin : MonoBehaviour
{
    public GameObject Glow;
    public Glow GlowSprite;

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	    Glow.SetActive(Main.main.player.AnimatingCoin(true));
	    GlowSprite.enabled = Main.main.player.AnimatingCoin(true);
	}
}
