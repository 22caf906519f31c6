using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
//System.Text.RegularExpressions is used for splitting the data we receive from the website.
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Each request posts an "action" field and its arguments to one URL from a coroutine. Results come
/// back only through bool flags that callers poll, and error keeps the last server reply text.
/// </summary>
public class OnlineHighScore : MonoBehaviour
{
	public string error;
	//The following bools are actually code to determain what to do inside of our script
	public bool scoresend;		//This is true when an online highscore is displayed on our desired object
	public bool isloggedin;		//This is true after we loged in.
	public bool Registred;		//This is true after we have registred a user
	public bool mailsent;		//This is true after the password mail has been sent.
	public bool passwordchanged;//This is true after the password has been changed
	public bool variblechanged; //This is true after a varible on the SQL database has been changed.
	public bool scoresubmited;  //This is true after the score has been submited.
	public bool varibleset;
	public Text[] Highscore_T;

	private string dashboard_url = "http://dashboard.example/dashboard/project-starship/";
	public bool wasgot = false;
	private float gotvarible;
	public bool variblesubmit;

	void Start ()
	{	
		//At the Start of the game we need to set the bools to false
		wasgot = false;
		scoresubmited = false;
		mailsent = false;
		isloggedin = false;
		variblechanged = false;
		varibleset = false;
		passwordchanged = false;
		variblesubmit = false;
		scoresend = false;
		Registred = false;
		if (Highscore_T != null) {
			for (int i = 0; i < Highscore_T.Length; i++) {
				//Then we make sure the independent text label is not empty.
				Highscore_T [i].text = "---";
			}
		}
	}

	#region SCORE CONNECTION

	//This function Submit the score, with this function we can send the players score to the database.
	public void submit_score(string _name, float _score)
	{
		// The flag is cleared before starting, so a later poll reflects this request and not an
		// earlier success.
		scoresubmited = false;
		//First the game submits the score to the database.
		StartCoroutine (submitscore (_name, _score));
	}

	IEnumerator submitscore(string _name, float _score)
	{
		// Invariant culture keeps a dot as the decimal separator on every device locale. For
		// example, 12.5 is sent as "12.5", never "12,5".
		string _scoretext = _score.ToString(CultureInfo.InvariantCulture);
		//This creates a form ready to be sent to the database in the form of PHP.
		WWWForm form = new WWWForm();
		form.AddField("action", "submit_score");
		form.AddField("name", _name);
		form.AddField("score", _scoretext);

		//This script submits the form to the website where the PHP script will add/change the database.
		WWW submit = new WWW(dashboard_url, form);
		//And we wait here until the PHP script has send back a replay.
		yield return submit;
		//Then if no errors are detected we will create a line in the console.
		if (!string.IsNullOrEmpty (submit.error)) {
			Debug.Log ("Submit Error: " + submit.error);
		} else {
			//If a succesfull message was received form database than we switch the bool scoresubmited to true, so that following scripts can check if the function ended.
			if (submit.text == "Succesfull changed score." || submit.text == "Operation not needed.") {
				scoresubmited = true;
			}
			Debug.Log(submit.text);
		}
	}

	//Following function simply checks wether the score has been submited yet.
	public bool wasScoreSubmited()
	{
        
		return scoresubmited;
	}

	#endregion

	#region VARIBLE CONNECTION
	public void submit_varible(string _name, float _amount, string _varible)
	{
		// This is cleared for the same reason as scoresubmited in submit_score.
		variblesubmit = false;
		StartCoroutine (submitvarible (_name, _amount, _varible));
	}
    
	IEnumerator submitvarible(string _name, float _amount, string _varible)
	{
		string _varibletext = _amount.ToString(CultureInfo.InvariantCulture);
		WWWForm form = new WWWForm();
		form.AddField("action", "submit_varible_higher");
		form.AddField("name", _name);
		form.AddField("amount", _varibletext);
		form.AddField("varible", _varible);

		WWW submit = new WWW(dashboard_url, form);
		yield return submit;
		if (!string.IsNullOrEmpty (submit.error)) {
			Debug.Log ("Submit Error: " + submit.error);
		} else {
			if (submit.text == "Succesfull changed score." || submit.text == "Operation not needed.") {
				variblesubmit = true;
			}
			Debug.Log(submit.text);
		}
	}

	public bool was_variblesubmit()
	{
		return variblesubmit;
	}

	#endregion

	#region HIGHSCORE DISPLAY
	//This will download the highscore
	public void show_highscore()
	{
		StartCoroutine(showhighscore());
	}
    
