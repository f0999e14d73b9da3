using UnityEngine;

/// <summary>
/// What the scene builders share: objects under the names the scripts look up, with blank art.
/// </summary>
public static class Make
{
	public static GameObject Obj(string name, GameObject parent = null, float x = 0f, float y = 0f, float z = 0f)
	{
		GameObject go = new GameObject(name);
		if (parent != null)
			go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	/// <summary>
	/// A tap target: a box of 100 by 100 pixels that the rays from the camera named Camera hit.
	/// </summary>
	public static GameObject Button(string name, GameObject parent, float x, float y)
	{
		GameObject go = Obj(name, parent, x, y);
		go.AddComponent<BoxCollider>().size = new Vector3(100f, 100f, 1f);
		return go;
	}

	public static UILabel Label(string name, GameObject parent, string text = "")
	{
		UILabel label = Obj(name, parent).AddComponent<UILabel>();
		label.text = text;
		return label;
	}

	public static UISprite Sprite(string name, GameObject parent, string sprite = "")
	{
		UISprite s = Obj(name, parent).AddComponent<UISprite>();
		s.spriteName = sprite;
		return s;
	}

	public static AudioSource Sound(string name, GameObject parent = null)
	{
		return Obj(name, parent).AddComponent<AudioSource>();
	}

	public static Camera Camera(string name, float x = 0f, float y = 0f, float z = -10f)
	{
		return Obj(name, null, x, y, z).AddComponent<Camera>();
	}
}
