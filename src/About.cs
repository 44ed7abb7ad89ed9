/*
 * Shows the About page: Start records the instance, marks the page as aboutpage, moves it to
 * SHOWPOS and pins the back button near a screen corner through the main camera. Back plays the
 * sound, reopens the main menu and destroys this page.
 */
using UnityEngine;

/// <summary>
/// About page, created from a prefab and destroyed on back.
/// </summary>
public class About : MonoBehaviour {

	public static About instance;
	
	public UIButton _backBtn;
	
	private Camera renderCamera;

	void Start () {
		
		instance = this;
		
		CONTROLLER.CurrentPage = "aboutpage";
		
		renderCamera = (GameObject.Find("MainCamera").GetComponent("Camera") as Camera);
		
		gameObject.transform.localPosition = CONTROLLER.SHOWPOS;
		
		Vector2 currentResolution = new Vector2(Screen.width, Screen.height);
		// pos is the top-right screen corner in world space. Negating it gives the opposite corner
		// for a camera centred on x and y zero, and the offsets of 140 and 60 then move the button
		// inward from that corner.
		Vector3 pos = renderCamera.ScreenToWorldPoint(new Vector3(currentResolution.x,currentResolution.y,-0.02f));
		
		_backBtn.transform.position = new Vector3(-pos.x+140.0f,-pos.y+60.0f,_backBtn.transform.position.z);
		
		_backBtn.SetValueChangedDelegate (MenuBtnPressed);
	}
	
	private void MenuBtnPressed (IUIObject Control)
	{
		SoundController.instance.playButtonSnd();
		MainMenu.instance.showMenu();
		HideMenu();
	}
	
	public void HideMenu()
	{
		gameObject.transform.localPosition = CONTROLLER.HIDEPOS;
		Destroy(gameObject);
		Resources.UnloadUnusedAssets();
	}
}