	IEnumerator showhighscore()
	{
		//This will download the top score from the database.
		WWWForm form = new WWWForm();
		form.AddField("action", "get_score");

		WWW download = new WWW(dashboard_url, form);
		//Wait till download is finished
		yield return download;
		// On a network error, the labels and scoresend keep their previous values.
		if (!string.IsNullOrEmpty (download.error)) {
			Debug.Log ("Submit Error: " + download.error);
			yield break;
		}

		//First we split the data up in the website into different lines we can use.
		string[] received_data = Regex.Split (download.text, "</next>");
		Debug.Log ("<b>Pomyslnie wyswietlono baze</b>");
		//Then we turn the data we received into one name option and one score option per label
		for(int i = 0; i < received_data.Length; i++)
		{
			// Filling stops at the first label without a full pair or when the labels run out.
			// Remaining labels keep their old text.
			if (i < Highscore_T.Length && i * 2 + 1 < received_data.Length) {
				Highscore_T [i].text = received_data [i * 2] + ": " + received_data [i * 2 + 1];
			} else {
				break;
			}
		}

		//Then we tell that the highscore has been displayed.
		scoresend = true;
	}
	#endregion
    
	#region GET VARIBLE
	public void get_varible(string _name, string _varible)
	{
		// This is cleared so wasVaribleGot only turns true for this request.
		wasgot = false;
		StartCoroutine (getvarible (_name, _varible));
	}
    
	IEnumerator getvarible(string _name, string _varible)
	{
		//This will download the varible from the database.
		WWWForm form = new WWWForm();
		form.AddField("action", "get_varible");
		form.AddField("name", _name);
		form.AddField("varible", _varible);
        
		WWW download = new WWW(dashboard_url, form);
		//Wait till download is finished
		yield return download;
		if (!string.IsNullOrEmpty (download.error)) {
			Debug.Log ("Submit Error: " + download.error);
			yield break;
		}
        
		//First we split the data up in the website into different lines we can use.
		string[] received_data = Regex.Split (download.text, "</next>");
		//Now we check we receives an correct varible
		if (float.TryParse (received_data [0], NumberStyles.Float, CultureInfo.InvariantCulture, out gotvarible) && gotvarible >= 0) {
            
			Debug.Log ("<b>Varible: " + _varible + " Download Complete</b>");
			wasgot = true;
		} else {
			Debug.Log ("<b>Varible: " + _varible + " Download ERROR</b>");
		}
	}

	//function to check if the varible was sucesfully received

	public bool wasVaribleGot()
	{
		return wasgot;
	}

	//this function will just pass the actual got varible to any external system
	public float gotVarible() 
	{
		return gotvarible;
	}

	#endregion

	#region LOGIN
	//Login function which connects to the SQL data
	public void log_in(string _login, string _password)
	{
		StartCoroutine(login(_login, _password));
	}
	IEnumerator login(string _login, string _password)
	{
		WWWForm form = new WWWForm();
		//Post Variables
		form.AddField("action", "login_user");
		form.AddField("name", _login);
		form.AddField("password", _password);
		//This script submits the form to the website where the PHP script will add/change the database.
		WWW submit = new WWW(dashboard_url, form);
		//And we wait here until the PHP script has send back a replay.
		yield return submit;
		//Then if no errors are detected we will create a line in the console.
		if (!string.IsNullOrEmpty (submit.error)) {
			Debug.Log ("Submit Error: " + submit.error);
		} else {
			//If the returnec message was logged in we tell the program that we are logged int.
			if (submit.text == "Logged in.") {
				// Nothing in this class sets isloggedin back to false after Start.
				isloggedin = true;
			}
			//Than we return the login-text or error.
			Debug.Log(submit.text);
			// error holds the server text on success as well as failure. Network errors do not
			// update it.
			error = submit.text;
		}
	}
	//Function to check if someon hasloged in.
	public bool islogged()
	{
		if (isloggedin) {
			return true;
		}
		return false;
	}
	#endregion

	#region SIGN_UP
	public void sign_up(string _login, string _password, string _mail)
	{
		StartCoroutine(signup(_login, _password, _mail));
	}
	IEnumerator signup(string _login, string _password, string _mail)
	{
		WWWForm form = new WWWForm();
		//Pot Variables
		form.AddField("action", "create_user");
		form.AddField("name", _login);
		form.AddField("password", _password);
		form.AddField("mail", _mail);
		WWW submit = new WWW(dashboard_url, form);
		yield return submit;
		if (!string.IsNullOrEmpty(submit.error)) {
			Debug.Log ("Submit Error: " + submit.error);
		} else {
			if (submit.text == "User added succesfull!") {
				// Registred, like mailsent and passwordchanged, is only cleared in Start.
				Registred = true;
			}
			Debug.Log(submit.text);
			error = submit.text;
		}
	}
	//Function that will tell if the player was sucesfully registred
	public bool wasRegistred()
	{
		return Registred;
	}
	#endregion

