/*
 * Runs the main menu. It routes each menu button to its next page, toggles and saves background
 * music, and restores the saved bunny and location. It hides or shows itself by moving between
 * CONTROLLER.HIDEPOS and SHOWPOS. Start shows the ad and logs a page view, then wires the buttons.
 * Other pages return here through showMenu, which also sets CurrentPage for Escape handling.
 */
using System.Collections;

using UnityEngine;

public class MainMenu : MonoBehaviour
{
	
	public UIButton[] menuBtns;
	public static MainMenu instance;
	public UIStateToggleBtn muteBtn;
	public UIStateToggleBtn comingSoonBtn;
	
	private Camera renderCamera;
	
	void Awake()
	{
		// Minute counts for the three timed options; TimeModeSelection shows them as labels and
		// multiplies the chosen one by 60.
		CONTROLLER.timedValue[0] = 2;
		CONTROLLER.timedValue[1] = 5;
		CONTROLLER.timedValue[2] = 7;
		renderCamera = GameObject.Find("MainCamera").GetComponent("Camera") as Camera;
		
		StartCoroutine("setMuteToggle");
	}
	
	void Start()
	{
		instance = this;
		
		if(AdIntegrate.instance != null) { AdIntegrate.instance.ShowAd(); }
		if(GoogleAnalyticsBinder.instance != null) { GoogleAnalyticsBinder.instance.PostPage(); }
		
		// Button 1 is visible only for the Samsung store, and there the coming-soon button is
		// moved far off screen instead.
		if(CONTROLLER.STORE == "samsung") 
		{
			menuBtns[1].Hide(false);
			comingSoonBtn.transform.localPosition = new Vector3(5000, 5000, -10);
		}
		else
		{
			menuBtns[1].Hide(true);
		}
		
		Vector2 screenSize = new Vector2(Screen.width, Screen.height);
		Vector3 vectorNew = new Vector3(0f, 0f, 0f);
		// Converts the top-right screen corner to world space so the mute button sits 50 units
		// left of it and 30 below.
		vectorNew = renderCamera.ScreenToWorldPoint(new Vector3(screenSize.x, screenSize.y, -0.02f));
		muteBtn.transform.position = new Vector3(vectorNew.x - 50, vectorNew.y - 30, muteBtn.transform.position.z);
		
		UnityJavaBridge.hideLoading();
		showMenu();
		getBunnyAndLocation();
		AddEventListener();
	}
	
	void AddEventListener()
	{
		for(int i=0; i<menuBtns.Length; i++)
		{
			// Data holds the array index, so the cases in BtnInput depend on the order of
			// menuBtns.
			menuBtns[i].Data = i;
			menuBtns[i].SetValueChangedDelegate(BtnInput);
		}
		muteBtn.SetValueChangedDelegate(muteBtnPressed);
	}

    IEnumerator setMuteToggle()
    {
        if(CONTROLLER.isBgmOn == 1)
		{
			muteBtn.SetToggleState("Mute");
			yield return new WaitForSeconds(.01f);
		}
		else
		{
			muteBtn.SetToggleState("UnMute");
			yield return new WaitForSeconds(.01f);
		}
    }
	
	void muteBtnPressed(IUIObject Control)
	{
		// Flips isBgmOn between 0 and 1 and saves the change right away.
		if(CONTROLLER.isBgmOn == 0) { CONTROLLER.isBgmOn = 1; } else { CONTROLLER.isBgmOn = 0; }
		setSettingsInfo();
		
		if(SoundController.instance != null) { SoundController.instance.ToggleSound(); }
		
		// Play button sound
		SoundController.instance.playButtonSnd();
	}
	
	void setSettingsInfo()
	{
		string str = string.Empty;
		// Saved as the music flag and the difficulty with trailing pipes, for example 1|2|;
		// Settings writes the same format.
		str = str + CONTROLLER.isBgmOn + "|";
		str = str + CONTROLLER.difficultyLevel + "|";
		
		PlayerPrefs.SetString("Settings", str);
	}
	
	void BtnInput(IUIObject Control)
	{
		UIButton btn = (UIButton)Control;
		SoundController.instance.playButtonSnd();
		
		switch((int)btn.Data)
		{
			case 0:
				hideMenu();
				CONTROLLER.gameMode = 0;
				TimeModeSelection.instance.showMe();
				break;
			case 1:
				checkForWiFiConnection();
				break;
			case 2:
				hideMenu();
				ChallengeLogin.instance.ShowMenu();
				break;
			case 3:
				hideMenu();
				NavigationBack.instance.showAboutPage();
				break;
			case 4:
				hideMenu();
				NavigationBack.instance.showInstructionPage();
				break;
			case 5:
				hideMenu();
				NavigationBack.instance.showSettingsPage();
				break;
			case 6:
				menuBtns[6].controlIsEnabled = false;
				Application.Quit();
				break;
		}
	}
	
	void checkForWiFiConnection()
	{
		bool isConnected = UnityJavaBridge.checkForWifiConnection();
		if(isConnected)
		{
			CONTROLLER.gameMode = 1;
			hideMenu();
		
			string wifiname = UnityJavaBridge.getWifiSubnetTypeName();
			CONTROLLER.wiFiSubNetName = wifiname;
			UnityJavaBridge.showTheToast("Connected to Wi-Fi network "+wifiname);
			GetUserName.instance.showMe();
		}
		else if(Application.isEditor)
		{
			// In the editor, group play starts without the Wi-Fi check.
			CONTROLLER.gameMode = 1;
			hideMenu();
			GetUserName.instance.showMe();
		}
		else
		{
			showWifiConnect("Your Wi-fi is turned off. Please turn it on to start group play.");
		}
	}
	
	void showWifiConnect(string str)
	{
		GameObject menu = Resources.Load("Prefabs/WifiConnect") as GameObject;
		GameObject tempMenu = Instantiate(menu) as GameObject;
		tempMenu.name = "WifiConnect";
		tempMenu.transform.localPosition = new Vector3(0, 0, .4f);
		
		WifiConnect popup = tempMenu.GetComponent("WifiConnect") as WifiConnect;
		popup.DisplayError(str, "mainmenu");
	}
	
	void getBunnyAndLocation()
	{	
		if(PlayerPrefs.HasKey("BunnySelection"))
		{
			string jStr = PlayerPrefs.GetString("BunnySelection");
			// BunnySelection holds bunny|location, so 3|1 gives myBunny 3 and locationChosen 1; a
			// missing key sets both to 0.
			string[] temp = jStr.Split("|"[0]);
			
			CONTROLLER.myBunny = int.Parse(temp[0]);
			CONTROLLER.locationChosen = int.Parse(temp[1]);
		}
		else 
		{
			CONTROLLER.myBunny = 0;
			CONTROLLER.locationChosen = 0;
		}
	}
	
	public void hideMenu()
	{
		// The menu is moved off screen rather than deactivated, and showMenu moves it back.
		this.gameObject.transform.localPosition = CONTROLLER.HIDEPOS;
	}
	
	public void showMenu()
	{
		// CurrentPage mainmenu tells NavigationBack that Escape here quits the app.
		CONTROLLER.CurrentPage = "mainmenu";
		StartCoroutine("setMuteToggle");
		this.gameObject.transform.localPosition = new Vector3(CONTROLLER.SHOWPOS.x, CONTROLLER.SHOWPOS.y, -0.02f);
	}
}
