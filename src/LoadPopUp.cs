using UnityEngine;

/// <summary>
/// Popup that displays a single message line.
/// </summary>
public class LoadPopUp : MonoBehaviour {

	public static LoadPopUp instance;
	
	public SpriteText messageText;
	
	// Set in Awake, so a message asked for right after the popup is made reaches it.
	void Awake () {
	 	
		instance = this;
		
	}
	
	public void SetMessage (string str) {
		
		messageText.Text = string.Empty + str;
	}
}
