/*
 * Talks to the challenge server over HTTP POST for email validation, email login, email
 * registration and Facebook registration, and turns the replies into loader and error pop-ups.
 * Each coroutine posts a WWWForm with an action field to CONTROLLER.PHPChallengeURL, waits for the
 * request, then sets XMLReader.PHPChallengeHandler to this object and passes the response text to
 * an XMLReader method, or shows an error pop-up on failure. The public Response methods take
 * parsed results and close the loader, show errors or hand success to ChallengeLogin.instance.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PHPChallengeIntegrator : MonoBehaviour
{
	public static PHPChallengeIntegrator instance;
	private GameObject _popUp;
	private Vector3 _popUpPos = new Vector3(0, 0, -1);
	
	
	protected void Awake()
	{
		instance = this;
		// Each Awake replaces CONTROLLER.ChallengeLoginData with a new ChallengeLoginInfo,
		// discarding what it held.
		CONTROLLER.ChallengeLoginData = new ChallengeLoginInfo();
		_popUp = Resources.Load("Prefabs/ErrorPopUp")as GameObject;
	}
	
	
	public void OnGUI()
	{
	}
	
	
	
	#region PHP CALL
	
	/// <summary>
	/// Shows the error pop up.
	/// </summary>
	/// <param name="str">STR.</param>
	private void ShowErrorPopUp(string str)
	{
		GameObject instantiatedObject;
		instantiatedObject = Instantiate(_popUp) as GameObject;
		instantiatedObject.transform.localPosition = _popUpPos;
		// The message is written only when ErrorPopup.instance is set at this point; otherwise the
		// new pop-up keeps its prefab text. Each call adds another pop-up.
		if (ErrorPopup.instance != null)
			ErrorPopup.instance.MessageTxt.Text = str;
	}
	
	/// <summary>
	/// Shows the loader.
	/// </summary>
	/// <param name="_value">_value.</param>
	private void ShowLoader(int _value)
	{
		// Creates the loader whenever LoadPopUp.instance is null, for any _value including 10, so
		// closing with no loader open first instantiates one.
		if (LoadPopUp.instance == null)
		{
			GameObject _loadPopUp = Resources.Load("Prefabs/LoadPopUp")as GameObject;
			GameObject instantiatedObject;
			instantiatedObject = Instantiate(_loadPopUp) as GameObject;
			instantiatedObject.transform.localPosition = new Vector3(0, 0, -1);
			// Renamed because Unity gives instantiated copies a "(Clone)" suffix, and case 10
			// finds the loader by this exact name.
			instantiatedObject.name = "LoadPopUp";
		}
		
		// Values other than 0, 5 and 10 only ensure a loader exists.
		switch (_value)
		{
		case 0:
			
			if (LoadPopUp.instance != null)
				LoadPopUp.instance.SetMessage("Authenticating email with password...");
			break;
		case 5:
			if (LoadPopUp.instance != null)
				LoadPopUp.instance.SetMessage("Fetching datas");
			break;
		case 10:
			if (LoadPopUp.instance != null)
				Destroy(GameObject.Find("LoadPopUp"));
			break;
		}
		
	}   
	
	
	
	public IEnumerator ValidateEmail(string email)
	{
		WWWForm form = new WWWForm ();
		form.AddField ("action", "emailvalidate");
		form.AddField ("email", email);
		WWW download = new WWW (CONTROLLER.PHPChallengeURL, form);
		
		yield return download;
		
		// Set before parsing so XMLReader holds this object as its handler when the XML method
		// runs.
		XMLReader.PHPChallengeHandler = gameObject ;
		// In the editor any non-null error, even an empty string, counts as failure; on other
		// platforms an empty error string is treated as success.
		if(Application.isEditor) {
			if (download.error != null) {
				ShowErrorPopUp("You have lost connection to our server. Please check your internet connection.");
			}
			else {
				XMLReader.ValidateEmailXML(download.text);
			}
		}
		else {
			if (!string.IsNullOrEmpty(download.error)) {
				ShowErrorPopUp("You have lost connection to our server. Please check your internet connection.");
			}
			else {
				XMLReader.ValidateEmailXML(download.text);
			}
		}
	}
	
	
	public IEnumerator EmailLogin(string email, string password)
	{
		
		ShowLoader(0);
		yield return new WaitForSeconds(0.25f);
		// Waits for the whole validation request and its parsing to finish; the login request
		// below is then sent whatever the validation result was.
		yield return StartCoroutine(ValidateEmail(email));
		
		Debug.Log("EMAIL LOGIN");
		
		WWWForm form = new WWWForm ();
		form.AddField ("action", "emaillogin" );
		form.AddField ("email", email );
		form.AddField ("password", password );
		form.AddField ("store", CONTROLLER.storeName );
		
		WWW download = new WWW (CONTROLLER.PHPChallengeURL, form);
		
		// On success the loader stays open here; EmailLoginResponse closes it for statuses -1, 0
		// and 1.
		yield return download;
		
		XMLReader.PHPChallengeHandler = gameObject ;
		if(Application.isEditor) {
			if (download.error != null) {
				ShowLoader(10);
				ShowErrorPopUp("You have lost connection to our server. Please check your internet connection.");
			}
			else {
				XMLReader.EmailLoginXML(download.text);
			}
		}
		else {
			if (!string.IsNullOrEmpty(download.error)) {
				ShowLoader(10);
				ShowErrorPopUp("You have lost connection to our server. Please check your internet connection.");
			}
			else {
				XMLReader.EmailLoginXML(download.text);
			}
		}
	}
	
	/// <summary>
	/// Unlike EmailLogin, shows no loader, so failures only raise the error pop-up.
	/// </summary>
	public IEnumerator EmailRegister(string email, string username, string password)
	{
		WWWForm form = new WWWForm ();
		form.AddField ("action", "emailregister" );
		form.AddField ("email", email );
		form.AddField ("username", username );
		form.AddField ("password", password );
		form.AddField ("store", CONTROLLER.storeName );
		
		WWW download = new WWW (CONTROLLER.PHPChallengeURL, form);
		
		yield return download;
		
		XMLReader.PHPChallengeHandler = gameObject ;
		if(Application.isEditor) {
			if (download.error != null) {
                ShowErrorPopUp("You have lost connection to our server. Please check your internet connection.");
			}
			else {
				XMLReader.EmailRegisterXML(download.text);
			}
		}
		else {
			if (!string.IsNullOrEmpty(download.error)) {
                ShowErrorPopUp("You have lost connection to our server. Please check your internet connection.");
			}
			else {
				XMLReader.EmailRegisterXML(download.text);
			}
		}
	}
	
	public void EmailRegisterResponse(Dictionary<string, object> htable)
	{
		Debug.Log(htable["1"]);
		Debug.Log(htable["2"]);
		Debug.Log(htable["3"]);
		
		// Keys "1" and "3" are unboxed to int and "2" cast to string; a missing key throws
		// KeyNotFoundException and a value of another type throws InvalidCastException.
		if ((int)htable["3"] == -1) {
			ShowErrorPopUp("You have lost connection to our server. Please check your internet connection.");
		}
		else {
			// The uid is stored before "1" is checked, so it is kept even when "1" is 0; a "1"
			// other than 0 or 1 does nothing more.
			CONTROLLER.ChallengeMyUid = (string)htable["2"];
			if ((int)htable["1"] == 0) {
				ShowErrorPopUp("Sorry, we could not save your details on our server. Please resubmit the Sign Up.");
			}
			else if ((int)htable["1"] == 1) {
				ChallengeLogin.instance.SetUserDataVals();
				ChallengeLogin.instance.LoggedInSuccessfully();	
			}
		}
	}
	
	public void EmailValidateResponse(int status)
	{
		if (status == -1) {
			ShowLoader(10);
			ShowErrorPopUp("You have lost connection to our server. Please check your internet connection.");
		}
		else if (status == 0) {
			ShowLoader(10);
			ShowErrorPopUp("We are unable to locate your email login. Please check your email ID and password.\nIf you are a new user please sign up using your email or using Facebook.");
		}
		else {
			Debug.Log ("EMAIL VALIDATED");
		}
	}
	
	/// <summary>
	/// -1 means a connection failure and 0 a wrong email or password; both close the loader before
	/// showing the error.
	/// </summary>
	public void EmailLoginResponse(int status)
	{
		if (status == -1) {
			ShowLoader(10);
			ShowErrorPopUp("You have lost connection to our server. Please check your internet connection.");
		}
		else if (status == 0) {
			ShowLoader(10);
			ShowErrorPopUp("We are unable to locate your email login. Please check your email ID and password.\nIf you are a new user please sign up using your email or using Facebook.");
		}
		else if (status == 1) {
			Debug.Log ("EMAIL AND PASSWORD VALIDATED");
			ShowLoader(10);
			ChallengeLogin.instance.LoggedInSuccessfully();
		}
	}
	
	public IEnumerator FacebookRegister(string username, string fbuid)
	{
		// Closes the loader before posting; if none is open, ShowLoader first creates one.
		ShowLoader(10);
		WWWForm form = new WWWForm ();
		form.AddField ("action", "facebookregister" );
		form.AddField ("username", username );
		form.AddField ("fbuserid", fbuid );
		WWW download = new WWW (CONTROLLER.PHPChallengeURL, form);
		
		yield return download;
		
		// A successful reply is not passed to XMLReader; only a failed request produces a pop-up,
		// with a shorter message than the email calls.
		XMLReader.PHPChallengeHandler = gameObject ;
		if(Application.isEditor) {
			if (download.error != null) {
				ShowErrorPopUp("Please check your internet connection");
			}
		}
		else {
			if (!string.IsNullOrEmpty(download.error)) {
				ShowErrorPopUp("Please check your internet connection");
			}
		}
	}
	
	
	#endregion
	
}
