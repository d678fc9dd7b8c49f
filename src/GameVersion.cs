/*
 * Formats a version number for display, leaving out a zero Build and tagging any Major 0 version
 * as beta: 0.1.0 gives "0.1 Beta" and 1.2.3 gives "1.2.3".
 */
using UnityEngine;

[System.Serializable]
public class GameVersion
{
	public int Major = 0;
	public int Minor = 1;
	public int Build = 0;

	public GameVersion() { }


	public string GameVersionAsText()
	{
		if (Build > 0)
			return (Major + "." + Minor + "." + Build);

		return (Major + "." + Minor);
	}

	public string GameVersionAsTextWithBetaLabel()
	{
		if (Major > 0)
			return GameVersionAsText();

		return GameVersionAsText() + " Beta";
	}
}
