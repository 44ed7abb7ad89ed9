/*
 * Holds the game's shared state as static fields that pages and scenes read and write. These cover
 * the positions pages move between, store and ad settings, challenge login data, race settings and
 * scores. One helper scales a panel to the screen.
 */
using UnityEngine;

/// <summary>
/// Static game state shared by every page and scene.
/// </summary>
public class CONTROLLER
{
	public static string CurrentPage = string.Empty;
	/// <summary>
	/// Pages hide by moving to this far-off spot instead of being deactivated. SHOWPOS, or SHOWPOS
	/// with a small z, brings them back into view.
	/// </summary>
	public static Vector3 HIDEPOS = new Vector3(5000, 5000, 0);
	public static Vector3 SHOWPOS = new Vector3(0, 0, 0);
	
	// "googleplay", "samsung" or "kindle"; storeName is what the challenge server is sent.
	public static string STORE = "googleplay";
	public static string storeName = "googleplay";
	public static string TargetPlatform = "android";
	public static string adType = string.Empty;
	public static bool isFreeVersion = true;
	public static bool receivedAdEvent = false;
	public static bool CanShowAd = true;
	public static int AdHeight = 0;
	
	// A setting: the address of the challenge server.
	public static string PHPChallengeURL = "http://localhost/challenge.php";
	/// <summary>
	/// One shared instance. ChallengeLogin.SetUserDataVals fills it and LoggedInSuccessfully sets
	/// isLoggedIn.
	/// </summary>
	public static ChallengeLoginInfo ChallengeLoginData = new ChallengeLoginInfo();
	public static string ChallengeMyUid = string.Empty;
	
	// 0 solo, 1 group.
	public static int gameMode = 0;
	public static int isTimedMode = 0;
	public static int timeValue = 0;
	public static int[] timedValue = new int[3];
	public static int difficultyLevel = 0;
	public static int isBgmOn = 1;
	public static int isHost = 0;
	public static int myBunny = 0;
	public static int locationChosen = 0;
	public static string[] locationArray = new string[]{"White Forest", "Outback", "Greenwood"};
	public static string[] bunnyNames = new string[]{"Bunny 1", "Bunny 2", "Bunny 3", "Bunny 4", "Bunny 5", "Bunny 6", "Bunny 7", "Bunny 8", "Bunny 9", "Bunny 10"};
	public static int totalBunnyCount = 10;
	public static int totalBunnyInRace = 6;
	
	public static string playerName = string.Empty;
	public static string groupName = string.Empty;
	public static string wiFiSubNetName = string.Empty;
	public static int myGroupPlayIndex = 0;
	public static int myScore = 0;
	/// <summary>
	/// Static fields initialise in order, and totalBunnyCount comes first, so this array has 10
	/// entries. Changing totalBunnyCount later does not resize it.
	/// </summary>
	public static int[] opponentScore = new int[totalBunnyCount];
	
	public static bool isGameOver = false;
	public static bool introIsNotRunning = false;
	public static bool isPausedInCountDown = false;
	public static bool canBunnyMove = false;
	public static bool calculateElapsedTimeFromOthers = false;
	
	/// <summary>
	/// "scaleToFill" stretches a panel made referenceSize square to the whole screen.
	/// </summary>
	public static void ResizeToScreen(Component control, float referenceSize, string mode)
	{
		// Any other mode leaves the scale unchanged. For example, on a 1280 by 720 screen with
		// referenceSize 640, the scale becomes 2 by 1.125, since the int width is divided by a
		// float.
		if(mode == "scaleToFill")
		{
			control.transform.localScale = new Vector3(Screen.width / referenceSize, Screen.height / referenceSize, 1);
		}
	}
}
