// Stand-in for the poker game's server. A game's server is not rebuilt: this is a plain stand-in on
// loopback that answers every call the client scripts in src/ make, from a small state kept in files.
// Start it with: cd stubs/GameServer && dotnet run -- [port (8080)] [stateDir (~/.poker-server)]
using System.Diagnostics;
using System.Globalization;
using System.Net;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;
using S = System.Collections.Generic.Dictionary<string, string>;

public class GameServer
{
	static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
	static readonly JsonSerializerOptions Compact = new() { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
	static readonly JsonSerializerOptions Indented = new() { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping, WriteIndented = true };
	static readonly string[] AccountFields = { "playerName", "playerBank", "playerBankAmount", "playerRank", "playerAvatar", "loadVocab" };
	static readonly S Packs = new() { ["eng1"] = "1000", ["eng2"] = "5000", ["eng3"] = "12000", ["eng4"] = "30000", ["eng5"] = "80000", ["eng6"] = "200000" };
	// A blank 1x1 transparent PNG, served for every avatar or profile picture.
	static readonly byte[] Png = {
		0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A, 0x00, 0x00, 0x00, 0x0D, 0x49, 0x48, 0x44, 0x52, 0x00, 0x00, 0x00, 0x01,
		0x00, 0x00, 0x00, 0x01, 0x08, 0x06, 0x00, 0x00, 0x00, 0x1F, 0x15, 0xC4, 0x89, 0x00, 0x00, 0x00, 0x0B, 0x49, 0x44, 0x41,
		0x54, 0x78, 0x9C, 0x63, 0x60, 0x00, 0x02, 0x00, 0x00, 0x05, 0x00, 0x01, 0x7A, 0x5E, 0xAB, 0x3F, 0x00, 0x00, 0x00, 0x00,
		0x49, 0x45, 0x4E, 0x44, 0xAE, 0x42, 0x60, 0x82 };

	readonly HttpListener listener = new();
	readonly object gate = new();
	readonly string dir;

	GameServer(string stateDir) { dir = stateDir; }

	public static GameServer Start(int port, string stateDir)
	{
		var s = new GameServer(stateDir);
		bool fresh = !Directory.Exists(stateDir);
		Directory.CreateDirectory(stateDir);
		if (fresh)
			s.Save("account.json", new S {
				["playerName"] = "player1", ["email"] = "player1@example.com", ["playerBank"] = "10,000",
				["playerBankAmount"] = "10000", ["playerRank"] = "Rookie", ["playerAvatar"] = "avatar1.jpg",
				["loadVocab"] = "Shuffling the deck...,Finding you a seat...,Counting chips...",
				["facebookId"] = "", ["budget"] = "" });
		if (!File.Exists(s.PathOf("table.json")))
			s.Save("table.json", TableDefaults());
		s.listener.Prefixes.Add($"http://127.0.0.1:{port}/");
		s.listener.Start();
		new Thread(s.Loop) { IsBackground = true }.Start();
		return s;
	}

	public void Stop() { try { listener.Stop(); listener.Close(); } catch (ObjectDisposedException) { } }

	static void Main(string[] args)
	{
		int port = args.Length > 0 ? int.Parse(args[0], Inv) : 8080;
		string stateDir = args.Length > 1 ? args[1]
			: Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".poker-server");
		Start(port, stateDir);
		Console.WriteLine($"Poker game server stand-in at http://127.0.0.1:{port}/ , state in {Path.GetFullPath(stateDir)}");
		Thread.Sleep(Timeout.Infinite);
	}

	void Loop()
	{
		while (listener.IsListening)
		{
			HttpListenerContext ctx;
			try { ctx = listener.GetContext(); } catch (Exception) { return; }
			ThreadPool.QueueUserWorkItem(_ => Serve(ctx));
		}
	}

