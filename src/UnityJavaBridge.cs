/*
 * Wraps static calls into one Java class through a single AndroidJavaClass handle. Each method
 * forwards its own name and arguments unchanged, and the two that return a value read it through
 * CallStatic<T>. Nothing here waits for a reply.
 */
using UnityEngine;

/// <summary>
/// Calls into the phone's native layer, which runs the Wi-Fi, the group channel and the roster.
/// Its replies come back as messages to the JavaUnityConnector object.
/// </summary>
public class UnityJavaBridge
{
	/// <summary>
	/// Created once with the type's static fields, so every wrapper shares this handle. The class
	/// name has to match the Java side for calls to reach it.
	/// </summary>
	static AndroidJavaClass bridge = new AndroidJavaClass("com.game.bridge.UnityJavaBridge");
	
	public static void initJavaConnection() { bridge.CallStatic("initJavaConnection"); }
	
	public static void setMyVersion(float version) { bridge.CallStatic("setMyVersion", version); }
	
	/// <summary>
	/// Nothing is cached here, so each call asks the Java side again.
	/// </summary>
	public static bool checkForWifiConnection() { return bridge.CallStatic<bool>("checkForWifiConnection"); }
	
	public static string getWifiSubnetTypeName() { return bridge.CallStatic<string>("getWifiSubnetTypeName"); }
	
	public static void showWiFiSettings() { bridge.CallStatic("showWiFiSettings"); }
	
	public static void showTheToast(string str) { bridge.CallStatic("showTheToast", str); }
	
	public static void showLoading(string str) { bridge.CallStatic("showLoading", str); }
	
	public static void hideLoading() { bridge.CallStatic("hideLoading"); }
	
	public static void sendUNameForJoinGroup(string userName) { bridge.CallStatic("sendUNameForJoinGroup", userName); }
	
	public static void sendGroupID(int groupId) { bridge.CallStatic("sendGroupID", groupId); }
	
	/// <summary>
	/// QuitConfirm calls this in group mode before loading MainMenu.
	/// </summary>
	public static void disconnectChannel() { bridge.CallStatic("disconnectChannel"); }
	
	public static void startGame() { bridge.CallStatic("startGame"); }
	
	/// <summary>
	/// This and the other string-taking calls below pass their text as given. Nothing here builds
	/// or checks its format, so callers must match what the Java side parses.
	/// </summary>
	public static void setTheUserNameAndGroupName(string str) { bridge.CallStatic("setTheUserNameAndGroupName", str); }
	
	public static void setTheLocation(int location) { bridge.CallStatic("setTheLocation", location); }
	
	public static void setTheBunny(int bunny) { bridge.CallStatic("setTheBunny", bunny); }
	
	public static void setTheBunnyAnimation(string str) { bridge.CallStatic("setTheBunnyAnimation", str); }
	
	public static void setMyWordSpeedAndDelayVariableForOthers(string str) { bridge.CallStatic("setMyWordSpeedAndDelayVariableForOthers", str); }
	
	public static void setMyFinalXPos(string str) { bridge.CallStatic("setMyFinalXPos", str); }
}
