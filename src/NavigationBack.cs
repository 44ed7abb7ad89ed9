/*
 * Maps the Android back key to the previous screen. Awake marks the platform as android and keeps
 * the object across scene loads. Update reads the loaded scene and CONTROLLER.CurrentPage, hides
 * the current page and shows its parent, so a page must set CurrentPage when shown for Escape to
 * route correctly. The show methods spawn the popup and page prefabs that other scripts ask for.
 */
using UnityEngine;

public class NavigationBack : MonoBehaviour 
{
	public static NavigationBack instance;

	private bool escapeKeyPressed;
	
	protected void Awake()
	{
		instance = this;
		CONTROLLER.TargetPlatform = "android";
		DontDestroyOnLoad(this.gameObject);
	}

	protected void Update()
	{
		//////////////////////////// FOR ANDROID ///////////////////////////////
		if(CONTROLLER.TargetPlatform == "android")
		{
			// The escape key has been pressed
			if(Input.GetKeyDown(KeyCode.Escape))
			{
				// Escape does nothing before any page is set or while loading.
				if(CONTROLLER.CurrentPage == string.Empty || CONTROLLER.CurrentPage == "loadingpage") return;
				
				// A page with no matching branch below leaves Escape without effect.
				if(Application.loadedLevelName == "MainMenu")
				{
					// From the top menu Escape quits; each other branch hides the current page and
					// shows the one it came from.
					if(CONTROLLER.CurrentPage == "mainmenu") { Application.Quit(); }
					else if(CONTROLLER.CurrentPage == "instructionpage")
					{
						Instructions.instance.HideMenu();
						MainMenu.instance.showMenu();
					}
					else if(CONTROLLER.CurrentPage == "aboutpage")
					{
						About.instance.HideMenu();
						MainMenu.instance.showMenu();
					}
					else if(CONTROLLER.CurrentPage == "settingspage")
					{
						Settings.instance.hideMe();
						MainMenu.instance.showMenu();
					}
					else if(CONTROLLER.CurrentPage == "timemodeselectionpage")
					{
						TimeModeSelection.instance.hideMe();
						MainMenu.instance.showMenu();
					}
					else if(CONTROLLER.CurrentPage == "difficulty")
					{
						Difficulty.instance.hideMe();
						TimeModeSelection.instance.showMe();
					}
					else if(CONTROLLER.CurrentPage == "characterselection")
					{
						// Character selection is reached from Difficulty in solo play and from the
						// group screens in group play, so the way back depends on gameMode.
						if(CONTROLLER.gameMode == 0)  
						{
							CharacterSelection.instance.hideMe();
							Difficulty.instance.showMe();
						}
						else if(CONTROLLER.gameMode == 1)  
						{
							JoinGroup.instance.hideMe();
							CharacterSelection.instance.goToPreviousPage();
						}
					}
					else if(CONTROLLER.CurrentPage == "inputusernamepage") 
					{
						GetUserName.instance.hideMe();
						MainMenu.instance.showMenu();
					}
					else if(CONTROLLER.CurrentPage == "createorjoingroup") 
					{
						CreateOrJoinGroup.instance.hideMe();
						GetUserName.instance.showMe();
					}
					else if(CONTROLLER.CurrentPage == "inputgroupnamepage") 
					{
						GetGroupName.instance.hideMe();
						CreateOrJoinGroup.instance.showMe();
					}
					else if(CONTROLLER.CurrentPage == "playerlist")
					{
						PlayerList.instance.hideMe();
						CharacterSelection.instance.goToPreviousPage();
					}
					else if(CONTROLLER.CurrentPage == "joingroup")
					{
						// Join group handles its own back navigation.
						JoinGroup.instance.goToPreviousPage();
					}
				}
				else if(Application.loadedLevelName == "Game")
				{
					if(CONTROLLER.CurrentPage == "ingame") 
					{ 
						// Group games are not paused on Escape and only offer a quit confirmation;
						// solo games open the pause menu.
						if(CONTROLLER.gameMode == 1) 
						{
							showQuitConfirm();
						}
						else
						{
							GameModel.instance.PauseBtnPressed(null); 
						}
					}
					else if(CONTROLLER.CurrentPage == "gamepause") { Pause.instance.ResumeGame(); }
					else if(CONTROLLER.CurrentPage == "resultpage") { showQuitConfirm(); }
					else if(CONTROLLER.CurrentPage == "instructionpage") 
					{ 
						// Inside the game, instructions return to the pause menu rather than the
						// main menu.
						Pause.instance.HideInstructions();
						Pause.instance.ShowMenu();
					}
					else if(CONTROLLER.CurrentPage == "quitconfirm") 
					{ 
						// Null-checked because the popup instance may not be set.
						if(QuitConfirm.instance != null) 
						{ 
							QuitConfirm.instance.hideMe(); 
						}							
					}
					else if(CONTROLLER.CurrentPage == "restartconfirm") 
					{ 
						if(RestartConfirm.instance != null) 
						{ 
							RestartConfirm.instance.hideMe(); 
						}							
					}
				}
			}
		}

	}

	public void showQuitConfirm()
	{
		// Each call instantiates a new copy; the confirm popups sit at z 0.05 and the pages at
		// 0.4.
		GameObject prefabGO = Resources.Load("Prefabs/QuitConfirm") as GameObject;
		GameObject tempGO = Instantiate(prefabGO) as GameObject;
		tempGO.name = "QuitConfirm";
		tempGO.transform.localPosition = new Vector3(0, 0, 0.05f);
	}
	
	public void showRestartConfirm()
	{
		GameObject prefabGO = Resources.Load("Prefabs/RestartConfirm") as GameObject;
		GameObject tempGO = Instantiate(prefabGO) as GameObject;
		tempGO.name = "RestartConfirm";
		tempGO.transform.localPosition = new Vector3(0, 0, 0.05f);
	}
	
	public void showAboutPage()
	{
		// Creates a fresh page on each call; the Settings page destroys itself on Back.
		GameObject prefabGO = Resources.Load("Prefabs/About") as GameObject;
		GameObject tempGO = Instantiate(prefabGO) as GameObject;
		tempGO.name = "AboutPage";
		tempGO.transform.localPosition = new Vector3(0, 0, 0.4f);
	}
	
	public void showInstructionPage()
	{
		GameObject prefabGO = Resources.Load("Prefabs/Instructions") as GameObject;
		GameObject tempGO = Instantiate(prefabGO) as GameObject;
		tempGO.name = "InstructionPage";
		tempGO.transform.localPosition = new Vector3(0, 0, 0.4f);
	}
	
	public void showSettingsPage()
	{
		GameObject prefabGO = Resources.Load("Prefabs/Settings") as GameObject;
		GameObject tempGO = Instantiate(prefabGO) as GameObject;
		tempGO.name = "Settings";
		tempGO.transform.localPosition = new Vector3(0, 0, 0.4f);
	}
	
}
