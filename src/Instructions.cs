/*
 * Shows the scrolling instruction pages with a row of page dots, either from the main menu or over
 * the pause screen. Start registers the instance and calls AddEventListener, which fills the list
 * according to CONTROLLER.STORE and hooks the snap and back handlers. Each snap moves the lit dot
 * to the snapped page; back returns to the calling screen and destroys this object.
 */
using UnityEngine;

public class Instructions : MonoBehaviour {

	public static Instructions instance;
	
	public UIButton _backBtn;
	public UIStateToggleBtn[] _dots;
	public UIScrollList _scrollList;
	
	private Camera renderCamera;
	
	private int CurrentItemSnapped;

	public GameObject[] pages;
	
	public GameObject pageMarker;

	// Use this for initialization
	void Start () {
		
		instance = this;
		
		CONTROLLER.CurrentPage = "instructionpage";
		
		renderCamera = (GameObject.Find("MainCamera").GetComponent("Camera") as Camera);
		
		AddEventListener();
		
		if(GoogleAnalyticsBinder.instance != null)
		{
			GoogleAnalyticsBinder.instance.PostEvent("Instructions");
		}
		
	}
	
	private void AddEventListener()
	{
		ShowMenu();
		// The dots only show position, so taps on them are disabled; the first one lit is
		// CurrentItemSnapped, which starts at 0.
		for (int i = 0; i < _dots.Length; i++)
			_dots[i].controlIsEnabled = false;
		
		_dots[CurrentItemSnapped].SetToggleState("on");
		
		_scrollList.AddItemSnappedDelegate(new UIScrollList.ItemSnappedDelegate(UIScrollerSnapped));
		
		Vector2 currentResolution = new Vector2(Screen.width, Screen.height);
        Vector3 pos = new Vector3(0.0f,0.0f,0.0f);
        
		pos = renderCamera.ScreenToWorldPoint(new Vector3(currentResolution.x,currentResolution.y,-0.02f));
		
		_backBtn.transform.position = new Vector3(-pos.x+140.0f,-pos.y+60.0f,_backBtn.transform.position.z);
		
		_backBtn.SetValueChangedDelegate (MenuBtnPressed);
		
		// A samsung store gets pages 0 to 6. Googleplay and kindle get pages 0 to 4, with the
		// marker shifted and dots 5 and 6 moved off screen to match. Any other store value adds no
		// pages.
		if(CONTROLLER.STORE == "samsung")
		{
			
			for(int i=0; i< 7; i++)
			{
				_scrollList.AddItem(pages[i]);
			}
		}
		
		if( (CONTROLLER.STORE == "googleplay") || CONTROLLER.STORE == "kindle")
		{
			for(int i=0; i< 5; i++)
			{
				_scrollList.AddItem(pages[i]);
			}
			
			pageMarker.transform.localPosition = new Vector3(42.0f, pageMarker.transform.localPosition.y , pageMarker.transform.localPosition.z);
			
			_dots[5].transform.localPosition = CONTROLLER.HIDEPOS;
			_dots[6].transform.localPosition = CONTROLLER.HIDEPOS;
			
		}
	}
	
	private void MenuBtnPressed (IUIObject Control)
	{
		SoundController.instance.playButtonSnd();
		
		if(Application.loadedLevelName == "MainMenu")
		{
			MainMenu.instance.showMenu();
        }
		else
		{
			Pause.instance.HideInstructions();
			Pause.instance.ShowMenu();
		}
		
		HideMenu();
	}
	
	public void UIScrollerSnapped (IUIObject Control)
	{
		UIListItemContainer item = _scrollList.SnappedItem as UIListItemContainer;
		
		_dots[CurrentItemSnapped].SetToggleState("off");
		// item.Index is the snapped page's position in the list, which lines up with the dot array
		// because pages were added in order.
		CurrentItemSnapped = item.Index;
		
		_dots[CurrentItemSnapped].SetToggleState("on");
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	private void ShowMenu()
	{
		if (Application.loadedLevelName == "MainMenu") {
			gameObject.transform.localPosition = CONTROLLER.SHOWPOS;
		}
	}
	
	public void HideMenu()
	{
		gameObject.transform.localPosition = CONTROLLER.HIDEPOS;
		Destroy(gameObject);
		Resources.UnloadUnusedAssets();
	}
}
