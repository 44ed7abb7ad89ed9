/*
 * A popup instantiated from a prefab to show one message. DisplayError records the calling page's
 * name and the text. OK restores CONTROLLER.CurrentPage to that name and, outside group mode,
 * resumes the game in the Game scene. It then destroys the popup and unloads unused assets.
 */
using UnityEngine;

public class ErrorPopup : MonoBehaviour {
    public static ErrorPopup instance = null;

    public SpriteText MessageTxt;
    public UIButton OkButton;

    string tempCurrPage = string.Empty;

    // Use this for initialization
   protected void Awake()
    {
        instance = this;

        // CurrentPage is empty while the popup is open; hideMe restores it from tempCurrPage, so
        // without a DisplayError call it comes back empty.
        CONTROLLER.CurrentPage = string.Empty;

        gameObject.transform.localPosition = new Vector3(0f, 0f, 0.5f);
    }
	
    protected void Start()
    {
        addEventListener();
        Debug.Log("CurrentPage :: "+CONTROLLER.CurrentPage);
    }



    private void addEventListener()
    {
        OkButton.SetValueChangedDelegate(closeDisplayMsg);
    }

    public void DisplayError(string str, string pageFrom)
    {
        Debug.Log("pageFrom :: "+ pageFrom+" :: "+CONTROLLER.CurrentPage);
        tempCurrPage = pageFrom;
        MessageTxt.Text = str;
    }

    public void closeDisplayMsg(IUIObject Control)
    {
        UIButton tempSender = Control as UIButton;

        if (tempSender != null)
        {
            SoundController.instance.playButtonSnd();
            hideMe();
        }
    }

    public void hideMe()
    {
        CONTROLLER.CurrentPage = tempCurrPage;
        if (CONTROLLER.gameMode != 1)
        {
            if (Application.loadedLevelName == "Game")
            {
                Pause.instance.ResumeGameForPowerups();
            }
        }
        gameObject.transform.localPosition = CONTROLLER.HIDEPOS;

        // The popup destroys itself, so every message needs a fresh instance.
        Destroy(this.gameObject);
        Resources.UnloadUnusedAssets();
    }

}
