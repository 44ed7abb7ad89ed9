/*
 * Shows the difficulty page, whose buttons carry 0, 1 or 2 in Data. A press stores that value in
 * CONTROLLER.difficultyLevel, marks the matching radio button and, shortly after, switches to
 * character selection. Start sets the static instance, caches the camera, wires delegates, places
 * the back button and hides the page. Every hideMe saves the background-music flag and difficulty
 * to PlayerPrefs under "Settings" as "bgm|difficulty|". Back opens the time-mode page in MainMenu
 * and the pause menu in any other scene.
 */
using UnityEngine;

public class Difficulty : MonoBehaviour {
	
	public static Difficulty instance;
	public UIButton _backBtn;
	public UIRadioBtn[] radioBtns;
	
	public UIButton[] btns;
    private Camera renderCamera;
	// Use this for initialization
	void Start () 
	{
		// instance stays null until Start runs.
		instance = this;
        renderCamera = GameObject.Find("MainCamera").GetComponent("Camera") as Camera;
		addEventListener();
		
        if(GoogleAnalyticsBinder.instance != null)
        {
            GoogleAnalyticsBinder.instance.PostEvent("Settings");
        }
	}
	
	private void addEventListener()
	{
		for(int i = 0; i < btns.Length; i++)
		{
			btns[i].Data = i;
			btns[i].SetValueChangedDelegate( setDifficultyMode );
		}
      
        
        Vector2 ScrnRes = new Vector2(Screen.width, Screen.height);

        Vector3 worldPos = new Vector3(0,0,0);    
        worldPos = renderCamera.ScreenToWorldPoint(new Vector3(ScrnRes.x, ScrnRes.y, -0.02f));
        _backBtn.transform.position = new Vector3(-worldPos.x+140,-worldPos.y+60,_backBtn.transform.position.z);

       
		_backBtn.SetValueChangedDelegate(backPressed);
		
		hideMe();
		Invoke("RemoveCollider",0.15f);
	}
	
	void DifficultySelected(IUIObject Control)
	{
	}

	void RemoveCollider()
	{
	}
	
	void setDifficultyMode(IUIObject Control)
	{
		UIButton tempSender = Control as UIButton;
		
		if (tempSender != null)
		{
            SoundController.instance.playButtonSnd();
			// Data was set to the button's array index, so button order maps straight onto the
			// difficulty level.
			CONTROLLER.difficultyLevel = (int)tempSender.Data;
		}
		
		setSettingStatus();
        // ShowCharacterPage runs 0.05 seconds later, after this handler has set the radio state
        // and played the sound.
        Invoke("ShowCharacterPage",0.05f);
	}
	
	void ShowCharacterPage()
	{
		CharacterSelection.instance.showMe();
        hideMe();
	}
	
	void setSoundMode(IUIObject Control)
	{

	}
	
	
	private void setSettingsInfo()
	{
		string str = string.Empty;
		

		
		str += CONTROLLER.isBgmOn+"|";
		str += CONTROLLER.difficultyLevel+"|";
		
		PlayerPrefs.SetString("Settings",str);
	}
	
	private void setSettingStatus()
	{
		if(CONTROLLER.difficultyLevel == 0)
		{
			radioBtns[0].Value = true;
		}
		else if(CONTROLLER.difficultyLevel  == 1)
		{
			radioBtns[1].Value = true;
		}
		else if(CONTROLLER.difficultyLevel  == 2)
		{
			radioBtns[2].Value = true;
		}
	}
	
	private void setSoundStatus()
	{
		
	}
	
	void backPressed(IUIObject Control)
	{
        SoundController.instance.playButtonSnd();
		if(Application.loadedLevelName == "MainMenu")
		{
			TimeModeSelection.instance.showMe();
		}
		else
		{
			Pause.instance.ShowMenu();
		}
        
        hideMe();
	}
	
	
	private void resetSettingStatus()
	{
		if(CONTROLLER.difficultyLevel == 0)
		{
			radioBtns[0].Value = false;
		}
		else if(CONTROLLER.difficultyLevel  == 1)
		{
			radioBtns[1].Value = false;
		}
		else if(CONTROLLER.difficultyLevel  == 2)
		{
			radioBtns[2].Value = false;
		}
	}
	
	public void showMe()
	{
        // The radio button for the stored level is cleared on open; a level outside 0 to 2 changes
        // nothing.
        resetSettingStatus();
        CONTROLLER.CurrentPage = "difficulty";
		gameObject.transform.localPosition = new Vector3(0,0,-0.5f);
	}
	
	public void hideMe()
	{
        setSettingsInfo();
		gameObject.transform.localPosition = CONTROLLER.HIDEPOS;
	}
}
