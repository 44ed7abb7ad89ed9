/*
 * Shows placeholder labels over the sign-in and sign-up text fields. Each field's focus handler
 * blanks its paired SpriteText, and each commit handler puts the label text back only when the
 * field was left empty. Start wires every handler once, so all twelve public references must be
 * assigned in the inspector before the component starts. Fields are paired with labels only
 * through the handlers, not by array or name, so adding a field means writing both a focus and a
 * commit handler and registering them in AddEventListener.
 */
using UnityEngine;

public class ChallengeTextFocus : MonoBehaviour {
	public UITextField _signInEmail;
	public UITextField _signInPW;
	public UITextField _signUpEmail;
	public UITextField _signUpUserName;
	public UITextField _signUpPW;
	public UITextField _signUpConfirmPW;
	
	public SpriteText _signInPWText;
	public SpriteText _signUpPWText;
	public SpriteText _signUpCPWText;
    public SpriteText _signInEmailText;
    public SpriteText _signUpEmailText;
    public SpriteText _signUpUserNameText;
    
	// Use this for initialization
	void Start () {
		AddEventListener();
	}
	
	/// <summary>
	/// All six fields get a commit delegate that restores the label and a focus delegate that
	/// clears it, and this is the only place they are registered.
	/// </summary>
	private void AddEventListener()
	{
        _signInEmail.SetCommitDelegate(LostSignInEmail);
        _signInPW.SetCommitDelegate(LostSignInPW);

        _signUpEmail.SetCommitDelegate(LostSignUpEmail);
        _signUpUserName.SetCommitDelegate(LostSignUpUserName);
        _signUpPW.SetCommitDelegate(LostSignUpPW);
        _signUpConfirmPW.SetCommitDelegate(LostSignUpConfirmPW);
        
        _signInPW.SetFocusDelegate(OnFocusSignInPW);
        _signUpPW.SetFocusDelegate(OnFocusSignUpPW);
        _signUpConfirmPW.SetFocusDelegate(OnFocusSignUpCPW);
        
        _signUpEmail.SetFocusDelegate(OnFocusSignUpEmail);
        _signUpUserName.SetFocusDelegate(OnFocusSignUpUserName);

        _signInEmail.SetFocusDelegate(OnFocusSignInEmail);
	
	}
    
    void LostSignInEmail(IKeyFocusable field)
    {        
        // The check compares against string.Empty, so a field holding only spaces keeps its label
        // hidden.
        if(_signInEmail.Text == string.Empty)
        {
            _signInEmailText.Text = "Email ID";
        }
    }

    void LostSignUpEmail(IKeyFocusable field)
    {        
        if(_signUpEmail.Text == string.Empty)
        {
            _signUpEmailText.Text = "Email ID";
        }
    }

    void LostSignUpUserName(IKeyFocusable field)
    {        
        if(_signUpUserName.Text == string.Empty)
        {
            _signUpUserNameText.Text = "Username";
        }
    }

    void LostSignInPW(IKeyFocusable field)
    {       
        if(_signInPW.Text == string.Empty)
        {
            _signInPWText.Text = "Password";
        }
    }

    void LostSignUpPW(IKeyFocusable field)
    {
        if(_signUpPW.Text == string.Empty)
        {
            _signUpPWText.Text = "Password";
        }
    }
    
    void LostSignUpConfirmPW(IKeyFocusable field)
    {
        if(_signUpConfirmPW.Text == string.Empty)
        {
            _signUpCPWText.Text = "Retype Password";
        }
    }

    /// <summary>
    /// Focus handlers clear the label whether or not the field already holds text.
    /// </summary>
    void OnFocusSignUpPW(UITextField field)
    {
        _signUpPWText.Text = string.Empty;
    }
    
    void OnFocusSignUpCPW(UITextField field)
    {
        _signUpCPWText.Text = string.Empty;
    }
	
	void OnFocusSignInPW(UITextField field)
	{
	    _signInPWText.Text = string.Empty;	
	}

    void OnFocusSignInEmail(UITextField field)
    {
        _signInEmailText.Text = string.Empty;	
    }

    void OnFocusSignUpEmail(UITextField field)
    {
        _signUpEmailText.Text = string.Empty;	
    }

    void OnFocusSignUpUserName(UITextField field)
    {
        _signUpUserNameText.Text = string.Empty;	
    }
}
