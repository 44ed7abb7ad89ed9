/// <summary>
/// Facebook sign-in through the plug-in.
/// </summary>
public class FacebookUI
{
	/// <summary>
	/// Opens the Facebook login unless a user is already signed in.
	/// </summary>
	public static void ShowFBLogin()
	{
		if(!FacebookAndroid.isSessionValid()) { FacebookAndroid.login(); }
	}
	
	/// <summary>
	/// Registers the signed-in user's name and id on the challenge server.
	/// </summary>
	public static void GetUserName()
	{
		if(FacebookAndroid.isSessionValid())
		{
			PHPChallengeIntegrator.instance.StartCoroutine(PHPChallengeIntegrator.instance.FacebookRegister(FacebookAndroid.userName, FacebookAndroid.userId));
		}
	}
}
