/*
 * Shows the players who have joined a group, with their bunny heads, and lets the host start the
 * game. listThePlayerNames clears every slot, puts the host's own name and bunny in slot 0, then
 * fills slots from JavaUnityConnector's name and bunny lists. It then sets up the Play Now button:
 * a host with two filled slots gets it enabled, and a non-host gets it hidden plus a waiting
 * message. showMe sets the button by role first and then runs that listing. Back clears the shared
 * lists, disconnects and returns to CreateOrJoinGroup.
 */
using UnityEngine;

public class PlayerList : MonoBehaviour {

	public static PlayerList instance;
	public UIStateToggleBtn[] bunnyHead;
	
	public SpriteText[] playerNameText;
	
	public UIButton playNowButton;
	
	public UIButton backBtn;
	
	public SpriteText displayText;
	
	private Camera renderCamera;
	
	protected void Awake(){
		instance = this;
		
		renderCamera = (GameObject.Find("MainCamera").GetComponent("Camera") as Camera);
		
		hideMe();
	}
	protected void Start (){
		playNowButton.SetValueChangedDelegate(playNowButtonClicked);
		backBtn.SetValueChangedDelegate(backButtonClicked);
	}
	
	public void listThePlayerNames () {
		
		int i = 0;
		
		displayText.Text = string.Empty;
		
		for(i=0;i<playerNameText.Length;i++)
		{
			playerNameText[i].Text = string.Empty;
			bunnyHead[i].Hide(true);
			bunnyHead[i].controlIsEnabled = false;
		}
		
		if(CONTROLLER.isHost == 1)
		{
			playerNameText[0].Text = string.Empty + CONTROLLER.playerName;
			bunnyHead[0].Hide(false);
			// Toggle states are named "State " plus the bunny index, so bunny 2 selects "State 2".
			bunnyHead[0].SetToggleState("State "+CONTROLLER.myBunny);
			
		}
		
		if(JavaUnityConnector.playerNameArray != null && JavaUnityConnector.playerNameArray.Count>0)
		{
			
			// The name list overwrites slots by position, including slot 0 for a host. It must not
			// be longer than the text and head arrays, and bunnyIndexArray needs an entry for
			// every name.
			for(i=0;i<JavaUnityConnector.playerNameArray.Count;i++)
			{
				playerNameText[i].Text = string.Empty + JavaUnityConnector.playerNameArray[i];
				bunnyHead[i].SetToggleState("State "+JavaUnityConnector.bunnyIndexArray[i]);
				bunnyHead[i].Hide(false);
				// The name at this player's own group index replaces CONTROLLER.playerName.
				if(CONTROLLER.myGroupPlayIndex == i) {
					CONTROLLER.playerName = JavaUnityConnector.playerNameArray[i] as string;
				}
				
			}			
			
		}
		
		
		// Two filled slots mean at least two players; a host with fewer keeps the button but has
		// it disabled.
		if((playerNameText[0].Text != string.Empty) && (playerNameText[1].Text != string.Empty)  && (CONTROLLER.isHost == 1)) {
			
			playNowButton.Hide(false);
			playNowButton.transform.localPosition = new Vector3(playNowButton.transform.localPosition.x, 
																	playNowButton.transform.localPosition.y, 
																	-0.02f
																	);
			playNowButton.controlIsEnabled = true;
		} else if (CONTROLLER.isHost == 0) {
			
			playNowButton.Hide(true);
			playNowButton.transform.localPosition = new Vector3(playNowButton.transform.localPosition.x, 
																	playNowButton.transform.localPosition.y, 
																	10.0f
																	);
			displayText.Text = "Please wait for host to start play.";
		} else {
			playNowButton.controlIsEnabled = false;
		}
		
		
	}
	
	void playNowButtonClicked (IUIObject Control)
	{
		
		UIButton control = Control as UIButton;
		if(control!= null) {
			
			SoundController.instance.playButtonSnd();
			UnityJavaBridge.startGame();
		}

	}
	
	
	void backButtonClicked (IUIObject Control)
	{
		
		UIButton control = Control as UIButton;
		if(control!= null) {
			
			SoundController.instance.playButtonSnd();
			
			JavaUnityConnector.groupNameArray = null;
			JavaUnityConnector.playerNameArray =null;
			JavaUnityConnector.playerIndexArray = null;
			JavaUnityConnector.bunnyIndexArray = null;
			
			UnityJavaBridge.disconnectChannel();
			
			CreateOrJoinGroup.instance.showMe();
			
			hideMe();	
			
			Debug.Log("PlayerList backButtonClicked");
			
		}
		
	}
	
	public void showMe () {
		
		CONTROLLER.CurrentPage = "playerlist";
		
		if(CONTROLLER.isHost == 1)
		{
			playNowButton.Hide(false);	
			// The z value -0.02 matches the depth the panel itself gets below; the non-host branch
			// moves the button to z 10 instead.
			playNowButton.transform.localPosition = new Vector3(playNowButton.transform.localPosition.x, 
																	playNowButton.transform.localPosition.y, 
																	-0.02f
																	);
			playNowButton.controlIsEnabled = true;
		} else {
			playNowButton.Hide(true);	
			playNowButton.transform.localPosition = new Vector3(playNowButton.transform.localPosition.x, 
																	playNowButton.transform.localPosition.y, 
																	10.0f
																	);
			playNowButton.controlIsEnabled = false;
		}
		
		listThePlayerNames();
		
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
