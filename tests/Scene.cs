// Test helper: resets the engine stand-in and the game's static state, and builds the scenes and
// prefabs as the engine's scene files would hold them (objects wired before Awake).
using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

public static class Scene
{
	static GameObject root;

	public static string JavaCalls { get { return string.Join("\n", AndroidJavaClass.calls); } }

	public static string PluginCalls { get { return string.Join("\n", PluginLog.calls); } }

	/// <summary>Resets everything and runs the Preloader scene of this store until MainMenu has loaded.</summary>
	public static void Start(string store = "googleplay")
	{
		Reset();
		PreloaderScene.Build(store);
		Engine.Run(2.1f);
	}

	static System.Collections.Generic.Dictionary<FieldInfo, object> initial;

	/// <summary>Resets the engine stand-in and puts every static field of the game back to its first value.</summary>
	public static void Reset()
	{
		Engine.Reset();
		if(initial == null)
		{
			initial = new System.Collections.Generic.Dictionary<FieldInfo, object>();
			foreach(Type t in typeof(CONTROLLER).Assembly.GetTypes().Where(t => !t.IsGenericTypeDefinition))
			{
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(t.TypeHandle);
				foreach(FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).Where(f => !f.IsLiteral && !f.IsInitOnly))
					initial[f] = f.GetValue(null);
			}
		}
		foreach(var pair in initial)
		{
			object v = pair.Value;
			if(v is Array a) v = a.Clone();
			else if(v is IList l) { IList copy = (IList)Activator.CreateInstance(pair.Key.FieldType); foreach(object o in l) copy.Add(o); v = copy; }
			else if(v != null && v.GetType().Assembly == typeof(CONTROLLER).Assembly) v = Activator.CreateInstance(v.GetType());
			pair.Key.SetValue(null, v);
		}
	}

	/// <summary>Adds a child with component T and fills T's public component and GameObject fields with
	/// children of their own (arrays: 7 items, but navigationBtns 2 and radioBtnText 3).</summary>
	public static T Child<T>(GameObject parent, string name) where T : Component, new()
	{
		GameObject go = new GameObject(name);
		if(parent != null) go.transform.parent = parent.transform;
		T c = go.AddComponent<T>();
		if(typeof(T).Assembly == typeof(CONTROLLER).Assembly) Fill(c);
		return c;
	}

	static object Make(Type type, GameObject parent, string name)
	{
		if(type == typeof(GameObject)) { GameObject go = new GameObject(name); go.transform.parent = parent.transform; return go; }
		MethodInfo child = typeof(Scene).GetMethod("Child").MakeGenericMethod(type);
		return child.Invoke(null, new object[] { parent, name });
	}

	static void Fill(Component c)
	{
		foreach(FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
		{
			Type type = f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType;
			if(!typeof(Component).IsAssignableFrom(type) && type != typeof(GameObject)) continue;
			if(!f.FieldType.IsArray) { f.SetValue(c, Make(type, c.gameObject, f.Name)); continue; }
			int n = f.Name == "navigationBtns" ? 2 : f.Name == "radioBtnText" ? 3 : 7;
			Array items = Array.CreateInstance(type, n);
			for(int i = 0; i < n; i++) items.SetValue(Make(type, c.gameObject, f.Name + i), i);
			f.SetValue(c, items);
		}
	}

	public static void Prefab<T>(string path) where T : Component, new()
	{
		Engine.RegisterPrefab(path, () => Child<T>(null, typeof(T).Name).gameObject);
	}

	/// <summary>Starts a scene under one inactive root; Activate wakes it.</summary>
	public static GameObject Begin()
	{
		root = new GameObject("SceneRoot");
		root.SetActive(false);
		return root;
	}

	public static T Page<T>(string name) where T : Component, new() { return Child<T>(root, name); }

	public static void Activate() { root.SetActive(true); }

	public static GameObject Go(string name, GameObject parent) { GameObject go = new GameObject(name); go.transform.parent = (parent ?? root).transform; return go; }

	public static T Find<T>(string path) where T : class { return GameObject.Find(path).GetComponent<T>(); }

	/// <summary>The MainMenu scene with every menu page; the character page has wired its buttons.</summary>
	public static void Menu(string store = "googleplay", Action before = null)
	{
		Start(store);
		if(before != null) before();
		Pages();
		Engine.RegisterPrefab("Prefabs/GroupList", () =>
		{
			GameObject row = Child<UIListItemContainer>(null, "GroupList").gameObject;
			foreach(string name in new[] { "01_GroupName", "02_NoOfPlayers", "03_Location" }) Child<SpriteText>(row, name);
			Child<UIButton>(row, "04_JoinBtn");
			return row;
		});
		Begin();
		Page<Camera>("MainCamera");
		Page<Camera>("05_Bunny_Camera");
		GameObject holder = Go("03_CharacterHolder", null);
		for(int i = 0; i < 10; i++) Child<SkinnedMeshRenderer>(Child<Animation>(holder, "Bunny" + i).gameObject, "rabbit01");
		MainMenu menu = Page<MainMenu>("MainMenu");
		menu.muteBtn.states = new[] { "Mute", "UnMute" };
		Page<TimeModeSelection>("TimeModeSelection");
		Page<Difficulty>("Difficulty");
		Page<CharacterSelection>("CharacterSelection").locationBtn.states = new[] { "Location0", "Location1", "Location2" };
		Page<GetUserName>("GetUserName");
		Page<CreateOrJoinGroup>("CreateOrJoinGroup");
		Page<GetGroupName>("GetGroupName");
		UIScrollList groups = Page<JoinGroup>("JoinGroup").scrollList;
		groups.slider = Child<UISlider>(groups.gameObject, "slider");
		Page<PlayerList>("PlayerList");
		Page<ChallengeLogin>("ChallengeLogin");
		Activate();
		Engine.Run(0.6f);
	}

	/// <summary>The page and popup prefabs that the scripts load.</summary>
	static void Pages()
	{
		Prefab<About>("Prefabs/About");
		Prefab<Instructions>("Prefabs/Instructions");
		Engine.RegisterPrefab("Prefabs/Settings", () =>
		{
			Settings page = Child<Settings>(null, "Settings");
			page.onToggle.gameObject.AddComponent<BoxCollider>();
			page.offToggle.gameObject.AddComponent<BoxCollider>();
			return page.gameObject;
		});
		Prefab<WifiConnect>("Prefabs/WifiConnect");
		Prefab<LoadPopUp>("Prefabs/LoadPopUp");
		Prefab<QuitConfirm>("Prefabs/QuitConfirm");
		Prefab<RestartConfirm>("Prefabs/RestartConfirm");
		for(int i = 0; i < 3; i++) Prefab<TrackTiler>("Tracks/Track_" + i);
	}

	/// <summary>Loads the Game level from the menu and builds its scene (solo: googleplay, group: samsung).</summary>
	public static void Race(int gameMode = 0, Action before = null, Action built = null)
	{
		Start(gameMode == 1 ? "samsung" : "googleplay");
		CONTROLLER.gameMode = gameMode;
		if(before != null) before();
		Application.LoadLevel("Game");
		Engine.Run(0.02f);
		Build(built);
	}

	/// <summary>The Game scene; built runs on its objects before they wake.</summary>
	public static void Build(Action built = null)
	{
		Pages();
		Begin();
		Page<Camera>("MainCamera");
		Page<Camera>("Main Camera");
		GameObject holder = Go("CharacterHolder", null);
		for(int i = 0; i < 10; i++) Child<SkinnedMeshRenderer>(Child<Animation>(holder, "Bunny" + i).gameObject, "rabbit01");
		for(int i = 1; i <= 6; i++)
		{
			GameObject bike = Go("Bike" + i, holder);
			foreach(string name in i == 1 || i == 3 ? new[] { "Nitro", "Nitro1", "Exhaust", "Exhaust1" } : new[] { "Nitro", "Exhaust" }) Child<ParticleSystem>(bike, name);
			Child<ParticleEmitter>(bike, "Smoke_old");
		}
		Page<CountDown>("CountDown");
		Page<GameModel>("GameModel");
		Page<Pause>("Pause");
		Page<RotateIntroCam>("RotateIntroCam");
		Page<PlayerPosition>("PlayerPosition");
		Page<GpGameOver>("GpGameOver");
		Page<BunnyMovement>("BunnyMovement");
		Page<ParticleHandler>("ParticleHandler");
		if(built != null) built();
		Activate();
		Engine.Run(0.02f);
	}

	public static GameObject Bunny(int i) { return GameObject.Find("CharacterHolder/Bunny" + i); }

	public static void Tap(UIControl control)
	{
		control.Tap();
		Engine.Run(0.02f);
	}

	/// <summary>Plays the native layer's reply, as Java's UnitySendMessage does.</summary>
	public static void Native(string method, string arg = "")
	{
		GameObject.Find("JavaUnityConnector").SendMessage(method, arg);
		Engine.Run(0.02f);
	}

	public static bool Shown(Component page) { return page.transform.localPosition.x == CONTROLLER.SHOWPOS.x; }
}
