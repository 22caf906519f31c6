/*
 * Drives the log-in scene's sign-up, log-in and password-reminder panels by typing into named
 * fields, clicking named buttons and reading the printed screen. SignUp reloads Scene_LogIn first,
 * so each call starts from an empty form. LogIn types into whatever scene is current, so it must
 * follow a SignUp or a load. Accounts stay on the dashboard that every test shares, so an account
 * that must be new gets a fresh NewName.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class AccountTests : GameTest
{
	string SignUp(string name, string mail, string remail, string password, string repassword)
	{
		return Run("load Scene_LogIn", "type SignUp_Name " + name, "type SignUp_Mail " + mail, "type SignUp_ReMail " + remail,
			"type SignUp_Password " + password, "type SignUp_RePassword " + repassword, "click Button_SignUp", "wait 1", "show");
	}

	string LogIn(string name, string password)
	{
		return Run("type LogIn_Name " + name, "type LogIn_Password " + password, "click Button_LogIn", "wait 1", "show");
	}

	[Fact]
	public void SignUpThenLogInOpensTheMainMenu()
	{
		string name = NewName();
		Assert.Contains("SignUp_Error: User added succesfull!", SignUp(name, "a@b", "a@b", "pw", "pw"));
		Assert.StartsWith("== Scene_MainMenu", LogIn(name, "pw"));
		Assert.Equal(name, PlayerPrefs.GetString("Player_Name"));
	}

	[Fact]
	public void SignUpChecksItsFieldsAndTakenNames()
	{
		string shown = SignUp("x", "a@b", "a@b", "pw", "other");
		Assert.Contains("SignUp_Error: Passwords are not the same. Retype", shown);
		// A mismatch empties both password fields, which show prints as empty brackets; carriage
		// returns are dropped so the check holds with either line ending.
		Assert.Contains("SignUp_Password: []\nSignUp_RePassword: []", shown.Replace("\r", ""));
		Assert.Contains("SignUp_Error: Please type your UserName/Login", SignUp("", "a@b", "a@b", "pw", "pw"));
		Assert.Contains("SignUp_Error: Mails are not the same. Retype", SignUp("x", "a@b", "c@d", "pw", "pw"));
		string name = NewName();
		SignUp(name, "a@b", "a@b", "pw", "pw");
		Assert.Contains("SignUp_Error: This name is already taken.", SignUp(name, "a@b", "a@b", "pw", "pw"));
	}

	[Fact]
	public void LogInStaysOnAWrongPasswordAndSendsNothingEmpty()
	{
		string name = NewName();
		SignUp(name, "a@b", "a@b", "pw", "pw");
		string shown = LogIn(name, "wrong");
		Assert.StartsWith("== Scene_LogIn", shown);
		Assert.Contains("LogIn_Error: Wrong name or password.", shown);
		// Reloading clears the wrong-password message, so the empty-password attempt below can be
		// seen to print no LogIn_Error at all.
		Run("load Scene_LogIn");
		shown = LogIn(name, "");
		Assert.StartsWith("== Scene_LogIn", shown);
		Assert.DoesNotContain("LogIn_Error", shown);
	}

	[Fact]
	public void RecoveredPasswordReplacesTheOldOne()
	{
		string name = NewName();
		SignUp(name, "a@b", "a@b", "old", "old");
		Assert.Contains("Remind_Login: []", Run("click Button_RemindPassword", "show"));
		Assert.Contains("Remind_Error: You have type not vaild Login or Mail...", Run("click Button_SentMail", "wait 0.1", "show"));

		TextWriter console = Console.Out;
		var mail = new StringWriter();
		// Standard output is swapped for a StringWriter while the mail is sent, so the regex below
		// can take the secret key from the line that names a@b and the account; the writer is
		// restored before any assertion can fail.
		Console.SetOut(mail);
		string shown = Run("type Remind_Login " + name, "type Remind_Mail a@b", "click Button_SentMail", "wait 1", "show");
		Console.SetOut(console);
		Assert.Contains("Remind_Error: Mail sent!", shown);
		Assert.Contains("Remind_SecretKey: []", shown);
		string key = Regex.Match(mail.ToString(), "a@b: the secret key for " + name + " is (\\w+)").Groups[1].Value;

		// Until the next frame, when the panel shows the server's last answer again.
		Assert.Contains("Remind_Error: You have type not vaild Secret Key...", Run("click Button_UpdatePassword", "show"));
		// With the key typed but the two new passwords different, the update is refused and the
		// new-password field is emptied.
		shown = Run("type Remind_SecretKey " + key, "type Remind_NewPassword new", "type Remind_ReNewPassword other", "click Button_UpdatePassword", "show");
		Assert.Contains("Remind_Error: Passwords must be the same...", shown);
		Assert.Contains("Remind_NewPassword: []", shown);
		shown = Run("type Remind_NewPassword new", "type Remind_ReNewPassword new", "click Button_UpdatePassword", "wait 1", "show");
		Assert.Contains("Remind_Error: Password changed.", shown);

		// The old password must now fail and leave the log-in scene showing, and the new one must
		// open the main menu.
		Assert.StartsWith("== Scene_LogIn", LogIn(name, "old"));
		Assert.StartsWith("== Scene_MainMenu", LogIn(name, "new"));
	}
}
