/*
 * Runs the in-race pause menu. ShowMenu freezes time, pauses the music and brings the panel into
 * view. Each button's Data, set in Start, picks resume or one of four actions handed to
 * NavigationBack. Resuming hides the panel, restores music if it is on, and sets time back to 1.
 */
using UnityEngine;

/// <summary>
/// Pause menu; button Data 0 resume, 1 restart, 2 instructions, 3 settings, 4 quit. Time stands
/// still while it is shown.
/// </summary>
public class Pause : MonoBehaviour {

	public static Pause instance;
	
	public bool isGamePaused = false;
	
	public UIButton[] pauseBtns;
	
	void Awake () {
		instance = this;
		hideMe();
	}
	
	void Start () {
		for(int i = 0; i < pauseBtns.Length; i++)
		{
			// Data is the array index, so the order of pauseBtns must match the cases in BtnInput.
			pauseBtns[i].Data = i;
			pauseBtns[i].SetValueChangedDelegate(BtnInput);
		}
	}
	
	void BtnInput (IUIObject Control) {
		UIButton btn = (UIButton)Control;
		SoundController.instance.playButtonSnd();
		
		// An index outside 0 to 4 does nothing, though the button sound has already played.
		switch((int)btn.Data)
		{
			case 0:
				ResumeGame();
				break;
			case 1:
				NavigationBack.instance.showRestartConfirm();
				break;
			case 2:
				// Instructions and settings hide this panel first. Restart and quit leave it in
				// place while their confirm popups open.
				hideMe();
				NavigationBack.instance.showInstructionPage();
				break;
			case 3:
				hideMe();
				NavigationBack.instance.showSettingsPage();
				break;
			case 4:
				NavigationBack.instance.showQuitConfirm();
				break;
		}
	}
	
	public void ShowMenu () {
		isGamePaused = true;
		CONTROLLER.CurrentPage = "gamepause";
		Time.timeScale = 0;
		if(SoundController.instance != null) { SoundController.instance.toggleSoundOnFocusOut(0); }
		gameObject.transform.localPosition = new Vector3(CONTROLLER.SHOWPOS.x, CONTROLLER.SHOWPOS.y, -0.02f);
	}
	
	public void ResumeGame () {
		hideMe();
		CONTROLLER.CurrentPage = "ingame";
		// Music resumes only when BGM is on, so resuming with music off keeps it silent.
		if(CONTROLLER.isBgmOn == 1 && SoundController.instance != null) { SoundController.instance.toggleSoundOnFocusOut(1); }
		ResumeGameForPowerups();
	}
	
	/// <summary>
	/// Resumes the race without the menu.
	/// </summary>
	public void ResumeGameForPowerups () {
		isGamePaused = false;
		// This always sets 1, not whatever scale was in use before the pause.
		Time.timeScale = 1;
	}
	
	public void HideInstructions () {
		if(Instructions.instance != null) { Instructions.instance.HideMenu(); }
	}
	
	void hideMe () {
		gameObject.transform.localPosition = CONTROLLER.HIDEPOS;
	}
}
