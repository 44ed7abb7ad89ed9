/*
 * Runs the bunny-and-location picker page. The bunny button steps CONTROLLER.myBunny through the
 * bunnies, and the location toggle sets CONTROLLER.locationChosen; both choices are saved to
 * PlayerPrefs as "bunny|location|". Awake stores the static instance, finds the two cameras and
 * hides the page. Start finds the bunny objects, and half a second later addEventListener starts
 * the animation cycle and attaches the button delegates. Continue loads the Game scene outside
 * group mode; in group mode it sends the choices to the Java bridge for a host or checks Wi-Fi for
 * a joiner.
 */
using UnityEngine;
using System.Collections;

public class CharacterSelection : MonoBehaviour {
	
	public static CharacterSelection instance;
    public UIButton charSelectionBtn;
    public UIButton backButton;
    public UIButton continueButton;
    public UIStateToggleBtn locationBtn;
    public UIStateToggleBtn[] pageTitle;
    public SpriteText locationText;
    public SpriteText bunnyName;
    private Camera bunnyCam;
    private Camera renderCamera;
    /// <summary>
    /// Both arrays hold totalBunnyCount (ten) entries, one per "BunnyN" child of
    /// 03_CharacterHolder, and every loop and wrap below assumes that count.
    /// </summary>
    private GameObject[] bunnyGo = new GameObject[CONTROLLER.totalBunnyCount];
    private SkinnedMeshRenderer[] bunnySkin = new SkinnedMeshRenderer[CONTROLLER.totalBunnyCount];

    protected void Awake()
    {
        instance = this;
        // "MainCamera" is used for the screen-to-world placement in showMe; "05_Bunny_Camera"
        // renders the bunnies and is switched off whenever the page hides or a Wi-Fi popup opens.
        renderCamera = GameObject.Find("MainCamera").GetComponent("Camera") as Camera;
        bunnyCam = GameObject.Find("05_Bunny_Camera").GetComponent("Camera") as Camera;
        // hideMe disables bunnyCam, so it can only run after both cameras are found above.
        hideMe();
    }
	
	// Use this for initialization
	void Start () {
        int i = 0;

        for(i = 0; i < CONTROLLER.totalBunnyCount; i++)
        {
            bunnyGo[i] = GameObject.Find("03_CharacterHolder/Bunny"+i);
            bunnySkin[i] = GameObject.Find("03_CharacterHolder/Bunny"+i+"/rabbit01").GetComponent("SkinnedMeshRenderer") as SkinnedMeshRenderer;
        }
        // addEventListener animates and retextures the objects collected by this loop, so it must
        // run after the loop has filled both arrays.
        Invoke("addEventListener",0.5f);
	}

    private void addEventListener()
    {
        animateTheBunnies(1);
        // The state name is "Location" plus the index, which selectLocation parses back by
        // dropping the first eight characters.
        locationBtn.SetToggleState("Location"+CONTROLLER.locationChosen);
        StartCoroutine("animationWaitTime");
        backButton.SetValueChangedDelegate(backPressed);       
        charSelectionBtn.SetValueChangedDelegate(selectBunny);       
        locationBtn.SetValueChangedDelegate(selectLocation);       
        continueButton.SetValueChangedDelegate(gotoNextPage);               
        // A null sender skips the sound and the advance, so this call only applies the current
        // bunny's texture and saves the selection.
        selectBunny(null);
    }

	void selectBunny(IUIObject Control)
	{
		UIButton tempSender = Control as UIButton;
		
		if (tempSender != null) 
		{
            SoundController.instance.playButtonSnd();
			// The index advances by one and wraps: with ten bunnies, 9 becomes 10, reaches the
			// count and resets to 0.
			CONTROLLER.myBunny = CONTROLLER.myBunny + 1;
            if(CONTROLLER.myBunny >= CONTROLLER.totalBunnyCount)
            {
                CONTROLLER.myBunny = 0;
            }

		}
        changeBunnyTexture();
        setBunnyAndLocation();
	}
    

    void selectLocation(IUIObject Control)
    {
        UIStateToggleBtn tempSender = Control as UIStateToggleBtn;
        
        if (tempSender != null)
        {
            SoundController.instance.playButtonSnd();
            // Substring(8) removes the "Location" prefix, so a state named "Location3" yields 3,
            // which indexes locationArray and becomes locationChosen.
            string str = tempSender.StateName.Substring(8);
            int i = int.Parse(str);
            locationText.Text = CONTROLLER.locationArray[i];
            CONTROLLER.locationChosen = i;
            setBunnyAndLocation();
        }
    }
    
