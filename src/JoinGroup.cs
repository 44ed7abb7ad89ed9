/*
 * Lists the groups found during scanning and joins the one the player picks. showMe resets the
 * shared JavaUnityConnector lists and shows a scanning message, and displayGroupNames rebuilds the
 * rows whenever a group list arrives. Each row's join button carries its list position.
 * checkForWiFiConnection uses that position, when Wi-Fi is on, to store the group name and
 * location in CONTROLLER and send the choice to the Java side. Back clears the lists, disconnects
 * and returns to CreateOrJoinGroup.
 */
using UnityEngine;
using System.Collections;

public class JoinGroup : MonoBehaviour {

	public static JoinGroup instance;
	
	public UIScrollList scrollList;
	
	public UIButton backBtn;
	
	public SpriteText displayText;
	
	private Camera renderCamera;
	
	
	protected void Awake(){
		instance = this;
		
		renderCamera = (GameObject.Find("MainCamera").GetComponent("Camera") as Camera);
		
		hideMe();
	}
	protected void Start (){
		backBtn.SetValueChangedDelegate(backButtonClicked);
	}
	
	void selectGroup (IUIObject Control)
	{
		
		UIButton control = Control as UIButton;
		if(control!= null) {
			
			SoundController.instance.playButtonSnd();
			
			// Data holds the row index set in displayGroupNames, so it names the right group only
			// while groupNameArray is unchanged.
			int indexId = (int)control.Data;
			
			checkForWiFiConnection(indexId);
		}

	}
	
	private void checkForWiFiConnection (int indexId) {
		
		bool wiFiState = UnityJavaBridge.checkForWifiConnection();
		
		if(wiFiState)
		{
		
			string wiFiSubNetName = UnityJavaBridge.getWifiSubnetTypeName();
			
			CONTROLLER.wiFiSubNetName = wiFiSubNetName;
			
			CONTROLLER.groupName = JavaUnityConnector.groupNameArray[indexId] as string;
			
			// Entries are "name:players:location", so "Den:2:1" stores groupName "Den" and
			// locationChosen 1. An entry with fewer than three fields makes arr[2] throw.
			string[]  arr = CONTROLLER.groupName.Split(':');
			
			CONTROLLER.groupName = arr[0];
			
			CONTROLLER.locationChosen = int.Parse (arr[2]);
			
			UnityJavaBridge.sendGroupID(indexId);
			
		} else {
			// In the editor a missing Wi-Fi connection does nothing; on a device the Wi-Fi prompt
			// opens.
			if(Application.isEditor)
			{
				
			}
			else 
			{
				showWifiConnect("Your Wi-fi is turned off. Please turn it on to start group play.");
			}
		}
		
	}
	
	private void showWifiConnect(string str) {
		
		GameObject prefab = Resources.Load("Prefabs/WifiConnect") as GameObject;
		GameObject clone = Instantiate(prefab) as GameObject;
		clone.name = "WifiConnect";
		clone.transform.localPosition = new Vector3(0.0f,0.0f,0.4f);		
		WifiConnect wifi = clone.GetComponent("WifiConnect") as WifiConnect;
		wifi.DisplayError(str,"joingroup");
	}

