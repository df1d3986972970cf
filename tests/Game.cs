/*
 * Base class for the game's tests. Each test gets a fresh loopback game server with its own state
 * folder, cleared prefs, and console output captured in a log. It also gets helpers that load
 * levels, run frames until a condition holds, tap objects, and read labels and server files.
 * Levels are registered once for all tests. The WWW_HOST_MAP variable sends the game server,
 * Facebook Graph and Google Translate hosts to the loopback port. Parallel runs are turned off
 * because every test shares the static server, port, prefs, console and scene.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Plays the game as the start does: levels from the level table, frames, taps, and a fresh game
// server stand-in on loopback for each test, with the host map pointing the game's addresses at it.
public abstract class Game : IDisposable
{
	private static GameServer server;
	private static HttpListener page;
	private static int port;
	/// <summary>
	/// Holds this test's server files, such as account.json and moves.log. It gets a unique name so
	/// tests never read each other's files. Dispose deletes it.
	/// </summary>
	protected readonly string state = Path.Combine(Path.GetTempPath(), "poker-test-" + Guid.NewGuid().ToString("N"));
	protected readonly StringWriter log = new StringWriter();
	private readonly TextWriter console = Console.Out;

	static Game() { Levels.Register(); }

	protected Game()
	{
		StartServer();
		// Clears the prefs before the console is redirected, so the log holds only output from
		// this test.
		PlayerPrefs.DeleteAll();
		Console.SetOut(log);
	}

	protected void StartServer()
	{
		server?.Stop();
		page?.Close();
		// Binding to port 0 makes the system pick a free port. The probe is stopped straight away
		// so the server can bind that port.
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		server = GameServer.Start(port, state);
		string address = "127.0.0.1:" + port;
		// Maps the three hosts the game calls onto the loopback server, so WWW sends their paths
		// and queries to it over plain HTTP.
		Environment.SetEnvironmentVariable("WWW_HOST_MAP", "gameserver.example=" + address + ",graph.facebook.com=" + address + ",translate.google.com=" + address);
	}

	public void Dispose()
	{
		// Restores the real console first, so output from the teardown steps is not written into
		// the log.
		Console.SetOut(console);
		server.Stop();
		page?.Close();
		Directory.Delete(state, true);
	}

	protected void StopServer() { server.Stop(); }

	/// <summary>In the game server's place, answers every request with this text, as a page that is not JSON.</summary>
	protected static void ServePage(string text)
	{
		// Stops the game server so this listener can take its port. StartServer and Dispose close
		// the listener again.
		server.Stop();
		page = new HttpListener();
		page.Prefixes.Add("http://127.0.0.1:" + port + "/");
		page.Start();
		HttpListener listener = page;
		byte[] body = System.Text.Encoding.UTF8.GetBytes(text);
		new Thread(() => {
			try {
				while (true) {
					HttpListenerResponse response = listener.GetContext().Response;
					response.OutputStream.Write(body, 0, body.Length);
					response.Close();
				}
			}
			catch (Exception) {
			}
		}) { IsBackground = true }.Start();
	}

	/// <summary>The prefs that Hilo's sign-in leaves for the other levels.</summary>
	protected static void SignedIn()
	{
		PlayerPrefs.SetString("server", "https://gameserver.example/api2.5/");
		PlayerPrefs.SetString("key", "YOUR_API_KEY");
		PlayerPrefs.SetString("playerName", "player1");
		PlayerPrefs.SetString("playerBank", "10,000");
		PlayerPrefs.SetString("playerBankAmount", "10000");
		PlayerPrefs.SetString("playerRank", "Rookie");
		PlayerPrefs.SetString("playerAvatar", "avatar1.jpg");
		PlayerPrefs.SetString("loadVocab", "Shuffling the deck...");
	}

	protected static void Load(string level)
	{
		Application.LoadLevel(level);
		// Two frames are needed. The first frame builds the level at its end, where the scripts
		// get Awake. The second frame runs their Start and first Update.
		Host.Frame();
		Host.Frame();
	}

	/// <summary>Runs frames until the condition holds; fails after the seconds.</summary>
	protected static void Until(Func<bool> condition, double seconds = 10)
	{
		Stopwatch clock = Stopwatch.StartNew();
		while (!condition()) {
			// The condition is checked before each frame, so one that already holds runs no
			// frames. One that never holds fails after the given seconds, naming the current
			// level.
			Assert.True(clock.Elapsed.TotalSeconds < seconds, "timed out in " + Application.loadedLevelName);
			Host.Frame();
			Thread.Sleep(5);
		}
	}

	protected static void Run(double seconds)
	{
		Stopwatch clock = Stopwatch.StartNew();
		// The limit is one second longer than the run, so waiting the full time does not itself
		// trigger the timeout.
		Until(() => clock.Elapsed.TotalSeconds >= seconds, seconds + 1);
	}

	/// <summary>
	/// Fails the test when the object found or created under this name does not take the tap.
	/// </summary>
	protected static void Tap(string name) { Assert.True(UICamera.Tap(GameObject.Find(name)), name + " takes no tap"); }

	protected static T Get<T>(string name) where T : Component { return GameObject.Find(name).GetComponent<T>(); }

	protected static string Text(string name) { return Get<UILabel>(name).text; }

	protected static bool Loaded(string level) { return Application.loadedLevelName == level; }

	protected string Log { get { return log.ToString(); } }

	protected string Moves { get { return File.Exists(Path.Combine(state, "moves.log")) ? File.ReadAllText(Path.Combine(state, "moves.log")) : string.Empty; } }

	protected void Write(string file, string json) { File.WriteAllText(Path.Combine(state, file), json); }

	protected string Read(string file) { return File.ReadAllText(Path.Combine(state, file)); }
}
