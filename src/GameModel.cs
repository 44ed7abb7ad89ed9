using UnityEngine;

/// <summary>
/// The race screen: its pause button and the panel text that the host shares.
/// </summary>
public class GameModel : MonoBehaviour {

	public static GameModel instance;
	
	public UIButton pauseBtn;
	public SpriteText panelText;
	
	void Awake () {
		instance = this;
	}
	
	void Start () {
		pauseBtn.SetValueChangedDelegate(PauseBtnPressed);
	}
	
	public void PauseBtnPressed (IUIObject Control) {
		if(CONTROLLER.gameMode == 1) { NavigationBack.instance.showQuitConfirm(); }
		else { Pause.instance.ShowMenu(); }
	}
	
	public void displayPanelTextForTheClientBunnies (string str) {
		panelText.Text = str;
	}
}
