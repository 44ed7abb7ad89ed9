/*
 * A singleton that initialises the Android Facebook plugin in Awake and survives scene loads.
 * login requests the user name through FacebookUI and then shows the Facebook login screen.
 */
using UnityEngine;

public class FacebookIntegrator : MonoBehaviour {
	
	public static FacebookIntegrator instance;
	
	string facebookStr;
    int AchivedID;
	
	protected void Awake()
    {
        instance = this;
        DontDestroyOnLoad(gameObject);
      
        FacebookAndroid.init(true);
	}
    
	
	
	public void AutomatedLogin()
	{
	}
	
	
	/// <summary>
	/// Logins the clicked.
	/// </summary>
	public void login()
	{
		// The user-name request is issued before ShowFBLogin.
		SuccessfulLogin();

        FacebookUI.ShowFBLogin();
	}
	
	/// <summary>
	/// Sucessful login.
	/// </summary>
	public void SuccessfulLogin()
	{
		GetUserName();
	}
	
	public void GetUserName()
	{
		FacebookUI.GetUserName();
	}

}
