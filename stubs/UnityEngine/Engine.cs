// Stand-in for the Unity engine's player loop (not the engine), and its one driver class: tests and
// the start run the frames, press a key, send OnApplicationPause, register prefab builders, set the
// screen size and reset everything through Engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal class Invocation
		{
			public MonoBehaviour owner;
			public string method;
			public float due;
		}

		class Routine
		{
			public MonoBehaviour owner;
			public Stack<IEnumerator> stack = new Stack<IEnumerator>();
			public Func<bool> ready;
			public Coroutine handle = new Coroutine();
		}

		public const float FrameTime = 0.02f;

		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Object> destroyQueue = new List<Object>();
		internal static List<Invocation> invokes = new List<Invocation>();
		static List<Routine> routines = new List<Routine>();
		internal static Dictionary<string, Func<GameObject>> prefabs = new Dictionary<string, Func<GameObject>>(StringComparer.OrdinalIgnoreCase);
		internal static int building;
		internal static int frame;
		internal static KeyCode? keyDown;
		internal static object pendingLevel;

		/// <summary>Set when the game calls Application.Quit.</summary>
		public static bool quitRequested;

		/// <summary>Runs the frames for the given seconds of unscaled time.</summary>
		public static void Run(float seconds)
		{
			int frames = Math.Max(1, (int)Math.Round(seconds / FrameTime));
			for(int i = 0; i < frames; i++) Step();
		}

		/// <summary>Holds the key down for one frame.</summary>
		public static void PressKey(KeyCode key)
		{
			keyDown = key;
			Step();
			keyDown = null;
		}

		public static void SendApplicationPause(bool paused)
		{
			foreach(MonoBehaviour mb in Behaviours().ToList()) Call(mb, "OnApplicationPause", paused);
		}

		/// <summary>Registers the builder of a prefab that Resources.Load finds at this path.</summary>
		public static void RegisterPrefab(string path, Func<GameObject> builder)
		{
			prefabs[path] = builder;
		}

		public static void SetScreen(int width, int height)
		{
			Screen.width = width;
			Screen.height = height;
		}

		public static void Reset()
		{
			objects.Clear();
			destroyQueue.Clear();
			invokes.Clear();
			routines.Clear();
			prefabs.Clear();
			PlayerPrefs.prefs.Clear();
			AndroidJavaClass.calls.Clear();
			AndroidJavaClass.answers.Clear();
			PluginLog.calls.Clear();
			FacebookAndroid.userName = null;
			FacebookAndroid.userId = null;
			building = frame = 0;
			keyDown = null;
			pendingLevel = null;
			quitRequested = false;
			Time.time = 0;
			Time.timeScale = 1;
			Application.loadedLevelName = "Preloader";
			SetScreen(800, 480);
			Random.generator = new System.Random(1);
		}

		static IEnumerable<MonoBehaviour> Behaviours()
		{
			return objects.Where(o => !o.destroyed && o.activeInHierarchy)
				.SelectMany(o => o.components.OfType<MonoBehaviour>())
				.Where(mb => !mb.destroyed && mb.awoken && mb.enabled);
		}

		static void Step()
		{
			Time.deltaTime = FrameTime * Time.timeScale;
			List<MonoBehaviour> fresh;
			while((fresh = Behaviours().Where(mb => !mb.started).ToList()).Count > 0)
			{
				foreach(MonoBehaviour mb in fresh)
				{
					mb.started = true;
					Call(mb, "Start");
				}
			}
			List<MonoBehaviour> live = Behaviours().ToList();
			// Unity runs FixedUpdate on its own fixed clock, zero or more times a frame. This stub
			// calls it exactly once per frame while timeScale is above zero.
			if(Time.timeScale > 0) foreach(MonoBehaviour mb in live) if(!mb.destroyed) Call(mb, "FixedUpdate");
			foreach(MonoBehaviour mb in live) if(!mb.destroyed) Call(mb, "Update");
			foreach(Animation a in objects.SelectMany(o => o.components.OfType<Animation>()).ToList()) a.Tick(Time.deltaTime);

			foreach(Invocation inv in invokes.Where(i => i.due <= Time.time + 1e-4f).ToList())
			{
				invokes.Remove(inv);
				if(inv.owner != null) Call(inv.owner, inv.method);
			}
			foreach(Routine r in routines.ToList())
			{
				if(r.owner == null) { routines.Remove(r); continue; }
				if(r.ready()) Advance(r);
			}

			foreach(Object o in destroyQueue.ToList()) Kill(o);
			destroyQueue.Clear();
			if(pendingLevel != null) LoadPending();
			frame++;
			Time.time += Time.deltaTime;
		}

		/// <summary>
		/// Unlike Unity, destroying here calls no OnDisable or OnDestroy on the scripts.
		/// </summary>
		static void Kill(Object o)
		{
			if(o.destroyed) return;
			GameObject go = o as GameObject;
			if((object)go == null)
			{
				o.destroyed = true;
				((Component)o).gameObject.components.Remove((Component)o);
				return;
			}
			foreach(Transform child in go.transform.children.ToList()) Kill(child.gameObject);
			foreach(Component c in go.components) c.destroyed = true;
			go.destroyed = true;
			go.transform.parent = null;
			objects.Remove(go);
		}

		/// <summary>
		/// Unlike Unity, this stub loads no scene contents. It only removes root objects not kept
		/// by DontDestroyOnLoad and sets the level name, and it knows only these three levels.
		/// </summary>
		static void LoadPending()
		{
			object level = pendingLevel;
			pendingLevel = null;
			string[] names = { "Preloader", "MainMenu", "Game" };
			int index = level is int ? (int)level : Array.IndexOf(names, (string)level);
			foreach(GameObject go in objects.ToList())
			{
				if(go.transform.parent == null && !go.keep && !go.destroyed) Kill(go);
			}
			Application.loadedLevelName = names[index];
			Debug.Log("Loaded level " + names[index]);
		}

		internal static void WakeTree(GameObject go)
		{
			if(!go.activeInHierarchy || building > 0) return;
			foreach(MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList())
				if(!mb.awoken && !mb.destroyed) Awake(mb);
			foreach(Transform child in go.transform.children.ToList()) WakeTree(child.gameObject);
		}

		internal static void Awake(MonoBehaviour mb)
		{
			mb.awoken = true;
			Call(mb, "Awake");
		}

		internal static MethodInfo FindMethod(Type type, string name)
		{
			for(Type t = type; t != null; t = t.BaseType)
			{
				MethodInfo m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(x => x.Name == name);
				if(m != null) return m;
			}
			return null;
		}

		static void Call(MonoBehaviour mb, string name, params object[] args)
		{
			MethodInfo m = FindMethod(mb.GetType(), name);
			if(m == null) return;
			try
			{
				object result = m.Invoke(mb, m.GetParameters().Length == 0 ? null : args);
				if(result is IEnumerator routine) StartRoutine(mb, routine);
			}
			catch(TargetInvocationException e)
			{
				System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
			}
		}

		internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator routine)
		{
			Routine r = new Routine { owner = owner };
			r.stack.Push(routine);
			routines.Add(r);
			Advance(r);
			return r.handle;
		}

		/// <summary>Runs the routine to its next yield and sets what it waits for.</summary>
		static void Advance(Routine r)
		{
			while(r.stack.Count > 0)
			{
				IEnumerator top = r.stack.Peek();
				if(!top.MoveNext()) { r.stack.Pop(); continue; }
				object y = top.Current;
				int at = frame;
				if(y is IEnumerator nested) { r.stack.Push(nested); continue; }
				if(y is WaitForSeconds w) { float until = Time.time + w.seconds; r.ready = () => Time.time + 1e-4f >= until; }
				else if(y is WWW www) r.ready = () => www.isDone;
				else if(y is Coroutine c) r.ready = () => c.done;
				else r.ready = () => frame > at;
				return;
			}
			r.handle.done = true;
			routines.Remove(r);
		}
	}
}
