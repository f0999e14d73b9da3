using UnityEngine;

/// <summary>
/// The game's localisation of labels: the text of a Labels index in the player's language.
/// </summary>
public static class LocalText {

	/// <summary>
	/// Sets the label to lang[index] of the GameManager, then the suffix: 13 with " 7" reads
	/// "LEVEL 7".
	/// </summary>
	public static void SetLocalText(this UILabel label, int index, string suffix = "")
	{
		GameManager gm = GameObject.Find("GameManager").GetComponent<GameManager>();
		label.text = gm.lang[index] + suffix;
	}
}
