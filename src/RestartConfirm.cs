using UnityEngine;

/// <summary>
/// Restart popup, created from a prefab; yes loads the race afresh, no brings back the page it was
/// opened from.
/// </summary>
public class RestartConfirm : MonoBehaviour {

	public static RestartConfirm instance;
	
	public UIButton yesBtn;
	public UIButton noBtn;
	
	private string tempPage;
	
	void Awake () {
		instance = this;
		tempPage = CONTROLLER.CurrentPage;
		CONTROLLER.CurrentPage = "restartconfirm";
	}
	
	void Start () {
		yesBtn.SetValueChangedDelegate(yesPressed);
		noBtn.SetValueChangedDelegate(noPressed);
	}
	
	void yesPressed (IUIObject Control) {
		SoundController.instance.playButtonSnd();
		Time.timeScale = 1;
		CONTROLLER.CurrentPage = string.Empty;
		Application.LoadLevel("Game");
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
