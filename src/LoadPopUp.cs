using UnityEngine;

/// <summary>
/// Popup that displays a single message line.
/// </summary>
public class LoadPopUp : MonoBehaviour {

	public static LoadPopUp instance;
	
	public SpriteText messageText;
	
	// Use this for initialization
	void Start () {
	 	
		instance = this;
		
	}
	
	public void SetMessage (string str) {
		
		messageText.Text = string.Empty + str;
	}
}