    void setBunnyAndLocation()
    {
       string str = string.Empty;
        // Bunny then location, each followed by a pipe: bunny 4 at location 2 is stored as "4|2|".
        str += CONTROLLER.myBunny+"|";
        str += CONTROLLER.locationChosen+"|";

       PlayerPrefs.SetString("BunnySelection",str);
    }
	
	void gotoNextPage(IUIObject Control)
	{
		UIButton tempSender = Control as UIButton;

		if (tempSender != null)
		{
            SoundController.instance.playButtonSnd();
            // gameMode 1 is group play. isHost 0 is a joiner who must still be on the recorded
            // Wi-Fi; isHost 1 is the host, who sends name, group, difficulty, location and bunny,
            // then opens the player list. Any other mode loads the Game scene.
            if(CONTROLLER.gameMode == 1)
            {
                if(CONTROLLER.isHost == 0)
                {
                    checkForWiFiConnection();
                }
                else if(CONTROLLER.isHost == 1)
                {
                    UnityJavaBridge.setTheUserNameAndGroupName(CONTROLLER.playerName+","+CONTROLLER.groupName+","+CONTROLLER.difficultyLevel);
                    UnityJavaBridge.setTheLocation(CONTROLLER.locationChosen);
                    UnityJavaBridge.setTheBunny(CONTROLLER.myBunny);
                    hideMe();
                    PlayerList.instance.showMe();
                }
            }
            else
            {
                SetGameVariables();
            }
		}
	}

    void checkForWiFiConnection()
    {
        
        // The bunny choice is sent only while the current network name still equals
        // wiFiSubNetName. With no connection, nothing happens in the editor, so the page can be
        // tried there.
        bool isConnected = UnityJavaBridge.checkForWifiConnection();
        
        if(isConnected)
        {
            string typeName = UnityJavaBridge.getWifiSubnetTypeName();
            
            if(typeName == CONTROLLER.wiFiSubNetName)
            {
                UnityJavaBridge.setTheBunny(CONTROLLER.myBunny);
            }
            else 
            {
                // The bunny camera is switched off before the popup appears, so the bunnies are
                // not drawn over it.
                bunnyCam.enabled = false;
                showWifiConnect("You have lost the connection to the desired Wi-Fi network. Please connect to "+CONTROLLER.wiFiSubNetName+" Wi-Fi.");
            }
        }
        else
        {
            if(!Application.isEditor)
            {
                bunnyCam.enabled = false;
                showWifiConnect("Your Wi-fi is turned off. Please turn it on to start group play."); 
            }
        }
    }
	private void showWifiConnect(string str)
	{
		// Each call instantiates a new WifiConnect popup from Resources and passes this page's
		// name along with the message.
		GameObject prefabObj = Resources.Load("Prefabs/WifiConnect") as GameObject;
        GameObject pref = Instantiate(prefabObj) as GameObject;
        pref.name = "WifiConnect";
        pref.transform.localPosition = new Vector3(0,0,0.4f);
        WifiConnect wifiData = pref.GetComponent("WifiConnect") as	WifiConnect;
		wifiData.DisplayError(str,"characterselection");
		
	}
	
	private void SetGameVariables()
	{
        loadGameWorld("Game");
	}
	
	
	private void changeBunnyTexture()
	{
        int i = 0;

        // Only the selected bunny's renderer stays enabled; the others are hidden rather than
        // destroyed.
        for(i = 0; i < CONTROLLER.totalBunnyCount; i++)
        {
            if(i == CONTROLLER.myBunny)
            {
                bunnySkin[i].renderer.enabled = true;
            }
            else 
            {
                bunnySkin[i].renderer.enabled = false;
            }
        }
        // The texture path is "BunnyTextures/cr_0" plus the index, so bunny 3 loads "cr_03".
        bunnySkin[CONTROLLER.myBunny].renderer.material.mainTexture = Resources.Load("BunnyTextures/cr_0"+CONTROLLER.myBunny) as Texture;
        bunnyName.Text = CONTROLLER.bunnyNames[CONTROLLER.myBunny];
           
    }
	
	
	private void animateTheBunnies(int animIndex)
	{
        int i = 0;

        // Indices 1 to 5 play "emotion_01" to "emotion_05". Indices 6 to 10 subtract five and play
        // "idle_1" to "idle_5", so 7 becomes "idle_2".
        string aIndex = "emotion_0"+animIndex;

        if(animIndex > 5)
        {
            animIndex -= 5;
            aIndex = "idle_"+animIndex;
        }
        
        for(i = 0; i < CONTROLLER.totalBunnyCount; i++)
        {
            bunnyGo[i].animation.CrossFade(aIndex,0.3f);
        }
	}

