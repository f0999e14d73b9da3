using UnityEngine;
using Xunit;

public class PlatformTutorialTests
{
	[Fact]
	public void Debug()
	{
		Play.Start();
		Play.Type("wait 6", "tap play-button", "wait 8");
		PlatformCharacter c = GameObject.Find("Char(Clone)").GetComponent<PlatformCharacter>();
		System.Text.StringBuilder sb = new System.Text.StringBuilder();
		Play.Type("press right-arrow");
		for (int i = 0; i < 40; i++) {
			if (i == 3 || i == 5 || i == 7) Play.Type("tap jump-button");
			Play.Type("wait 0.1");
			sb.AppendLine(i + " pos " + c.transform.position.x + "," + c.transform.position.y + " z " + c.z + " tut " + GameObject.Find("UI(Clone)/tut-text")?.GetComponent<UILabel>().text.Replace("\n"," ") + " dead " + c.isDead);
		}
		Play.Type("release right-arrow", "wait 2", "show", "tap tut-continue", "wait 1", "prefs");
		System.IO.File.WriteAllText("/tmp/tutdbg/out.txt", sb.ToString() + Play.Printed.ToString());
	}
}
