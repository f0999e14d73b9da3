// Stands in for the Unity engine's Application: scene loading through the builders the host
// registers, OpenURL printing the address, Quit ending the run, the machine's language.
using System;
using System.Globalization;

namespace UnityEngine {
	public enum SystemLanguage { English, French, German, Italian, Portuguese, Spanish, Turkish }

	public sealed class AsyncOperation : YieldInstruction {
		internal int level;
		public bool allowSceneActivation = true;
		public bool isDone { get; internal set; }
	}

	public static class Application {
		public static int loadedLevel { get; internal set; }

		public static void LoadLevel (int index) { LoadLevelAsync(index); }

		public static AsyncOperation LoadLevelAsync (int index) {
			AsyncOperation op = new AsyncOperation { level = index };
			Engine.loads.Add(op);
			return op;
		}

		public static void OpenURL (string url) { Engine.Print("open " + url); }

		public static void Quit () { Engine.QuitRequested = true; }

		public static SystemLanguage systemLanguage {
			get {
				CultureInfo c = CultureInfo.CurrentCulture;
				while (!c.IsNeutralCulture && !c.Equals(CultureInfo.InvariantCulture))
					c = c.Parent;
				SystemLanguage l;
				return Enum.TryParse(c.EnglishName, out l) ? l : SystemLanguage.English;
			}
		}
	}
}