    IEnumerator animationWaitTime()
    {
        // Every five seconds the index advances, wrapping from 10 back to 1, so the bunnies cycle
        // through all ten animations for as long as the coroutine runs.
        int animCount = 1;

        while(true)
        {
            yield return new WaitForSeconds(5);
            animCount++;
            if(animCount > 10)
            {
                animCount = 1;
            }
            animateTheBunnies(animCount);

        }
    }
	
	/// <summary>
	/// Loads the game world.
	/// </summary>
	/// 
	public void loadGameWorld(string sceneName)
	{
        // CurrentPage is cleared before the scene changes, so no page name is set while loading.
        CONTROLLER.CurrentPage = string.Empty;
        if(AdIntegrate.instance != null)
        {
            AdIntegrate.instance.HideAd();
        }
        UnityJavaBridge.showLoading("Loading... Please wait");
        Application.LoadLevel(sceneName);
	}
	
	
	void backPressed(IUIObject Control)
	{
		UIButton tempSender = Control as UIButton;
		
		if (tempSender != null)
		{
            SoundController.instance.playButtonSnd();
         
          if(CONTROLLER.gameMode == 0)
          {
            hideMe();
            Difficulty.instance.showMe();
          }
          else if(CONTROLLER.gameMode == 1)
          {
             goToPreviousPage();
          }
          else if(CONTROLLER.gameMode == 2)
          {

          }
		}
	}

    public void goToPreviousPage()
    {
        // Leaving group setup clears the group, player and bunny arrays held by JavaUnityConnector
        // and disconnects the channel, then returns to the create-or-join page.
        JavaUnityConnector.groupNameArray = null;
        JavaUnityConnector.playerNameArray = null;
        JavaUnityConnector.playerIndexArray = null;
        JavaUnityConnector.bunnyIndexArray = null;
        UnityJavaBridge.disconnectChannel();
        hideMe();
        CreateOrJoinGroup.instance.showMe();
    }
    
    private void blockTheLocation()
    {
        // A joining player cannot change location: the toggle is disabled and forced to the chosen
        // location, and title 1 is hidden. Everyone else gets the title shown and the toggle
        // enabled.
        if(CONTROLLER.gameMode == 1 && CONTROLLER.isHost == 0)
        {
            locationBtn.controlIsEnabled = false;
            pageTitle[1].Hide(true);
            locationBtn.SetToggleState("Location"+CONTROLLER.locationChosen);
        }
        else 
        {
            pageTitle[1].Hide(false);
            locationBtn.controlIsEnabled = true;
        }
    }

	public void showMe()
	{
        CONTROLLER.CurrentPage = "characterselection";

        blockTheLocation();
        bunnyCam.enabled = true;
        
		gameObject.transform.localPosition = new Vector3(CONTROLLER.SHOWPOS.x, CONTROLLER.SHOWPOS.y, -0.02f);

        Vector2 ScrnRes = new Vector2(Screen.width, Screen.height);       
        Vector3 worldPos = new Vector3(0,0,0);    
        // The screen's top-right corner is taken into world space. Negating it gives the
        // bottom-left, and the back button sits 140 units right and 60 up from there on any screen
        // size.
        worldPos = renderCamera.ScreenToWorldPoint(new Vector3(ScrnRes.x, ScrnRes.y, -0.02f));
        backButton.transform.position = new Vector3(-worldPos.x+140,-worldPos.y+60,backButton.transform.position.z);
	}
	
	public void hideMe()
	{
        bunnyCam.enabled = false;
        gameObject.transform.localPosition = CONTROLLER.HIDEPOS;
	}
            
    public void showBunnyCamera()
    {
        bunnyCam.enabled = true;
    }
}
