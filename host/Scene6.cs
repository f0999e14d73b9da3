/// <summary>
/// Scene 6, the run's tutorial: the run of scene 3 with isTut on its "UI Controller".
/// </summary>
public static class Scene6
{
	public static void Build()
	{
		Scene3.Run(true);
	}
}
