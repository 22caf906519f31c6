/*
 * Runs a two-step password reset screen on top of an OnlineHighScore component. RemindPassword
 * shows the login and mail fields. SentMail checks that both are filled, calls send_mail, and
 * shows the secret key and new password fields. ChangePassword checks those fields and calls
 * change_password with the login from the first step. Update polls the component every frame,
 * hides both panels once it reports the password changed, and copies any non-empty error text into
 * Error_Text.
 */
using UnityEngine;
using UnityEngine.UI;

public class System_RemindPassword : MonoBehaviour
{

    /// <summary>
    /// Fetched in Start with GetComponent from this same GameObject.
    /// </summary>
    private OnlineHighScore System;
    public Text Error_Text;
    public Text Header1_Text;
    public Text Header2_Text;
    public Text Info_Text;

    public InputField Login_InputField;
    public InputField Mail_InputField;
    public InputField SecretKey_InputField;
    public InputField NewPassword_InputField;
    public InputField ReNewPassword_InputField;

    public Button SentMail_Button;
    public Button UpdatePassword_Button;

	// Use this for initialization
	void Start ()
    {
        Error_Text.text = string.Empty;
        System = GetComponent<OnlineHighScore>();

        // Both panels start hidden. Only RemindPassword shows the first one, and only a SentMail
        // call that passes its check shows the second.
        Header1_Text.enabled = false;
        Login_InputField.gameObject.SetActive(false);
        Mail_InputField.gameObject.SetActive(false);
        SentMail_Button.gameObject.SetActive(false);

        Info_Text.enabled = false;
        Header2_Text.enabled = false;
        SecretKey_InputField.gameObject.SetActive(false);
        NewPassword_InputField.gameObject.SetActive(false);
        ReNewPassword_InputField.gameObject.SetActive(false);
        UpdatePassword_Button.gameObject.SetActive(false);
    }
	

    	// Update is called once per frame
	void Update ()
    {
        // This runs every frame, so the panels stay hidden for as long as wasPasswordChanged keeps
        // returning true, even if RemindPassword shows them again.
        if(System.wasPasswordChanged())
        {
            Header1_Text.enabled = false;
            Login_InputField.gameObject.SetActive(false);
            Mail_InputField.gameObject.SetActive(false);
            SentMail_Button.gameObject.SetActive(false);

            Info_Text.enabled = false;
            Header2_Text.enabled = false;
            SecretKey_InputField.gameObject.SetActive(false);
            NewPassword_InputField.gameObject.SetActive(false);
            ReNewPassword_InputField.gameObject.SetActive(false);
            UpdatePassword_Button.gameObject.SetActive(false);

        }

        // A null or empty error leaves the old message in place, so messages set here by SentMail
        // or ChangePassword stay on screen until the component reports a new error.
        if(System.GetErrors() != null && System.GetErrors() != string.Empty)
        {
            Error_Text.text = System.GetErrors();
        }
	}

    public void RemindPassword()
    {
        Header1_Text.enabled = true;
        Login_InputField.gameObject.SetActive(true);
        Mail_InputField.gameObject.SetActive(true);
        SentMail_Button.gameObject.SetActive(true);
    }

    public void SentMail()
    {
        // Both fields must be non-empty, and no other format is checked. For example, login "a"
        // with an empty mail stops here with the message below.
        if (Login_InputField.text != string.Empty && Mail_InputField.text != string.Empty)
        {
            Error_Text.text = string.Empty;
        }
        else
        {
            Error_Text.text = "You have type not vaild Login or Mail...";
            return;
        }
            // Reached only when both fields are filled. The second panel is shown as soon as the
            // request goes out, without waiting for a reply.
            System.send_mail(Login_InputField.text, Mail_InputField.text);

            Info_Text.enabled = true;
            Header2_Text.enabled = true;
            SecretKey_InputField.gameObject.SetActive(true);
            NewPassword_InputField.gameObject.SetActive(true);
            ReNewPassword_InputField.gameObject.SetActive(true);
            UpdatePassword_Button.gameObject.SetActive(true);
    }

    public void ChangePassword()
    {
        // An empty secret key stops the change before the passwords are compared.
        if( SecretKey_InputField.text != string.Empty)
        {
        }
        else
        {
             Error_Text.text = "You have type not vaild Secret Key...";
            return;
        }

        // For example, "abc" and "abc" pass, but "abc" and "abd" fail, and both fields are cleared
        // so the user must type them again.
        if (NewPassword_InputField.text != string.Empty && NewPassword_InputField.text == ReNewPassword_InputField.text)
        {
            
        }
        else
        {
            Error_Text.text = "Passwords must be the same...";
            NewPassword_InputField.text = string.Empty;
            ReNewPassword_InputField.text = string.Empty;
            return;
        }


        // Takes the login from the first panel's field, which stays filled and visible after
        // SentMail.
        System.change_password(Login_InputField.text, SecretKey_InputField.text, NewPassword_InputField.text);
    }
}
