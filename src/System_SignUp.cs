/*
 * Checks a registration form and hands it to the OnlineHighScore component on the same GameObject.
 * SignUp checks the name, then matching non-empty passwords, then matching non-empty mails. It
 * stops at the first failure and writes a message to Error_Text, and calls sign_up only when every
 * check passes. FixedUpdate copies the component's registration status into Registred and shows
 * any non-empty error the component reports.
 */
using UnityEngine;
using UnityEngine.UI;


[RequireComponent(typeof(OnlineHighScore))]
public class System_SignUp : MonoBehaviour
{
    private OnlineHighScore System;
    public Text Error_Text;
    public InputField Name_InputField;
    public InputField Mail_InputField;
    public InputField ReMail_InputField;
    public InputField Password_InputField;
    public InputField RePassword_InputField;
    private bool PasswordSame;
    private bool MailSame;
    public bool Registred = false;

	// Use this for initialization
	void Start () {
        Error_Text.text = string.Empty;
        MailSame = false;
        System = GetComponent<OnlineHighScore>();
        PasswordSame = false;
    }

    private void FixedUpdate()
    {
        // Polled every physics step. The flag only copies the component's answer and is never
        // reset by this class.
        Registred = System.wasRegistred();

        // Visibility follows the text from before this step's error copy, so a new server error
        // appears one step late.
        if (Error_Text.text == string.Empty)
            Error_Text.enabled = false;
        else
            Error_Text.enabled = true;

        // A null or empty error leaves the last message in place, including the checks' own
        // messages from SignUp.
        if(System.GetErrors() != null && System.GetErrors() != string.Empty)
        {
            Error_Text.text = System.GetErrors();
        }
    }

    public void SignUp()
    {
        Debug.Log("Rozpoczynam rejestracje");
        //Sprawdzanie czy wpisano nazwe uzytkownika
        if (Name_InputField.text != string.Empty && Name_InputField.text != null)
        {
        }
        else
        {
            Error_Text.text = "Please type your UserName/Login";
            return;
        }
        Debug.Log("Username is good");
        //Sprawdzanie czy wpisano takie same hasla
        if (Password_InputField.text == RePassword_InputField.text && Password_InputField.text != string.Empty)
        {
            PasswordSame = true;
        }
        else
        {
            Error_Text.text = "Passwords are not the same. Retype";
            Password_InputField.text = string.Empty;
            RePassword_InputField.text = string.Empty;
            return;
        }
        Debug.Log("Passwords are the same");
        //Sprawdzanie czy wpisano taki sam mail
        if (Mail_InputField.text == ReMail_InputField.text && Mail_InputField.text != string.Empty)
        {
            MailSame = true;
        }
        else
        {
            Error_Text.text = "Mails are not the same. Retype";
            Mail_InputField.text = string.Empty;
            ReMail_InputField.text = string.Empty;
            return;
        }
        Debug.Log("Mails are the same");
        //Wysłanie danych do Logowania
        System.sign_up(Name_InputField.text, Password_InputField.text, Mail_InputField.text);
        Debug.Log("Sign Up");
    }
}
