using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using Microsoft.Extensions.Hosting;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Runs the game through the host's scenes and commands, against one dashboard stand-in on 127.0.0.1.
public abstract class GameTest
{
	static string address;
	static IHost dashboard;
	readonly StringWriter output = new StringWriter();
	readonly Shell shell;

	protected GameTest()
	{
		Scenes.Register();
		PlayerPrefs.DeleteAll();
		Time.timeScale = 1f;
		Runtime.held.Clear();
		Runtime.touches.Clear();
		Runtime.quit = false;
		Application.platform = RuntimePlatform.LinuxPlayer;
		UnityEngine.Random.InitState(0);
		shell = new Shell(output);
	}

	static GameTest()
	{
		var listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		address = "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port;
		listener.Stop();
		HttpClient.DefaultProxy = new WebProxy(address);
		dashboard = Dashboard.Start(new[] { "--urls", address });
	}

	// Runs the commands and returns what they printed.
	protected string Run(params string[] commands)
	{
		output.GetStringBuilder().Clear();
		Array.ForEach(commands, shell.Execute);
		return output.ToString();
	}

	// Runs the commands while no dashboard answers, then starts a new, empty one.
	protected string RunOffline(params string[] commands)
	{
		dashboard.StopAsync().Wait();
		try
		{
			return Run(commands);
		}
		finally
		{
			dashboard = Dashboard.Start(new[] { "--urls", address });
		}
	}

	protected static T Find<T>(string name) where T : class
	{
		return GameObject.Find(name).GetComponent<T>();
	}

	protected static string NewName()
	{
		return "pilot" + Guid.NewGuid().ToString("N").Substring(0, 8);
	}
}
