/*
 * Shows the splash at Awake, then 0.1 seconds after Start hides it and shows the main menu;
 * LoadGameWorld loads a scene by build index after 3 seconds.
 */
using UnityEngine;

public class SplashScreen : MonoBehaviour {

	public static SplashScreen instance;
	private int levelSelection = 1;
	
	void Awake()
	{
		ShowMenu();
	}

	void Start () 
	{
		instance = this;
		Invoke("CallMainMenu",0.1f);
	}
	
	void CallMainMenu()
	{
		this.gameObject.transform.localPosition = CONTROLLER.HIDEPOS;
		MainMenu.instance.showMenu();
	}
	
	public void ShowMenu()
	{
		CONTROLLER.CurrentPage = "loadingpage";
		this.gameObject.transform.localPosition = CONTROLLER.SHOWPOS;
	}
	
	public void LoadGameWorld(int level)
	{
		levelSelection = level;
		
		Invoke("LoadTheWorld", 3f);
	}
	
	void LoadTheWorld()
	{
		Application.LoadLevel(levelSelection);
	}
}
