/*
 * Shows a toggle-button state as a pop-up: the object springs up to full scale, waits briefly,
 * shrinks back and destroys itself, with each step chained through iTween completion callbacks.
 */
using UnityEngine;
using System.Collections;

public class Anim : MonoBehaviour {

	public UIStateToggleBtn toggleBtn;
	public static Anim instance;

	// Use this for initialization
	void Awake(){
		instance = this;
		toggleBtn.controlIsEnabled = false;
	}

	public void SetAndStartAnimationState(string state){
		toggleBtn.SetToggleState(state);
		StartAnimation();
	}

	void StartAnimation(){
		Hashtable ht = new Hashtable();
		ht.Add("scale",Vector3.one);
		ht.Add("time",0.5f);
		ht.Add("easetype","spring");
		ht.Add("oncomplete","EndAnimation");
		ht.Add("oncompletetarget",gameObject);
		iTween.ScaleTo(gameObject,ht);
	}

	/// <summary>
	/// Shrinks to 0.01 in x and y rather than zero, after a 0.25 s pause; iTween calls
	/// DestroyGameObject by name, so renaming it breaks the chain.
	/// </summary>
	void EndAnimation(){
		Hashtable ht = new Hashtable();
		ht.Add("scale",new Vector3(0.01f,0.01f,1.0f));
		ht.Add("delay",0.25f);
		ht.Add("time",0.5f);
		ht.Add("easetype","spring");
		ht.Add("oncomplete","DestroyGameObject");
		ht.Add("oncompletetarget",gameObject);
		iTween.ScaleTo(gameObject,ht);
	}

	public void DestroyGameObject(){
		Destroy(gameObject);
	}
}
