/*
 * Collects and checks the player's nickname before group play. Awake registers the shared instance
 * and parks the panel off screen. Start prefills the field from the saved "nickname" preference
 * and wires both buttons. Submit runs ValidateTextField, where each failed check shows an error
 * popup and stops; on success the name goes to preferences and CONTROLLER.playerName, and the
 * panel gives way to CreateOrJoinGroup.
 */
using UnityEngine;

public class GetUserName : MonoBehaviour {

	public static GetUserName instance;
	
	public UITextField UNameInputText;
	
	public UIButton submitBtn;
	public UIButton backBtn;
	
	private Camera renderCamera;
	
	protected void Awake(){
		instance = this;
		
		renderCamera = (GameObject.Find("MainCamera").GetComponent("Camera") as Camera);
		
		hideMe();
	}
	protected void Start (){
		if(PlayerPrefs.HasKey("nickname")){
			CONTROLLER.playerName = PlayerPrefs.GetString ("nickname");
			UNameInputText.Text = CONTROLLER.playerName;
		}else{			
			UNameInputText.Text = "ENTER YOUR NAME";		
		}
		
		submitBtn.SetValueChangedDelegate(submitButtonClicked);
		backBtn.SetValueChangedDelegate(backButtonClicked);
	}
	void submitButtonClicked (IUIObject Control)
	{

		UIButton control = Control as UIButton;
		if(control!= null) {
			SoundController.instance.playButtonSnd();
			ValidateTextField();
		}

	}

	void backButtonClicked (IUIObject Control)
	{
		
		UIButton control = Control as UIButton;
		if(control!= null) {
			SoundController.instance.playButtonSnd();
			hideMe();
			MainMenu.instance.showMenu();
		}
	}
	
	private void ValidateTextField () {
		
		int MAX_NAME_LENGTH = 10;
		
		// All three length checks use the text with leading spaces removed. "  ab" trims to "ab",
		// length 2, and fails the minimum, while the value saved below is the field text as typed.
		if(RemoveFirstSpacesinUsername (UNameInputText.Text) == string.Empty) {
			
			ShowToast("Please enter your name.");
			return;
		}
		
		if(RemoveFirstSpacesinUsername (UNameInputText.Text).Length < 3) {
			
			ShowToast("Minimum username length is : 3 characters.");
			return;			
		}
		
		if(RemoveFirstSpacesinUsername (UNameInputText.Text).Length > MAX_NAME_LENGTH) {
			
			ShowToast("Maximum username length : " + MAX_NAME_LENGTH +" characters.");
			return;
		}
		
		// Acceptance rests only on the bool this call returns.
		bool isValid = RegExp.removeSpecialCharacters (UNameInputText.Text);
		if(!isValid) {
			
			ShowToast("Speicial characters are not allowed.");
			return;			
		}
		
		
		PlayerPrefs.SetString("nickname",UNameInputText.Text);
		
		CONTROLLER.playerName = UNameInputText.Text;
		
		hideMe();
	
		CreateOrJoinGroup.instance.showMe();
	}
		
	private string RemoveFirstSpacesinUsername(string str) {
		
		if(str.Length > 0) {
			
			// Drops one leading space per pass, and the length test ends the loop before str[0] is
			// read on an empty string. So "   " becomes "", which the empty check then catches.
			while(str[0].ToString() == " ") {
				
				str = str.Substring(1,str.Length-1);
				
				if(str.Length <= 0) {
					
					break;
				}
			}
		}
		
		return str;
		
	}	
	
	private void ShowToast(string str) {
	
		GameObject prefab = Resources.Load("Prefabs/ErrorPopup") as GameObject;
		GameObject clone = Instantiate(prefab) as GameObject;
		clone.name = "ErrorPopup";
		clone.transform.localPosition = new Vector3(0.0f,0.0f,0.4f);		
		ErrorPopup popup = clone.GetComponent("ErrorPopup") as ErrorPopup;
		popup.DisplayError(str,"inputusernamepage");
		
	}
	
	public void showMe () {
		
		CONTROLLER.CurrentPage = "inputusernamepage";
		
		JoinGroup.instance.hideMe();
		gameObject.transform.localPosition = new Vector3(CONTROLLER.SHOWPOS.x,CONTROLLER.SHOWPOS.y,-0.02f);
		
		Vector2 currentResolution = new Vector2(Screen.width, Screen.height);
        Vector3 pos = new Vector3(0.0f,0.0f,0.0f);
        
		pos = renderCamera.ScreenToWorldPoint(new Vector3(currentResolution.x,currentResolution.y,-0.02f));
		
		// pos is the world point of the screen's top-right pixel, so the negated values follow the
		// screen size and the button keeps the same 140 by 60 offset at any resolution.
		backBtn.transform.position = new Vector3(-pos.x+140.0f,-pos.y+60.0f,backBtn.transform.position.z);
	}
	
	public void hideMe () {
		gameObject.transform.localPosition = CONTROLLER.HIDEPOS;
	}	
}
