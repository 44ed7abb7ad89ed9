/*
 * Collects a group name for a hosting player. Start prefills the field from PlayerPrefs
 * "groupname", or with a prompt. Submit validates the name and, if valid, saves it to PlayerPrefs
 * and CONTROLLER.groupName, then opens character selection. Each failed check shows an ErrorPopup
 * instantiated from Resources and tagged with this page's name. Back returns to the create-or-join
 * page, and Awake caches the main camera and hides the page.
 */
using UnityEngine;

public class GetGroupName : MonoBehaviour {

    public static GetGroupName instance = null;

    public UITextField GNameInputText;
    public UIButton submitBtn;
    public UIButton backBtn;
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
        if (PlayerPrefs.HasKey("groupname"))
        {
            CONTROLLER.groupName = PlayerPrefs.GetString("groupname");
            GNameInputText.Text = CONTROLLER.groupName;
        }
        else 
        {
            // The prompt sits in the field as text. "ENTER GROUP NAME" is 16 characters, over the
            // maximum of 10, so submitting it unchanged fails validation.
            GNameInputText.Text = "ENTER GROUP NAME";
        }
       
        submitBtn.SetValueChangedDelegate(submitButtonClicked);
        backBtn.SetValueChangedDelegate(backButtonClicked);
	}
	
   
    void validateTextField()
    {
       // Length checks use the name without leading spaces, so "  ab" counts as 2 and fails the
       // three-character minimum; the saved name keeps its leading spaces.
       int max =10; 

        if (RemoveFirstSpacesinGroupname(GNameInputText.Text) == string.Empty)
        {
            ShowToast("Please enter group name.");
            return;
        }
        else if (RemoveFirstSpacesinGroupname(GNameInputText.Text).Length < 3)
        {
            ShowToast("Minimum groupname length : 3 characters.");
            return;
        }
        else if (RemoveFirstSpacesinGroupname(GNameInputText.Text).Length > max)
        {
            ShowToast("Maximum groupname length : " + max + " characters.");
            return;
        }
        else
        {
           // The name is rejected whenever RegExp.removeSpecialCharacters returns false.
           bool IsSpecialChar = RegExp.removeSpecialCharacters(GNameInputText.Text);
           if(!IsSpecialChar)
           {
             ShowToast("Speicial characters are not allowed.");
             return;
           }    
           else
           {
             PlayerPrefs.SetString("groupname",GNameInputText.Text);
             CONTROLLER.groupName = GNameInputText.Text;
             hideMe();
             CharacterSelection.instance.showMe();
           }     
        }
    }

    string RemoveFirstSpacesinGroupname(string str)
    {
        // Spaces are removed one at a time from the front. The length check after each removal
        // stops the loop on an all-space string, which returns empty. Trailing spaces are kept.
        if (str.Length > 0)
        {
            while (str[0].ToString() == " ")
            {
                str = str.Substring(1, str.Length - 1);
                if (str.Length <= 0)
                {
                    break;
                }
            }
        }
        return str;
    }
	
	void submitButtonClicked(IUIObject Control)
    {
        UIButton tempSender = Control as UIButton;

        if (tempSender != null)
        {
            SoundController.instance.playButtonSnd();
            validateTextField();
        }
    }
	
	void backButtonClicked(IUIObject Control)
    {
        UIButton tempSender = Control as UIButton;

        if (tempSender != null)
        {
            SoundController.instance.playButtonSnd();
            hideMe();
            CreateOrJoinGroup.instance.showMe();
        }
    }

    void ShowToast(string str)
    {
        GameObject prefabObj = Resources.Load("Prefabs/ErrorPopup") as GameObject;
        GameObject pref = Instantiate(prefabObj) as GameObject;
        pref.name = "ErrorPopup";
        pref.transform.localPosition = new Vector3(0,0,0.4f);
        ErrorPopup toastData = pref.GetComponent("ErrorPopup") as	ErrorPopup;
        toastData.DisplayError(str,"inputgroupnamepage");
    }

    public void showMe()
    {
        CONTROLLER.CurrentPage = "inputgroupnamepage";
        gameObject.transform.localPosition = new Vector3(CONTROLLER.SHOWPOS.x,CONTROLLER.SHOWPOS.y,-0.02f);
        Vector2 ScrnRes = new Vector2(Screen.width, Screen.height);       
        Vector3 worldPos = new Vector3(0,0,0);    
        worldPos = renderCamera.ScreenToWorldPoint(new Vector3(ScrnRes.x, ScrnRes.y, -0.02f));
        // The back button goes 140 units right and 60 up from the screen's bottom-left corner in
        // world space.
        backBtn .transform.position = new Vector3(-worldPos.x+140,-worldPos.y+60,backBtn.transform.position.z);
     
    }
    

    public void hideMe()
    {
        gameObject.transform.localPosition = CONTROLLER.HIDEPOS;
    }
}