	#region SEND MAIL
	//This functions send a recover password mail to the users E-mail.
	public void send_mail(string _login, string _mail)
	{
		StartCoroutine(sendmail(_login, _mail));
	}
	IEnumerator sendmail(string _login, string _mail)
	{
		WWWForm form = new WWWForm();
		form.AddField("action", "recover_sendmail");
		form.AddField("name", _login);
		form.AddField("mail", _mail);
		WWW submit = new WWW(dashboard_url, form);
		yield return submit;
		if(!string.IsNullOrEmpty(submit.error)) {
			Debug.Log ("Submit Error: " + submit.error);
		}else {
			if (submit.text == "Mail sent!") {
				mailsent = true;
			}
			Debug.Log(submit.text);
			error = submit.text;
		}
	}
	//This function checks if the password has been changed successfully
	public bool wasPasswordChanged()
	{
		return passwordchanged;
	}
	//This function changes the password so it can be rejoined with new password
	public void change_password(string _name, string _key, string _newpassword)
	{
		StartCoroutine(changepassword(_name, _key, _newpassword));
	}
	IEnumerator changepassword(string _name, string _key, string _newpassword)
	{
		WWWForm form = new WWWForm();
		//Post Variables
		form.AddField("action", "recover_changepassword");
		form.AddField("name", _name);
		// This sends the recovery key under the field name "recover_password".
		form.AddField("recover_password", _key);
		form.AddField("newpassword", _newpassword);
		WWW submit = new WWW(dashboard_url, form);
		yield return submit;
		if (!string.IsNullOrEmpty(submit.error)) {
			Debug.Log("Submit Error: " + submit.error);
		}else {
			if (submit.text == "Password changed.") {
				passwordchanged = true;
			}
			Debug.Log(submit.text);
			error = submit.text;
		}
	}
	#endregion

	#region VARIBLE SAVER
	//function to add to the variable in the SQL database
	public void add_to_varible(string _name, string _varible, float _amount)
	{
		// Invariant culture keeps the decimal separator a dot.
		string varibleamount = _amount.ToString(CultureInfo.InvariantCulture);
		StartCoroutine (add_tovarible (_name, _varible, varibleamount));
	}
	IEnumerator add_tovarible(string _name, string _varible, string _amount)
	{
		//This creates a form ready to be sent to the database in the form of PHP.
		WWWForm form = new WWWForm();
		form.AddField("action", "submit_varible");
		form.AddField("name", _name);
		form.AddField("varible", _varible);
		form.AddField("amount", _amount);

		//This script submits the form to the website where the PHP script will add/change the database.
		WWW submit = new WWW(dashboard_url, form);
		//And we wait here until the PHP script has send back a replay.
		yield return submit;
		//Then if no errors are detected we will create a line in the console.
		if (!string.IsNullOrEmpty (submit.error)) {
			Debug.Log ("Submit Error: " + submit.error);
		} else {
			//If a succesfull message is received than we will set the varible changed to true so the system may know.
			if (submit.text == "Succesfull changed varible.") {
				// variblechanged is not cleared when a new request starts. Callers must call
				// resetVaribleChanged before the next add_to_varible if they want to wait for that
				// one.
				variblechanged = true;
			}
			Debug.Log(submit.text);
			error = submit.text;
		}
	}
    
	//This function will set a varible, not add it to the varible in SQL database.
	public void set_varible(string _name, string _varible, float _amount)
	{
		string varibleamount = _amount.ToString(CultureInfo.InvariantCulture);
		StartCoroutine(setvarible(_name, _varible, varibleamount));
	}
	IEnumerator setvarible(string _name, string _varible, string _amount)
	{
		WWWForm form = new WWWForm();
		form.AddField("action", "set_varible");
		form.AddField("name", _name);
		form.AddField("varible", _varible);
		form.AddField("amount", _amount);
        
		WWW submit = new WWW(dashboard_url, form);
		yield return submit;
		if (!string.IsNullOrEmpty(submit.error)) {
			Debug.Log("Submit Error: " + submit.error);
		} else {
			if (submit.text == "Succesfull changed varible.") {
				// Once true, this stays true until Start runs again.
				varibleset = true;
			}
			Debug.Log(submit.text);
			error = submit.text;
		}
	}

	//Function to check if varible was set
	public bool wasVaribleSet()
	{
		return varibleset;
	}

	//Function to check if the varible in sql database was changed
	public bool wasVaribleChanged ()
	{
		return variblechanged;
	}

	//Function to tell the script the varible was changed it doesn't have to do anything else
	public void resetVaribleChanged ()
	{
		variblechanged = false;
	}

	//This functions tells wheter the mail was sent.
	public bool wasMailSent()
	{
		return mailsent;
	}
	#endregion

	#region OTHER VOIDS
	/// <summary>
	/// Returns the last reply text stored by a login, account, mail or variable request. Score
	/// requests never write it.
	/// </summary>
	public string GetErrors()
	{
		return error;
	}
	#endregion
}
