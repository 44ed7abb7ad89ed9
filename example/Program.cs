// The start: does the engine's part and no more. It builds the first scene, Preloader, with the
// objects that stay across scenes and the prefabs that they load, runs the frames until MainMenu
// has loaded and prints what reached the Java layer and the store plug-ins.
using System;
using UnityEngine;

public static class PreloaderScene
{
	public static T Add<T>(GameObject parent, string name) where T : Component, new()
	{
		GameObject go = new GameObject(name);
		if(parent != null) go.transform.parent = parent.transform;
		return go.AddComponent<T>();
	}

	/// <summary>Builds the Preloader scene for a store: "googleplay", "samsung" or "kindle".</summary>
	public static void Build(string store)
	{
		CONTROLLER.STORE = store;
		CONTROLLER.storeName = store;
		Engine.RegisterPrefab("Prefabs/AdMobEventListener", () => new GameObject("AdMobEventListener"));
		Engine.RegisterPrefab("Prefabs/ErrorPopup", () =>
		{
			GameObject go = new GameObject("ErrorPopup");
			ErrorPopup popup = go.AddComponent<ErrorPopup>();
			popup.MessageTxt = Add<SpriteText>(go, "MessageTxt");
			popup.OkButton = Add<UIButton>(go, "OkButton");
			return go;
		});

		GameObject preloader = new GameObject("Preloader");
		preloader.SetActive(false);
		preloader.AddComponent<Preloader>().pinkBg = Add<UIStateToggleBtn>(preloader, "PinkBg");
		preloader.SetActive(true);

		// The analytics binder and the challenge integrator stay as children of NavigationBack, which
		// keeps its object across scenes.
		GameObject kept = Add<NavigationBack>(null, "NavigationBack").gameObject;
		Add<Utils>(null, "Utils");
		SoundController sound = Add<SoundController>(null, "SoundController");
		sound.bgmSound = sound.gameObject.AddComponent<AudioSource>();
		sound.buttonSound = sound.gameObject.AddComponent<AudioSource>();
		Add<AdIntegrate>(null, "AdIntegrate");
		Add<GoogleAnalyticsBinder>(kept, "GoogleAnalyticsBinder");
		Add<FacebookIntegrator>(null, "FacebookIntegrator");
		Add<JavaUnityConnector>(null, "JavaUnityConnector");
		Add<PHPChallengeIntegrator>(kept, "PHPChallengeIntegrator");
	}
}

public static class Program
{
	public static void Main(string[] args)
	{
		string store = args.Length > 0 ? args[0] : "googleplay";
		Engine.Reset();
		PreloaderScene.Build(store);
		Engine.Run(0.02f);
		Console.WriteLine("== Preloader (" + store + "), first frame, page: " + CONTROLLER.CurrentPage);
		Engine.Run(2.1f);
		Console.WriteLine("== Calls to the Java layer:");
		foreach(string call in AndroidJavaClass.calls) Console.WriteLine("  " + call);
		Console.WriteLine("== Calls to the store plug-ins:");
		foreach(string call in PluginLog.calls) Console.WriteLine("  " + call);
		Console.WriteLine("== Loaded level: " + Application.loadedLevelName + ", JavaUnityConnector kept: " + (GameObject.Find("JavaUnityConnector") != null));
	}
}
