/*
 * Shows the group-play menu, whose three buttons carry their index in Data. Button 0 makes the
 * player host and opens the group-name page, button 1 joins a group after a Wi-Fi check, and
 * button 2 returns to the user-name page. Awake stores the static instance, caches the main camera
 * and hides the page; Start attaches one shared click handler. Joining records the current Wi-Fi
 * network name in CONTROLLER, which later pages check.
 */
using UnityEngine;

public class CreateOrJoinGroup : MonoBehaviour {

    public static CreateOrJoinGroup instance = null;

    public UIButton[] Buttons;
    private Camera renderCamera;

    protected void Awake()
    {
        instance = this;
        renderCamera = GameObject.Find("MainCamera").GetComponent("Camera") as Camera;
        hideMe();
    }

	// Use this for initialization
	protected void Start ()
    {
        addEventListener();
	}

    public void addEventListener()
    {
        for (int i = 0; i < Buttons.Length; i++)
        {
            // Data comes from array position, so the order of Buttons in the inspector decides
            // each button's action.
            Buttons[i].Data = i;
            Buttons[i].SetValueChangedDelegate(selectGroup);
        }
    }

    void selectGroup(IUIObject Control)
    {
        UIButton tempSender = Control as UIButton;

        if (tempSender != null)
        {
            SoundController.instance.playButtonSnd();

            if ((int)tempSender.Data == 0)
            {
                hideMe();
                CONTROLLER.isHost = 1;
                GetGroupName.instance.showMe();
            }
            else if ((int)tempSender.Data == 1)
            {
                checkForWiFiConnection();
            }
            else if ((int)tempSender.Data == 2)
            {
                hideMe();
                GetUserName.instance.showMe();
            }
        }
    }

    void checkForWiFiConnection()
    {
        
        bool isConnected = UnityJavaBridge.checkForWifiConnection();
        
        if(isConnected)
        {
            string typeName = UnityJavaBridge.getWifiSubnetTypeName();
            // CharacterSelection compares against this stored name before it sends the joiner's
            // bunny choice.
            CONTROLLER.wiFiSubNetName = typeName;
            CONTROLLER.isHost = 0;
            UnityJavaBridge.sendUNameForJoinGroup(CONTROLLER.playerName);
            hideMe();
            JoinGroup.instance.showMe();
        }
        else if(Application.isEditor)
        {
            CONTROLLER.isHost = 0;
            JoinGroup.instance.showMe();
        }
        else
        {
            showWifiConnect("Your Wi-fi is turned off. Please turn it on to start group play.");
        }
    }

    private void showWifiConnect(string str)
    {
        GameObject prefabObj = Resources.Load("Prefabs/WifiConnect") as GameObject;
        GameObject pref = Instantiate(prefabObj) as GameObject;
        pref.name = "WifiConnect";
        pref.transform.localPosition = new Vector3(0,0,0.4f);
        WifiConnect wifiData = pref.GetComponent("WifiConnect") as	WifiConnect;
        wifiData.DisplayError(str,"createorjoingroup");
		
    }

    public void showMe()
    {
        CONTROLLER.CurrentPage = "createorjoingroup";
        gameObject.transform.localPosition = new Vector3(CONTROLLER.SHOWPOS.x,CONTROLLER.SHOWPOS.y,-0.04f);
        Vector2 ScrnRes = new Vector2(Screen.width, Screen.height);       
        Vector3 worldPos = new Vector3(0,0,0);    
        worldPos = renderCamera.ScreenToWorldPoint(new Vector3(ScrnRes.x, ScrnRes.y, -0.02f));
        // Buttons[2], the back button, goes 140 units right and 60 up from the screen's
        // bottom-left corner in world space.
        Buttons[2].transform.position = new Vector3(-worldPos.x+140,-worldPos.y+60,Buttons[2].transform.position.z);
    }

    public void hideMe()
    {
        gameObject.transform.localPosition = CONTROLLER.HIDEPOS;

    }

}
