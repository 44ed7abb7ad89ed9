/*
 * Runs the challenge sign-in page. Its buttons pass the typed field text to PHPChallengeIntegrator
 * coroutines for email login or registration, call FacebookIntegrator for Facebook login, or go
 * back to the main menu. SetUserDataVals copies the sign-up fields and CONTROLLER.ChallengeMyUid
 * into CONTROLLER.ChallengeLoginData. LoggedInSuccessfully marks the player logged in and returns
 * to the menu.
 */
using UnityEngine;

/// <summary>
/// Challenge sign-in and sign-up page. Its fields are the ones ChallengeTextFocus watches.
/// </summary>
public class ChallengeLogin : MonoBehaviour {

	public static ChallengeLogin instance;
	
	public ChallengeTextFocus fields;
	
	public UIButton signInBtn;
	public UIButton signUpBtn;
	public UIButton facebookBtn;
	public UIButton backBtn;
	
	protected void Awake(){
		instance = this;
		// Hiding in Awake keeps the page off screen from its first frame until ShowMenu is called.
		HideMenu();
	}
	
	protected void Start (){
		signInBtn.SetValueChangedDelegate(signInClicked);
		signUpBtn.SetValueChangedDelegate(signUpClicked);
		facebookBtn.SetValueChangedDelegate(facebookClicked);
		backBtn.SetValueChangedDelegate(backClicked);
	}
	
	void signInClicked (IUIObject Control)
	{
		SoundController.instance.playButtonSnd();
		// The text is read at tap time and passed as arguments, so later edits to the fields do
		// not change a request already started.
		PHPChallengeIntegrator.instance.StartCoroutine(PHPChallengeIntegrator.instance.EmailLogin(fields._signInEmail.Text, fields._signInPW.Text));
	}
	
	void signUpClicked (IUIObject Control)
	{
		SoundController.instance.playButtonSnd();
		PHPChallengeIntegrator.instance.StartCoroutine(PHPChallengeIntegrator.instance.EmailRegister(fields._signUpEmail.Text, fields._signUpUserName.Text, fields._signUpPW.Text));
	}
	
	void facebookClicked (IUIObject Control)
	{
		SoundController.instance.playButtonSnd();
		FacebookIntegrator.instance.login();
	}
	
	void backClicked (IUIObject Control)
	{
		SoundController.instance.playButtonSnd();
		HideMenu();
		MainMenu.instance.showMenu();
	}
	
	/// <summary>
	/// Keeps the signed-up player's email, user name and the user id that the server gave.
	/// </summary>
	public void SetUserDataVals () {
		CONTROLLER.ChallengeLoginData.email = fields._signUpEmail.Text;
		CONTROLLER.ChallengeLoginData.userName = fields._signUpUserName.Text;
		// This copies whatever ChallengeMyUid holds at the moment of the call, so the id must be
		// stored there first.
		CONTROLLER.ChallengeLoginData.uid = CONTROLLER.ChallengeMyUid;
	}
	
	public void LoggedInSuccessfully () {
		CONTROLLER.ChallengeLoginData.isLoggedIn = true;
		HideMenu();
		MainMenu.instance.showMenu();
	}
	
	public void ShowMenu () {
		CONTROLLER.CurrentPage = "challengelogin";
		// Same as SHOWPOS except for z.
		gameObject.transform.localPosition = new Vector3(CONTROLLER.SHOWPOS.x,CONTROLLER.SHOWPOS.y,-0.02f);
	}
	
	public void HideMenu () {
		gameObject.transform.localPosition = CONTROLLER.HIDEPOS;
	}
}
