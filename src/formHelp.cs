/*
 * Help dialog. Show opens it, CloseHelpVideo closes it and fades out every SpriteFadeInOut, and
 * the toggle writes its on state to the current player's ShowHelp flag.
 */
using UnityEngine;
using Soomla.Store;
using Soomla;
using I2.Loc;

public class formHelp : MonoBehaviour 
{
	public TMPro.TextMeshPro labelHelp;

	public SpriteFadeInOut ArrowTaskBar;
	public SpriteFadeInOut ArrowShuffle;
	public SpriteFadeInOut ArrowRotate;
	public SpriteFadeInOut ArrowTimer;


	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	public void Show(string _text)
	{
		GameUtils.ShowDialog (gameObject, 0, 1, true);
	}

	public void CloseHelpVideo()
	{
		GameUtils.CloseDialog(gameObject, 0f);
        SpriteFadeInOut.FadeOutAll();
    }

    public void HelpToggle(tk2dUIToggleButton button)
    {
        Main.main.player.ShowHelp = button.IsOn;
    }
}
