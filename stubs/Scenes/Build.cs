// Stand-in for the Unity editor's scene and prefab files: helpers that build objects in code (inactive, wired, then activated).
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static class Build
{
	/// <summary>A scene or prefab root, built inactive so nothing wakes before it is wired.</summary>
	public static GameObject root(string name)
	{
		GameObject g = new GameObject(name);
		g.SetActive(false);
		return g;
	}

	public static GameObject child(GameObject parent, string name, float x = 0, float y = 0)
	{
		GameObject g = new GameObject(name);
		g.transform.SetParent(parent.transform, false);
		g.transform.localPosition = new Vector3(x, y, 0);
		return g;
	}

	public static GameObject inactiveChild(GameObject parent, string name)
	{
		GameObject g = child(parent, name);
		g.SetActive(false);
		return g;
	}

	public static T add<T>(GameObject g) where T : Component
	{
		return g.AddComponent<T>();
	}

	public static Text text(GameObject parent, string name, string value = "")
	{
		Text t = add<Text>(child(parent, name));
		t.text = value;
		return t;
	}

	public static Image image(GameObject parent, string name)
	{
		return add<Image>(child(parent, name));
	}

	/// <summary>A Button with an Image; each extra name is a child: a Text for "Text" and names ending in "Txt", an Image otherwise.</summary>
	public static Button button(GameObject parent, string name, params string[] children)
	{
		GameObject g = child(parent, name);
		add<Image>(g);
		foreach (string c in children)
		{
			int slash = c.LastIndexOf('/');
			string leaf = c.Substring(slash + 1);
			GameObject at = g;
			if (slash > 0)
			{
				Transform found = g.transform.Find(c.Substring(0, slash));
				at = found != null ? found.gameObject : child(g, c.Substring(0, slash));
			}
			if (leaf == "Text" || leaf.EndsWith("Txt")) text(at, leaf);
			else image(at, leaf);
		}
		return add<Button>(g);
	}

	public static Animator animator(GameObject g, float length, params string[] clips)
	{
		Animator a = add<Animator>(g);
		List<AnimationClip> list = new List<AnimationClip>();
		foreach (string c in clips) list.Add(new AnimationClip { name = c, length = length });
		a.runtimeAnimatorController = new RuntimeAnimatorController { animationClips = list.ToArray() };
		return a;
	}

	public static BoxCollider2D box(GameObject g, float w, float h)
	{
		BoxCollider2D b = add<BoxCollider2D>(g);
		b.size = new Vector2(w, h);
		return b;
	}

	/// <summary>An item that rides the belts: a sprite, a simulated body and a box.</summary>
	public static T item<T>(string name) where T : Component
	{
		GameObject g = root(name);
		add<SpriteRenderer>(g).sprite = new Sprite { name = name };
		add<Rigidbody2D>(g);
		box(g, 0.3f, 0.3f);
		return add<T>(g);
	}

	public static void activate(params GameObject[] roots)
	{
		foreach (GameObject g in roots) g.SetActive(true);
	}
}
