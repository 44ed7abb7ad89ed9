/*
 * Runs the settings page. Radio buttons pick the difficulty, a toggle switches background music,
 * and two indicator toggles show the music state. Changes reach CONTROLLER at once but are saved
 * to PlayerPrefs only when Back is pressed. Back returns to the main menu or the pause menu,
 * depending on the scene, and then destroys the page.
 */
using UnityEngine;

public class Settings : MonoBehaviour
{
	public static Settings instance;
	public UIButton _backBtn;
	
	public UIRadioBtn[] radioBtns;
	public UIStateToggleBtn soundBtn;
	
	private Camera renderCamera;
	
	public UIStateToggleBtn onToggle;
	public UIStateToggleBtn offToggle;
	
	private BoxCollider onToggleCollider;
	private BoxCollider offToggleCollider;

	void Start()
	{
		instance = this;
		CONTROLLER.CurrentPage = "settingspage";
		renderCamera = GameObject.Find("MainCamera").GetComponent("Camera") as Camera;
		addEventListener();
		
		if(GoogleAnalyticsBinder.instance != null) { GoogleAnalyticsBinder.instance.PostEvent("Settings"); }
	}
	
	void addEventListener()
	{
		for(int i=0; i<radioBtns.Length; i++)
		{
			// Data is the index and is used directly as difficultyLevel, so the radio order must
			// match levels 0, 1 and 2.
			radioBtns[i].Data = i;
			radioBtns[i].SetValueChangedDelegate(setDifficultyMode);
		}
		
		soundBtn.SetValueChangedDelegate(setSoundMode);
		
		Vector2 screenSize = new Vector2(Screen.width, Screen.height);
		Vector3 vectorNew = new Vector3(0f, 0f, 0f);
		vectorNew = renderCamera.ScreenToWorldPoint(new Vector3(screenSize.x, screenSize.y, -0.02f));
		// Negating the world position of the top-right corner puts the back button 140 and 60
		// units in from the bottom-left corner when the camera is centred on the origin.
		_backBtn.transform.position = new Vector3( -vectorNew.x + 140, -vectorNew.y + 60, _backBtn.transform.position.z);
		_backBtn.SetValueChangedDelegate(backPressed);
		
		setSettingStatus();
		// 0.15 seconds later the indicator toggles lose input and colliders, so they only display
		// the state.
		Invoke("RemoveCollider", 0.15f);
	}
	
	void RemoveCollider()
	{
		onToggle.controlIsEnabled = false;
		offToggle.controlIsEnabled = false;
		
		onToggleCollider = onToggle.GetComponent<BoxCollider>();
    	offToggleCollider = offToggle.GetComponent<BoxCollider>();
    
    	onToggleCollider.enabled = false;
    	offToggleCollider.enabled = false;
    	
    	setSoundStatus();
	}
	
	void setDifficultyMode(IUIObject Control)
	{
		UIRadioBtn Radio = Control as UIRadioBtn;
        if (Radio != null)
        {
			SoundController.instance.playButtonSnd();
			CONTROLLER.difficultyLevel = (int)Radio.Data;
        }
	}
	
	void setSoundMode(IUIObject Control)
	{
		UIStateToggleBtn stateToggle = Control as UIStateToggleBtn;
		if (stateToggle != null)
        {
			// State off clears isBgmOn, and any other state sets it.
			if(stateToggle.StateName == "off") { CONTROLLER.isBgmOn = 0; }
			else { CONTROLLER.isBgmOn = 1; }
			SoundController.instance.ToggleSound();
			SoundController.instance.playButtonSnd();
			setSoundStatus();
        }
	}
	
	void setSettingsInfo()
	{
		string str = string.Empty;
		str = str + CONTROLLER.isBgmOn + "|";
		str = str + CONTROLLER.difficultyLevel + "|";
		
		PlayerPrefs.SetString("Settings", str);
	}

	void setSettingStatus()
	{
		// A difficultyLevel outside 0 to 2 selects no radio here.
		if(CONTROLLER.difficultyLevel == 0)
		{
			radioBtns[0].Value = true;
		}
		else if(CONTROLLER.difficultyLevel == 1)
		{
			radioBtns[1].Value = true;
		}
		else if(CONTROLLER.difficultyLevel == 2)
		{
			radioBtns[2].Value = true;
		}
		
		if(CONTROLLER.isBgmOn == 0)
		{
			soundBtn.SetToggleState("off");
		}
		else
		{
			soundBtn.SetToggleState("on");
		}
	}
	
	void setSoundStatus()
	{
		if(CONTROLLER.isBgmOn == 0) 
		{
			// Exactly one indicator shows an Active state, matching isBgmOn.
			offToggle.SetToggleState("OffActive");
			onToggle.SetToggleState("On");
		}
		else
		{
			offToggle.SetToggleState("Off");
			onToggle.SetToggleState("OnActive");
		}
	}

	void backPressed(IUIObject Control)
	{
		SoundController.instance.playButtonSnd();
		if(Application.loadedLevelName == "MainMenu")
		{
			MainMenu.instance.showMenu();
		}
		else
		{
			Pause.instance.ShowMenu();
		}
		
		// Saved after the previous page is shown and before this page is destroyed.
		setSettingsInfo();
		hideMe();
	}
	
	void showMe()
	{
		if(Application.loadedLevelName == "MainMenu")
		{
			this.gameObject.transform.localPosition = CONTROLLER.SHOWPOS;
		}
		else
		{
			this.gameObject.transform.localPosition = new Vector3(0.0f, 0.0f, 1.5f);
		}
	}
	
	public void hideMe()
	{
		this.gameObject.transform.localPosition = CONTROLLER.HIDEPOS;
		
		// Moved off screen, then destroyed; NavigationBack creates a fresh page on the next visit.
		Destroy(this.gameObject);
		Resources.UnloadUnusedAssets();
	}
}
