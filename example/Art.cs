// The host's placeholder art: objects, colliders, clips with a name and a length, silent sounds
// and blank materials, put together the way a scene file would.
using System;
using UnityEngine;

public static class Art
{
	public static GameObject Make(string name, Vector3 position, Transform parent = null)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent;
		go.transform.position = position;
		return go;
	}

	public static GameObject Make(string name, Transform parent = null)
	{
		return Make(name, parent == null ? Vector3.zero : parent.position, parent);
	}

	public static BoxCollider Box(GameObject go, Vector3 size, bool trigger = false)
	{
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.size = size;
		box.isTrigger = trigger;
		return box;
	}

	public static SphereCollider Ball(GameObject go, float radius, bool trigger = false)
	{
		SphereCollider ball = go.AddComponent<SphereCollider>();
		ball.radius = radius;
		ball.isTrigger = trigger;
		return ball;
	}

	/// <summary>Clips given as "name:seconds", with ":loop" for a looping one.</summary>
	public static Animation Clips(GameObject go, params string[] clips)
	{
		Animation anim = go.GetComponent<Animation>() ?? go.AddComponent<Animation>();
		foreach (string c in clips)
		{
			string[] p = c.Split(':');
			AnimationClip clip = new AnimationClip();
			clip.length = float.Parse(p[1], System.Globalization.CultureInfo.InvariantCulture);
			clip.wrapMode = p.Length > 2 && p[2] == "loop" ? WrapMode.Loop : WrapMode.Once;
			anim.AddClip(clip, p[0]);
		}
		return anim;
	}

	public static AudioClip Sound(string name, float seconds = 1.5f)
	{
		return AudioClip.Create(name, (int)(seconds * 1000), 1, 1000, false);
	}

	public static AudioSource Speaker(GameObject go, AudioClip clip = null)
	{
		AudioSource source = go.AddComponent<AudioSource>();
		source.clip = clip;
		return source;
	}

	/// <summary>An object with a child AudioSource for each name, each with its own silent clip.</summary>
	public static GameObject Voices(string name, Transform parent, params string[] names)
	{
		GameObject voice = Make(name, parent);
		foreach (string n in names) Speaker(Make(n, voice.transform), Sound(n));
		return voice;
	}

	public static Renderer Paint(GameObject go, Color color)
	{
		Renderer r = go.AddComponent<Renderer>();
		r.sharedMaterial = new Material();
		r.sharedMaterial.color = color;
		return r;
	}

	public static ParticleSystem Particles(GameObject go)
	{
		return go.AddComponent<ParticleSystem>();
	}

	/// <summary>A prefab: kept out of the scene, only copied.</summary>
	public static GameObject Prefab(GameObject go)
	{
		return Player.Asset(go);
	}

	/// <summary>An asset Resources.Load finds by its path.</summary>
	public static void Resource(string path, GameObject go)
	{
		Player.Resources[path] = Prefab(go);
	}

	/// <summary>What every planet scene has: Main Camera, Tool, DesSound and the animation name table.</summary>
	public static Camera Stage(Vector3 cameraPosition, Vector3 cameraAngles)
	{
		GameObject cam = Make("Main Camera", cameraPosition);
		cam.tag = "MainCamera";
		cam.transform.eulerAngles = cameraAngles;
		Camera camera = cam.AddComponent<Camera>();
		Make("Tool");
		Speaker(Make("DesSound"));
		Make("StringUseObj").AddComponent<StringUseObj>();
		return camera;
	}

	public static T Place<T>(GameObject go, Action<T> set) where T : Component
	{
		T c = go.AddComponent<T>();
		set(c);
		return c;
	}
}
