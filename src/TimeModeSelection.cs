/*
 * Lets the player choose race mode or a time limit before picking a difficulty. The labels show
 * CONTROLLER.timedValue. Choosing a radio sets isTimedMode and timeValue and moves straight on to
 * Difficulty, while Back returns to the main menu. The page hides itself at Start and is shown by
 * MainMenu.
 */
using UnityEngine;

public class TimeModeSelection : MonoBehaviour
{
	public static TimeModeSelection instance;
	
	public UIButton[] navigationBtns;
	public UIRadioBtn[] radioBtns;
	
	public SpriteText[] radioBtnText;
	
	private Camera renderCamera;
	private bool radioFlag = false;

	void Start()
	{
		instance = this;
		hideMe();
		
		renderCamera = GameObject.Find("MainCamera").GetComponent("Camera") as Camera;
		addEventListener();
	}
	
	void addEventListener()
	{
		// With two navigation buttons, i runs from 0 to 2: all three labels get a timedValue,
		// buttons 0 and 1 get Data and the handler, and i == 2 skips the button array.
		for(int i=0; i <= navigationBtns.Length; i++)
		{
			radioBtnText[i].Text = string.Empty + CONTROLLER.timedValue[i];
			
			if(i != 2)
			{
				navigationBtns[i].Data = i;
				navigationBtns[i].SetValueChangedDelegate(navigateThePage);
			}
			
		}
		
		for(int i=0; i<radioBtns.Length; i++)
		{
			radioBtns[i].Data = i;
			radioBtns[i].SetValueChangedDelegate(setTimedMode);
		}
	}
	
	void setTimedMode(IUIObject Control)
	{
		UIRadioBtn Radio = Control as UIRadioBtn;
        if (Radio != null)
        {
			SoundController.instance.playButtonSnd();
			int radioIndex = (int)Radio.Data;
			// Radio 0 is race mode; radio k uses timedValue[k-1], so radio 2 with the default 5
			// gives timeValue 300.
			if(radioIndex > 0)
			{
				CONTROLLER.isTimedMode = 1; 
				CONTROLLER.timeValue = CONTROLLER.timedValue[radioIndex - 1] * 60;
			}
			else  { CONTROLLER.isTimedMode = 0; } //race mode
			radioFlag = true;
        }
        
      // Any radio tap acts as a press of Next.
      navigationBtns[0].Data = 0;
      navigateThePage(navigationBtns[0]);
	}

	void navigateThePage(IUIObject Control)
	{
		UIButton Btn = (UIButton)Control;
		if(Btn != null)
		{
			SoundController.instance.playButtonSnd();
			// Data 0 is Next; any other value goes back to the main menu.
			if((int)Btn.Data == 0)
			{
			CheckBtnData();
			}
			else
			{
				MainMenu.instance.showMenu();
				hideMe();
			}
		}
	}
	
	void CheckBtnData()
	{
		
      	// Without a radio choice, an error popup asks for one instead of moving on.
      	if(radioFlag)
      	{
			Difficulty.instance.showMe();
      		hideMe();
		}
		else
		{
			GameObject popupMenu = Instantiate(Resources.Load("Prefabs/ErrorPopup")) as GameObject;
			popupMenu.name = "Pop Up";
			ErrorPopup.instance.DisplayError("Please select any one game mode. Tap on Race for race mode or tap on any one of the time limits \n5 minutes, 7 minutes or 10 minutes.", "timemodeselectionpage");
		}

	}
	
	public void showMe()
	{
		CONTROLLER.CurrentPage = "timemodeselectionpage";
		this.gameObject.transform.localPosition = new Vector3(CONTROLLER.SHOWPOS.x, CONTROLLER.SHOWPOS.y, -0.02f);
		
		Vector2 screenSize = new Vector2(Screen.width, Screen.height);
		Vector3 vectorNew = new Vector3(0f, 0f, 0f);
		vectorNew = renderCamera.ScreenToWorldPoint(new Vector3(screenSize.x, screenSize.y, -0.02f));
		navigationBtns[1].transform.position = new Vector3( -vectorNew.x + 140, -vectorNew.y + 60, navigationBtns[1].transform.position.z);
	}
	
	public void hideMe()
	{
		for(int i=0; i<radioBtns.Length; i++)
		{
			radioBtns[i].Value = false;
		}
		this.gameObject.transform.localPosition = CONTROLLER.HIDEPOS;
	}
}
