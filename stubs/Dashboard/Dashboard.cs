// A plain stand-in for the game's web server (the PHP dashboard that OnlineHighScore posts forms to): it answers
// each action's form on any path with the plain text the scripts wait for, and keeps everything in memory.
// The recovery mail is printed on the console instead of being sent.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Security.Cryptography;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;

public class Dashboard
{
	class User
	{
		public string password, mail, key;
	}

	readonly Dictionary<string, User> users = new Dictionary<string, User>();
	readonly Dictionary<string, double> scores = new Dictionary<string, double>();
	readonly Dictionary<(string, string), double> varibles = new Dictionary<(string, string), double>();

	public static void Main(string[] args)
	{
		Start(args).WaitForShutdown();
	}

	public static WebApplication Start(string[] args)
	{
		WebApplicationBuilder builder = WebApplication.CreateBuilder(args);
		builder.Logging.AddFilter("Microsoft.AspNetCore", LogLevel.Warning);
		WebApplication app = builder.Build();
		var dashboard = new Dashboard();
		app.Run(async context =>
		{
			IFormCollection form = context.Request.HasFormContentType ? await context.Request.ReadFormAsync() : FormCollection.Empty;
			string answer;
			lock (dashboard)
				answer = dashboard.Answer(key => form[key].ToString());
			await context.Response.WriteAsync(answer);
		});
		app.Start();
		return app;
	}

	string Answer(Func<string, string> field)
	{
		string name = field("name"), action = field("action");
		bool number = double.TryParse(field(action == "submit_score" ? "score" : "amount"), NumberStyles.Float, CultureInfo.InvariantCulture, out double amount);
		users.TryGetValue(name, out User user);
		switch (action)
		{
			case "create_user":
				if (name == "" || field("password") == "" || field("mail") == "")
					return "Every field must be filled.";
				if (user != null)
					return "This name is already taken.";
				users[name] = new User { password = field("password"), mail = field("mail") };
				return "User added succesfull!";
			case "login_user":
				return user != null && user.password == field("password") ? "Logged in." : "Wrong name or password.";
			case "recover_sendmail":
				if (user == null || user.mail != field("mail"))
					return "No user with this name and mail.";
				user.key = Convert.ToHexString(RandomNumberGenerator.GetBytes(4));
				Console.WriteLine("Mail to " + user.mail + ": the secret key for " + name + " is " + user.key);
				return "Mail sent!";
			case "recover_changepassword":
				if (user?.key == null || user.key != field("recover_password") || field("newpassword") == "")
					return "Wrong secret key.";
				user.password = field("newpassword");
				user.key = null;
				return "Password changed.";
			case "submit_score":
				return number ? Higher(scores, name, amount) : "Wrong number.";
			case "submit_varible_higher":
				return number ? Higher(varibles, (name, field("varible")), amount) : "Wrong number.";
			case "get_score":
				return string.Concat(scores.OrderByDescending(s => s.Value).Take(10).Select(s => s.Key + "</next>" + Math.Round(s.Value).ToString(CultureInfo.InvariantCulture) + "</next>"));
			case "get_varible":
				varibles.TryGetValue((name, field("varible")), out double value);
				return Math.Round(value).ToString(CultureInfo.InvariantCulture);
			case "submit_varible":
			case "set_varible":
				if (!number)
					return "Wrong number.";
				varibles.TryGetValue((name, field("varible")), out double had);
				varibles[(name, field("varible"))] = action == "set_varible" ? amount : had + amount;
				return "Succesfull changed varible.";
			default:
				return "Unknown action.";
		}
	}

	static string Higher<TKey>(Dictionary<TKey, double> best, TKey key, double amount)
	{
		if (best.TryGetValue(key, out double had) && had >= amount)
			return "Operation not needed.";
		best[key] = amount;
		return "Succesfull changed score.";
	}
}
