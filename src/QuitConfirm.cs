using UnityEngine;

/// <summary>
/// Quit popup, created from a prefab; yes leaves for the main menu, no brings back the page it was
/// opened from.
/// </summary>
public class QuitConfirm : MonoBehaviour {

	public static QuitConfirm instance;
	
	public UIButton yesBtn;
	public UIButton noBtn;
	
	private string tempPage;
	
	void Awake () {
		instance = this;
		tempPage = CONTROLLER.CurrentPage;
		CONTROLLER.CurrentPage = "quitconfirm";
	}
	
	void Start () {
		yesBtn.SetValueChangedDelegate(yesPressed);
		noBtn.SetValueChangedDelegate(noPressed);
	}
	
	void yesPressed (IUIObject Control) {
		SoundController.instance.playButtonSnd();
		// Others keep playing, so a group player leaves the channel first.
		if(CONTROLLER.gameMode == 1) { UnityJavaBridge.disconnectChannel(); }
		Time.timeScale = 1;
		CONTROLLER.CurrentPage = string.Empty;
		UnityJavaBridge.showLoading("Loading... Please wait");
		Application.LoadLevel("MainMenu");
	}
	
	void noPressed (IUIObject Control) {
		SoundController.instance.playButtonSnd();
		hideMe();
	}
	
	public void hideMe () {
		CONTROLLER.CurrentPage = tempPage;
		gameObject.transform.localPosition = CONTROLLER.HIDEPOS;
		Destroy(gameObject);
		Resources.UnloadUnusedAssets();
	}
}
