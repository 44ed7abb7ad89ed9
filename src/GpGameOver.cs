using UnityEngine;

/// <summary>
/// Group play results page: the finishers in the order the native layer sends them.
/// </summary>
public class GpGameOver : MonoBehaviour {

	public static GpGameOver instance;
	
	public SpriteText[] finalistText;
	
	void Awake () {
		instance = this;
		gameObject.transform.localPosition = CONTROLLER.HIDEPOS;
	}
	
	/// <summary>
	/// str is comma separated, first finisher first.
	/// </summary>
	public void displayTheFinalists (string str) {
		string[] names = str.Split(',');
		for(int i = 0; i < finalistText.Length; i++)
		{
			finalistText[i].Text = i < names.Length ? (i + 1) + ". " + names[i] : string.Empty;
		}
	}
	
	public void showMe () {
		CONTROLLER.CurrentPage = "resultpage";
		gameObject.transform.localPosition = new Vector3(CONTROLLER.SHOWPOS.x, CONTROLLER.SHOWPOS.y, -0.02f);
	}
}
