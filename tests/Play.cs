using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using GooglePlayGames;
using OnePF;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Launches the scene that the start builds, with a PlayerPrefs file of its own, and types the
/// start's commands. The connection check goes to a closed port on this machine unless a test
/// answers it.
/// </summary>
public abstract class Play : IDisposable
{
	protected GameScene scene;
	protected StringWriter output = new StringWriter();
	readonly string prefsPath = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt");
	readonly TextWriter console = Console.Out;
	TcpListener server;

	protected Play()
	{
		EngineHost.unload();
		Environment.SetEnvironmentVariable("PLAYERPREFS_PATH", prefsPath);
		NetworkInterface.status = NetworkInterface.STATUS.WAITING;
		PlayGamesPlatform.signedIn = true;
		PlayGamesPlatform.Instance.reported.Clear();
		OpenIAB.purchases.Clear();
		AudioSource.played.Clear();
		answerConnection(false);
		Console.SetOut(output);
	}

	public void Dispose()
	{
		Console.SetOut(console);
		int errors = EngineHost.errors;
		EngineHost.unload();
		server?.Stop();
		File.Delete(prefsPath);
		Assert.True(errors == 0, output.ToString());
	}

	/// <summary>Points the connection check at a server here that answers 200, or at a closed port.</summary>
	protected void answerConnection(bool answer)
	{
		server?.Stop();
		server = new TcpListener(IPAddress.Loopback, 0);
		server.Start();
		HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + ((IPEndPoint)server.LocalEndpoint).Port);
		if (!answer)
		{
			server.Stop();
			return;
		}
		TcpListener listener = server;
		new Thread(() =>
		{
			try
			{
				while (true)
					using (TcpClient client = listener.AcceptTcpClient())
					{
						NetworkStream stream = client.GetStream();
						stream.Read(new byte[4096], 0, 4096);
						stream.Write(Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: 2\r\nConnection: close\r\n\r\nok"));
					}
			}
			catch (SocketException) { }
		}) { IsBackground = true }.Start();
	}

	/// <summary>Writes the PlayerPrefs file the next launch loads: "int key value" lines, tab separated.</summary>
	protected void seed(params string[] lines)
	{
		EngineHost.unload();
		File.WriteAllText(prefsPath, string.Join("\n", lines).Replace(' ', '\t'));
	}

	protected void launch()
	{
		scene = GameScene.build();
		EngineHost.frame();
	}

	/// <summary>Quits (PlayerPrefs are saved) and launches again.</summary>
	protected void restart()
	{
		EngineHost.unload();
		launch();
	}

	protected void run(params string[] commands)
	{
		foreach (string command in commands) Assert.Equal("", scene.run(command));
	}

	/// <summary>Launches, presses play and lands the ball once, so the run is scored.</summary>
	protected void startRun()
	{
		launch();
		run("tap PlayButton", "wait 3.1", "hit Ground");
	}

	protected void die() { run("hit DangerOneShot", "wait 1.6"); }

	/// <summary>Keeps the ball in the air, landing it on the ground whenever it falls low.</summary>
	protected void keepBouncing(float seconds)
	{
		for (float t = 0; t < seconds; t += 0.05f)
		{
			run("wait 0.05");
			if (ball.transform.position.y < -4) run("hit Ground");
		}
	}

	protected static GameObject find(string name) { return GameObject.Find(name); }
	protected static GameObject ball { get { return CharacterManager.instance.inGameCurrentBallInstance; } }
	protected static string state { get { return StateManager.instance.currentState.stateName; } }
	protected static Helmet helmet { get { return HelmetManager.instance.currentHelmet; } }
}
