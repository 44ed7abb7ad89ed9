/*
 * Holds a static instance and, at Start, scales the fade panel to fill the screen against a
 * 768-unit reference.
 */
using UnityEngine;

public class GameBg : MonoBehaviour {
    public static GameBg instance;
    public UIStateToggleBtn fadePanel;
	// Use this for initialization
	void Awake () 
    {
        instance = this;
	}

    void Start()
    {
        CONTROLLER.ResizeToScreen(fadePanel,768f,"scaleToFill");
    }
	
}
