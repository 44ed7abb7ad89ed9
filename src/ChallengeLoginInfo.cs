/// <summary>
/// The challenge player's details, kept by ChallengeLogin.SetUserDataVals.
/// </summary>
public class ChallengeLoginInfo
{
	public string email = string.Empty;
	public string userName = string.Empty;
	public string uid = string.Empty;
	public bool isLoggedIn = false;
}