	void Serve(HttpListenerContext ctx)
	{
		string raw = ctx.Request.RawUrl ?? "/";
		Console.WriteLine(ctx.Request.HttpMethod + " " + raw);
		int q = raw.IndexOf('?'), status = 200;
		string type = "application/json";
		byte[] body;
		try
		{
			lock (gate) body = Handle(q < 0 ? raw : raw[..q], ParseQuery(q < 0 ? "" : raw[(q + 1)..]), ref status, ref type);
		}
		catch (Exception e) { (status, type, body) = (500, "text/plain", Encoding.UTF8.GetBytes(e.Message)); }
		try
		{
			ctx.Response.StatusCode = status;
			ctx.Response.ContentType = type;
			ctx.Response.ContentLength64 = body.Length;
			ctx.Response.OutputStream.Write(body, 0, body.Length);
			ctx.Response.Close();
		}
		catch (Exception) { ctx.Response.Abort(); }
	}

	// Reads '+' as a space, as in a form; tolerates empty parts ("?&action=fold") and parts without '='.
	static S ParseQuery(string query)
	{
		var q = new S();
		foreach (string part in query.Split('&', StringSplitOptions.RemoveEmptyEntries))
		{
			int eq = part.IndexOf('=');
			q.TryAdd(WebUtility.UrlDecode(eq < 0 ? part : part[..eq]), WebUtility.UrlDecode(eq < 0 ? "" : part[(eq + 1)..]));
		}
		return q;
	}

	byte[] Handle(string path, S q, ref int status, ref string type)
	{
		if (path.Contains("/avatars/") || path.EndsWith("/picture"))
		{
			type = "image/png";
			return Png;
		}
		if (path.EndsWith("translate_tts"))
		{
			byte[] wav = Speak(G(q, "q"));
			(status, type) = wav != null ? (200, "audio/wav") : (500, "text/plain");
			return wav ?? Encoding.UTF8.GetBytes("speech failed");
		}
		S r = path[(path.LastIndexOf('/') + 1)..] switch
		{
			"login.php" => Login(q),
			"profile.php" => Profile(q),
			"forgot.php" => Forgot(q),
			"play.php" => Play(q),
			"purchase.php" => Purchase(q),
			"get_poker.php" => Table(),
			"synchronize.php" => Pick(Table(), "sitout", "message", "xtplayer", "xttime"),
			"join.php" => Join(q),
			"player_move.php" => Move(q),
			"sitout.php" => Sitout(q),
			_ => null
		};
		if (r == null)
		{
			(status, type) = (404, "text/plain");
			return Encoding.UTF8.GetBytes("not found");
		}
		return Encoding.UTF8.GetBytes(new JsonObject { ["response"] = ToJson(r) }.ToJsonString(Compact));
	}

	S Login(S q)
	{
		if (G(q, "action") == "logout") return new S { ["message"] = "Logged out" };
		S a = Load("account.json");
		return a == null ? new S { ["playerName"] = "NOUSER" } : Pick(a, AccountFields);
	}

	S Profile(S q)
	{
		S a = Load("account.json");
		if (a == null || G(q, "username") != G(a, "playerName")) return Error("No such player");
		string avatar = G(q, "avatar");
		if (avatar != "")
		{
			// "0" is the social-network photo: the avatar becomes the social id.
			if (avatar == "0")
				a["playerAvatar"] = a["facebookId"] = G(q, "facebookId");
			else
				a["playerAvatar"] = avatar;
			Save("account.json", a);
		}
		return Pick(a, AccountFields);
	}

	S Forgot(S q)
	{
		string email = G(q, "email").Trim();
		S a = Load("account.json");
		if (email == "") return Error("Please enter the e-mail address of your account.");
		if (a == null || !string.Equals(email, G(a, "email"), StringComparison.OrdinalIgnoreCase))
			return Error($"No account uses {email}.");
		return Error($"A new password was sent to {email}.");
	}

