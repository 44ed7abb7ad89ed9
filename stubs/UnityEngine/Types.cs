// Stand-in for the Unity engine (not the engine): math, time, input, application, settings,
// resources and the components that the game's scripts use, with the members they call.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 one { get { return new Vector3(1, 1, 1); } }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float k) { return new Vector3(a.x * k, a.y * k, a.z * k); }

		public override string ToString() { return "(" + x + ", " + y + ", " + z + ")"; }
	}

	public static class Time
	{
		/// <summary>The scaled clock: it stands still while timeScale is 0.</summary>
		public static float time;
		public static float deltaTime;
		public static float timeScale = 1;
	}

	/// <summary>
	/// Only Escape exists here, unlike Unity's full list of keys.
	/// </summary>
	public enum KeyCode { Escape }

	public static class Input
	{
		public static bool GetKeyDown(KeyCode key) { return Engine.keyDown == key; }
	}

	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public static class Application
	{
		public static string loadedLevelName = "Preloader";

		// The stand-in plays the phone.
		public static bool isEditor { get { return false; } }

		/// <summary>
		/// Fixed at a local-network connection, whereas Unity reports the device's actual
		/// reachability.
		/// </summary>
		public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }

		/// <summary>Loads the level at the end of the frame (build order: Preloader, MainMenu, Game).</summary>
		public static void LoadLevel(string name) { Engine.pendingLevel = name; }

		public static void LoadLevel(int index) { Engine.pendingLevel = index; }

		public static void Quit()
		{
			Debug.Log("Application.Quit");
			Engine.quitRequested = true;
		}
	}

	public static class Screen
	{
		public static int width = 800;
		public static int height = 480;
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Kept in memory only and cleared by Engine.Reset, unlike Unity's PlayerPrefs, which
		/// persist between runs.
		/// </summary>
		internal static Dictionary<string, string> prefs = new Dictionary<string, string>();

		public static void SetString(string key, string value) { prefs[key] = value; }

		public static string GetString(string key) { string v; return prefs.TryGetValue(key, out v) ? v : string.Empty; }

		public static bool HasKey(string key) { return prefs.ContainsKey(key); }
	}

	public class TextAsset : Object
	{
		public string text;
	}

	public class Texture : Object { }

	public static class Resources
	{
		/// <summary>A registered prefab, else a file of the game's Resources folder (text as a TextAsset, a
		/// picture as a blank texture), else null. Paths are case insensitive.</summary>
		public static Object Load(string path)
		{
			Func<GameObject> builder;
			if(Engine.prefabs.TryGetValue(path, out builder)) return new GameObject(Path.GetFileName(path), builder);
			string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path) ?? string.Empty);
			if(!Directory.Exists(dir)) return null;
			string file = Directory.GetFiles(dir).FirstOrDefault(f => string.Equals(Path.GetFileNameWithoutExtension(f), Path.GetFileName(path), StringComparison.OrdinalIgnoreCase));
			if(file == null) return null;
			if(Path.GetExtension(file) == ".png") return new Texture { name = path };
			return new TextAsset { name = path, text = File.ReadAllText(file) };
		}

		/// <summary>
		/// Unloads nothing and returns null, where Unity returns an AsyncOperation.
		/// </summary>
		public static object UnloadUnusedAssets() { return null; }
	}

	public class Material
	{
		public Texture mainTexture;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material = new Material();
	}

	public class SkinnedMeshRenderer : Renderer { }

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class BoxCollider : Collider { }

	public class Camera : Behaviour
	{
		/// <summary>Orthographic, one world unit a pixel, centred on the camera.</summary>
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3(c.x + p.x - Screen.width / 2f, c.y + p.y - Screen.height / 2f, p.z);
		}
	}

	public class AnimationState
	{
		public float speed = 1;
		public float time;
		public float length = 1;
	}

	/// <summary>A clip plays until another replaces it; a queued clip follows once the current one has
	/// played its length.</summary>
	public class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		readonly Queue<string> queue = new Queue<string>();
		public string clip;

		public AnimationState this[string name]
		{
			get
			{
				AnimationState s;
				if(!states.TryGetValue(name, out s)) states[name] = s = new AnimationState();
				return s;
			}
		}

		public void Play(string name)
		{
			queue.Clear();
			clip = name;
			this[name].time = 0;
		}

		/// <summary>
		/// The fade length is ignored and the clip switches at once, unlike Unity's blended fade.
		/// </summary>
		public void CrossFade(string name, float fadeLength) { Play(name); }

		public void PlayQueued(string name)
		{
			if(clip == null) Play(name);
			else queue.Enqueue(name);
		}

		public bool IsPlaying(string name) { return clip == name; }

		internal void Tick(float dt)
		{
			if(clip == null) return;
			AnimationState s = this[clip];
			s.time += dt * s.speed;
			if(queue.Count > 0 && s.time >= s.length)
			{
				clip = queue.Dequeue();
				this[clip].time = 0;
			}
		}
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying;

		public void Play() { isPlaying = true; }

		public void Stop() { isPlaying = false; }
	}

	public class ParticleEmitter : Component
	{
		public bool emit;
	}

	public class AudioSource : Behaviour
	{
		public bool isPlaying;

		public void Play() { isPlaying = true; }

		public void Pause() { isPlaying = false; }

		public void Stop() { isPlaying = false; }
	}

	public static class Random
	{
		internal static System.Random generator = new System.Random(1);

		public static int Range(int min, int max) { return max <= min ? min : generator.Next(min, max); }

		public static float Range(float min, float max) { return min + (float)generator.NextDouble() * (max - min); }
	}

	public static class Mathf
	{
		public static int CeilToInt(float f) { return (int)Math.Ceiling(f); }

		public static float Round(float f) { return (float)Math.Round(f); }

		public static float Clamp01(float f) { return f < 0 ? 0 : f > 1 ? 1 : f; }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}
}
