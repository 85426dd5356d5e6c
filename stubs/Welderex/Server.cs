// Stand-in for the game's server, in the same process: the player's profile, the store's catalog,
// other players and the leaderboard's entries. It is seeded from server.json beside this file and kept
// in Application.persistentDataPath. WELDEREX_OFFLINE=1 makes it unreachable.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using UnityEngine;

namespace Welderex
{
	public class UserRecord
	{
		public string id { get; set; }
		public string firstName { get; set; } = "";
		public string lastName { get; set; } = "";
		public int score { get; set; }
		public int saveMeKeys { get; set; }
		public int balance { get; set; }
		public bool facebook { get; set; }
		public string image { get; set; } = "";
		public Dictionary<string, int> goods { get; set; } = new Dictionary<string, int>();
		internal UserRecord Copy() { UserRecord c = (UserRecord)MemberwiseClone(); c.goods = new Dictionary<string, int>(goods); return c; }
	}

	public class FriendRecord
	{
		public string firstName { get; set; }
		public string lastName { get; set; }
		public string image { get; set; }
		public string userId { get; set; }
	}

	public class FacebookAccount
	{
		public string firstName { get; set; }
		public string lastName { get; set; }
		public string image { get; set; }
		public List<FriendRecord> friends { get; set; } = new List<FriendRecord>();
	}

	public class EntryRecord
	{
		public string id { get; set; }
		public int score { get; set; }
		public string user { get; set; }
		public double lastUpdate { get; set; }
		public Dictionary<string, string> files { get; set; } = new Dictionary<string, string>();
		internal EntryRecord Copy() { EntryRecord c = (EntryRecord)MemberwiseClone(); c.files = new Dictionary<string, string>(files); return c; }
	}

	public class CurrencyRecord
	{
		public string title { get; set; }
		public int coins { get; set; }
	}

	public class ServerState
	{
		public UserRecord player { get; set; }
		public FacebookAccount facebookAccount { get; set; }
		public List<UserRecord> users { get; set; } = new List<UserRecord>();
		public List<EntryRecord> leaderboard { get; set; } = new List<EntryRecord>();
		public List<CurrencyRecord> currencies { get; set; } = new List<CurrencyRecord>();
		public Dictionary<string, List<int>> upgrades { get; set; } = new Dictionary<string, List<int>>();
		public int lifeSaverKeys { get; set; }
		public int nextEntry { get; set; } = 1;
	}

	/// <summary>The billing service's stand-in: it answers unpaid unless a test's own call sets it to pay.</summary>
	public static class Billing
	{
		static bool paying;
		public static void SetPayingForTest(bool pays) { paying = pays; }
		internal static bool Approve() { return paying; }
	}

	public static class Server
	{
		static ServerState state;
		static string loadedFrom;

		/// <summary>The folder of the data file; picture addresses are paths below it.</summary>
		public static string DataFolder { get { return Path.Combine(AppContext.BaseDirectory, "Welderex"); } }
		static string StateFile { get { return Path.Combine(Application.persistentDataPath, "welderex-server.json"); } }

		public static bool Reachable
		{
			get
			{
				string off = Environment.GetEnvironmentVariable("WELDEREX_OFFLINE");
				return string.IsNullOrEmpty(off) || off == "0";
			}
		}

		public static Error Unreachable { get { return new Error { Id = 503, Message = "The server can't be reached" }; } }

		internal static ServerState State
		{
			get
			{
				string file = StateFile;
				if (state == null || loadedFrom != file)
				{
					string source = File.Exists(file) ? file : Path.Combine(DataFolder, "server.json");
					state = JsonSerializer.Deserialize<ServerState>(File.ReadAllText(source));
					loadedFrom = file;
					User.Forget();
				}
				return state;
			}
		}

		internal static void Save() { File.WriteAllText(StateFile, JsonSerializer.Serialize(State)); }

		internal static UserRecord FindUser(string id)
		{
			if (id == State.player.id) return State.player;
			return State.users.FirstOrDefault(u => u.id == id);
		}

		internal static double Now() { return (DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalMilliseconds; }

		/// <summary>Runs the request on the next frame, when the server is reachable, else answers the failure.</summary>
		internal static void Request(System.Action work, System.Action<Error> failed)
		{
			Host.Later(() =>
			{
				if (Reachable) work();
				else failed(Unreachable);
			});
		}
	}
}