	S Play(S q)
	{
		S a = Load("account.json");
		double budget = Num(G(q, "budget")), bank = Num(G(a, "playerBankAmount"));
		string why = a == null ? "No account: please sign in again."
			: !(budget > 0) ? "Please choose a budget to play with."
			: budget > bank ? $"Your budget of {Chips(budget)} is more than your {Chips(bank)} chips." : null;
		if (why != null) return new S { ["gameID"] = "", ["message"] = why };
		a["budget"] = budget.ToString(Inv);
		Save("account.json", a);
		return new S { ["gameID"] = Table()["gameID"], ["tabletype"] = G(q, "type"), ["seats"] = G(q, "players"),
			["storeId"] = "eng1", ["socketSpeed"] = "1" };
	}

	S Purchase(S q)
	{
		S a = Load("account.json");
		if (a == null) return Error("No account: please sign in again.");
		if (!Packs.TryGetValue(G(q, "itemNo"), out string chips)) return Error($"Unknown item {G(q, "itemNo")}.");
		double bank = Num(G(a, "playerBankAmount")) + Num(chips);
		a["playerBankAmount"] = Math.Round(bank).ToString(Inv);
		a["playerBank"] = Chips(bank);
		Save("account.json", a);
		return Pick(a, "playerBank", "playerBankAmount");
	}

	S Join(S q)
	{
		S a = Load("account.json"), t = Table();
		if (a == null) return Error("No account: please sign in again.");
		if (!int.TryParse(G(q, "action"), NumberStyles.Integer, Inv, out int n) || n < 0 || n > 8) return Error("No such seat.");
		if (t[$"names{n}"] != "") return Error($"Seat {n} is taken.");
		t[$"names{n}"] = G(a, "playerName");
		t[$"pots{n}"] = G(a, "budget") != "" ? G(a, "budget") : G(a, "playerBankAmount");
		t[$"avat{n}"] = G(a, "playerAvatar");
		t[$"level{n}"] = G(a, "playerRank");
		t[$"p{n}country"] = "us";
		t["iam"] = n.ToString(Inv);
		Save("table.json", t);
		LogMove(n, "join", t[$"pots{n}"]);
		return new S { ["seat"] = n.ToString(Inv) };
	}

	S Move(S q)
	{
		S t = Table();
		int i = SeatOf(Load("account.json"), t);
		string action = G(q, "action"), amount = "0";
		if (action == "start")
		{
			LogMove(i, action, amount);
			return new S { ["action"] = action };
		}
		if (i < 0) return Error("You are not seated at this table.");
		switch (action)
		{
			case "fold":
				t[$"p{i}bet"] = "F";
				break;
			case "check": break;
			case "call":
				double call = Math.Max(0, Num(t["tablebet"]) - Num(t["playerbet"]));
				t[$"p{i}lbet"] = "$" + Chips(call);
				amount = Math.Round(call).ToString(Inv);
				break;
			case "bet":
				double bet = Num(G(q, "betamount"));
				action = bet >= Num(t["mypot"]) ? "allin" : G(q, "type") == "Raise" ? "raise" : "bet";
				t[$"p{i}lbet"] = "$" + Chips(bet);
				amount = Math.Round(bet).ToString(Inv);
				break;
			default:
				return Error($"Unknown move {action}.");
		}
		t[$"p{i}action"] = action;
		Save("table.json", t);
		LogMove(i, action, amount);
		return new S { ["action"] = action };
	}

	S Sitout(S q)
	{
		if (G(q, "action") != "leave") return Error("Unknown action.");
		S t = Table();
		int i = SeatOf(Load("account.json"), t);
		if (i >= 0)
		{
			foreach (var kv in SeatDefaults(i))
				t[kv.Key] = kv.Value;
			t["iam"] = "-1";
			Save("table.json", t);
			LogMove(i, "leave", "0");
		}
		return new S { ["message"] = "Left the table" };
	}

	// The seat whose name is the account's player name, or -1.
	static int SeatOf(S a, S t)
	{
		string name = G(a, "playerName");
		for (int i = 0; name != "" && i < 9; i++)
			if (t[$"names{i}"] == name) return i;
		return -1;
	}

