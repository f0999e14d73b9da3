using UnityEngine;

/// <summary>
/// One builder for each scene index, as the build settings of the engine would list the scenes.
/// </summary>
public static class Scenes
{
	public static void Register()
	{
		Engine.RegisterScene(0, Scene0.Build);
		Engine.RegisterScene(1, Scene1.Build);
		Engine.RegisterScene(2, Scene2.Build);
		Engine.RegisterScene(3, Scene3.Build);
		Engine.RegisterScene(4, Scene4.Build);
		Engine.RegisterScene(5, Scene5.Build);
		Engine.RegisterScene(6, Scene6.Build);
	}
}