	public void displayGroupNames (string displayStr) {
		
		int i = 0;		
		displayText.Text = string.Empty + displayStr;
		
		scrollList.ClearList(true);
		
		// More than three groups turn on scrolling and the slider and shrink the view to 600 by
		// 390; otherwise the list stays fixed at 600 by 550.
		if(JavaUnityConnector.groupNameArray.Count>3)
		{
			scrollList.touchScroll = true;
			scrollList.slider.Hide(false);
			scrollList.viewableArea = new Vector2(600,390);
		}else{
			scrollList.touchScroll = false;
			scrollList.slider.Hide(true);
			scrollList.viewableArea = new Vector2(600,550);
		}
		
		for(i=0;i<JavaUnityConnector.groupNameArray.Count;i++)
		{
			
			GameObject prefab = Resources.Load("Prefabs/GroupList") as GameObject;
			GameObject clone = Instantiate(prefab) as GameObject;
			clone.name = "Group"+i;
			
	        UIListItemContainer uiItem = clone.GetComponent("UIListItemContainer") as UIListItemContainer;
			
			
			
			var grpName = JavaUnityConnector.groupNameArray[i] as string;
			var nameParams = grpName.Split(':');
			var rname = nameParams[0];
			var noOfPlayers = nameParams[1];
			var rlocation = nameParams[2];
			
			// Location code "0" reads White Forest and "1" reads Outback; any other code shows
			// Greenwood.
			if(rlocation == "0")
			{
				rlocation = "White Forest";
			}else if (rlocation == "1") {
				
				rlocation = "Outback";
			} else {
				
				rlocation = "Greenwood";
			}
			
			foreach (Transform child in clone.transform) {
				if (child.name == "01_GroupName") {
					SpriteText txtField = child.GetComponent("SpriteText") as SpriteText;
					txtField.Text = rname;	
					// Any row with a name field clears the status text, so the scanning message
					// disappears once a group is drawn.
					displayText.Text = string.Empty;
				}else if(child.name == "04_JoinBtn") {
					UIButton joinBtn = child.GetComponent("UIButton") as UIButton;
					// The join button keeps this row's index for selectGroup.
					joinBtn.Data = i;
					joinBtn.SetValueChangedDelegate(selectGroup);
				} else if (child.name == "02_NoOfPlayers") {
					
					SpriteText txtField = child.GetComponent("SpriteText") as SpriteText;
					txtField.Text = noOfPlayers;
				} else if (child.name == "03_Location") {
					SpriteText txtField = child.GetComponent("SpriteText") as SpriteText;
					txtField.Text = rlocation;
				}
			}
			
			scrollList.InsertItem(uiItem,i);
		}

	}
	
	
	void backButtonClicked (IUIObject Control)
	{
		
		UIButton control = Control as UIButton;
		if(control!= null) {
			
			SoundController.instance.playButtonSnd();
			
			goToPreviousPage();		
			
		}
		
	}
	
	public void goToPreviousPage () {
		
		JavaUnityConnector.groupNameArray = null;
		JavaUnityConnector.playerNameArray =null;
		JavaUnityConnector.playerIndexArray = null;
		JavaUnityConnector.bunnyIndexArray = null;
			
		UnityJavaBridge.disconnectChannel();
		hideMe();
		
		CreateOrJoinGroup.instance.showMe();
	}
	
	public void showMe () {
		
		CONTROLLER.CurrentPage = "joingroup";
		
		// These are empty lists rather than null, because displayGroupNames reads
		// groupNameArray.Count straight away.
		JavaUnityConnector.groupNameArray = new ArrayList();
		JavaUnityConnector.playerNameArray =new ArrayList();
		JavaUnityConnector.playerIndexArray = new ArrayList();
		JavaUnityConnector.bunnyIndexArray = new ArrayList();
		
		displayGroupNames ("Please wait \n Scanning groups . . .");
		
		gameObject.transform.localPosition = new Vector3(CONTROLLER.SHOWPOS.x,CONTROLLER.SHOWPOS.y,-0.02f);
			
		Vector2 currentResolution = new Vector2(Screen.width, Screen.height);
        Vector3 pos = new Vector3(0.0f,0.0f,0.0f);
        
		pos = renderCamera.ScreenToWorldPoint(new Vector3(currentResolution.x,currentResolution.y,-0.02f));
		
		backBtn.transform.position = new Vector3(-pos.x+140.0f,-pos.y+60.0f,backBtn.transform.position.z);			
	}
	
	public void hideMe () {
		
		gameObject.transform.localPosition = CONTROLLER.HIDEPOS;
		
	}

}