	static byte[] Speak(string text)
	{
		try
		{
			var psi = new ProcessStartInfo("espeak-ng") { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardInput = true };
			psi.ArgumentList.Add("--stdout");
			psi.ArgumentList.Add("--"); // so a text starting with '-' is not read as an option
			psi.ArgumentList.Add(text);
			using var p = Process.Start(psi);
			p.StandardInput.Close();
			var wav = new MemoryStream();
			p.StandardOutput.BaseStream.CopyTo(wav);
			p.WaitForExit();
			return p.ExitCode == 0 && wav.Length > 0 ? wav.ToArray() : null;
		}
		catch (Exception) { return null; }
	}

	static S TableDefaults()
	{
		var t = new S {
			["gameID"] = "1", ["tablename"] = "Table 1", ["shift"] = "0", ["iam"] = "-1", ["tomove"] = "-1",
			["hand"] = "0", ["dealer"] = "0", ["points"] = "0", ["tableColour"] = "green", ["level"] = "1",
			["shifttomove"] = "", ["debug"] = "", ["levelPrg"] = "0", ["tablebet"] = "0", ["playerbet"] = "0",
			["mypot"] = "0", ["winpot"] = "0", ["mraise"] = "0", ["sb"] = "5", ["bb"] = "10",
			["cards4a"] = "", ["cards4b"] = "" };
		for (int i = 1; i <= 5; i++)
			t["winner" + i] = t["win" + i] = "";
		for (int i = 0; i < 10; i++)
			t[$"p{i}potwin"] = "0";
		t["notify"] = "";
		t["dealertxt"] = "Waiting for players...";
		for (int i = 0; i < 5; i++)
			t["tablecards" + i] = "na";
		t["sfx"] = t["rake"] = "";
		t["blankBet"] = t["tablepot"] = "$0";
		for (int i = 0; i < 9; i++)
			foreach (var kv in SeatDefaults(i))
				t[kv.Key] = kv.Value;
		t["sitout"] = t["message"] = t["xtplayer"] = "";
		t["xttime"] = "0";
		return t;
	}

	static S SeatDefaults(int i) => new S {
		[$"names{i}"] = "", [$"cards{i}a"] = "", [$"cards{i}b"] = "", [$"pots{i}"] = "0", [$"avat{i}"] = "",
		[$"level{i}"] = "", [$"p{i}country"] = "", [$"p{i}bet"] = "", [$"p{i}action"] = "",
		[$"p{i}lbet"] = "$0", [$"p{i}streak"] = "0" };

	// The table state: defaults overlaid by whatever keys table.json holds.
	S Table()
	{
		S t = TableDefaults();
		foreach (var kv in Load("table.json") ?? new S())
			t[kv.Key] = kv.Value;
		return t;
	}

	string PathOf(string file) => Path.Combine(dir, file);

	// A state file as string pairs, or null when it is missing.
	S Load(string file) => !File.Exists(PathOf(file)) ? null
		: JsonNode.Parse(File.ReadAllText(PathOf(file))).AsObject().ToDictionary(kv => kv.Key, kv => kv.Value?.ToString() ?? "");

	void Save(string file, S d)
	{
		Directory.CreateDirectory(dir);
		File.WriteAllText(PathOf(file), ToJson(d).ToJsonString(Indented) + "\n");
	}

	void LogMove(int seat, string action, string amount) =>
		File.AppendAllText(PathOf("moves.log"), $"{seat.ToString(Inv)} {action} {amount}\n");

	static JsonObject ToJson(S d) => new(d.Select(kv => KeyValuePair.Create(kv.Key, (JsonNode)kv.Value)));

	static string G(S d, string key) => d != null && d.TryGetValue(key, out string v) ? v ?? "" : "";
	static S Pick(S d, params string[] keys) => keys.ToDictionary(k => k, k => G(d, k));
	static S Error(string message) => new S { ["error"] = message };
	static double Num(string s) => double.TryParse(s, NumberStyles.Float, Inv, out double v) ? v : 0;
	// Whole chips with group separators, e.g. "10,000".
	static string Chips(double v) => Math.Round(v).ToString("N0", Inv);
}
