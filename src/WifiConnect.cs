/*
 * A popup telling the player that Wi-Fi is off: OK opens the device's Wi-Fi settings through
 * UnityJavaBridge, and Cancel only closes it. DisplayError sets the message and the page to return
 * to. Closing restores that page, reopens the bunny camera on character selection and destroys the
 * popup.
 */
using UnityEngine;

public class WifiConnect : MonoBehaviour {

	public static WifiConnect instance;
	public SpriteText MessageTxt;
	public UIButton OkButton;
	public UIButton CancelButton;
	
	private string tempPage;
		
	protected void Awake(){
		instance = this;
		CONTROLLER.CurrentPage = string.Empty;
		
		gameObject.transform.localPosition = new Vector3(0,0,-0.04f);
	}
	
	protected void Start (){
		
		addEventListener();		
		
	}
	
	private void addEventListener () {
		
		OkButton.Data = 0;
		OkButton.SetValueChangedDelegate(closeDisplayMsg);
		
		CancelButton.Data = 1;
		CancelButton.SetValueChangedDelegate(closeDisplayMsg);		
		
	}
	
	public void DisplayError (string str, string fromPage) {
		MessageTxt.Text = str;
		tempPage = fromPage;
	}
	
	public void closeDisplayMsg (IUIObject Control) {
		UIButton control = Control as UIButton;
		if(control!= null) {
			
			SoundController.instance.playButtonSnd();
			
			// Data 0 marks the OK button set up in addEventListener; Cancel's 1 skips the
			// settings.
			if((int)control.Data == 0) {
				UnityJavaBridge.showWiFiSettings();		
			}
			hideMe ();		
		}
	}

	public void hideMe () {
		
		CONTROLLER.CurrentPage = tempPage;
		
		if(CharacterSelection.instance != null) {

			if(CONTROLLER.CurrentPage == "characterselection")
			{
				CharacterSelection.instance.showBunnyCamera();
			}
		}
		
		gameObject.transform.localPosition = CONTROLLER.HIDEPOS;
		Destroy(gameObject);
		
		Resources.UnloadUnusedAssets();
		
	}
}
