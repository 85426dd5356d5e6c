// Stand-in for the Java side of the SDK's leaderboard: the classes that LeadersBoard reaches through the
// Java bridge by name. They work on the server stand-in's entries and answer through the native library
// stand-in (welderex.c). The raw SQL query runs on a local SQLite cache of the entries.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using Microsoft.Data.Sqlite;
using UnityEngine;
using Welderex;

namespace com.welderex.LeadersBoard
{
	/// <summary>One leaderboard entry as the device holds it; saving sends it to the server.</summary>
	public class LeadersBoard
	{
		internal EntryRecord entry = new EntryRecord();
	}
}

namespace com.welderexunity.Unity
{
	using Entry = com.welderex.LeadersBoard.LeadersBoard;

	/// <summary>A list as the Java side gives it: size() and get(i).</summary>
	public class JavaList
	{
		readonly List<object> items;
		public JavaList(IEnumerable<object> items) { this.items = items.ToList(); }
		public int size() { return items.Count; }
		public object get(int index) { return items[index]; }
	}

	/// <summary>A query with no conditions: it matches every entry.</summary>
	public class WelderexQuery
	{
		public bool Matches(EntryRecord entry) { return true; }
	}

	public static class WelderexLeadersBoard
	{
		[DllImport("Welderex")]
		static extern int welderexObjectFinished(int uniqueActionID, int success, int errorId, string message, IntPtr obj);
		[DllImport("Welderex")]
		static extern int welderexArrayFinished(int uniqueActionID, int success, int errorId, string message, int size, IntPtr array);

		static Entry Wrap(EntryRecord record) { return new Entry { entry = record.Copy() }; }

		static JavaList Entries(WelderexQuery query)
		{
			return new JavaList(Server.State.leaderboard.Where(query.Matches).Select(e => (object)Wrap(e)));
		}

		static void ArrayAnswer(int actionId, Func<JavaList> answer)
		{
			Host.Later(() =>
			{
				if (!Server.Reachable) { welderexArrayFinished(actionId, 0, Server.Unreachable.Id, Server.Unreachable.Message, 0, IntPtr.Zero); return; }
				JavaList list;
				try { list = answer(); }
				catch (SqliteException e) { welderexArrayFinished(actionId, 0, e.SqliteErrorCode, e.Message, 0, IntPtr.Zero); return; }
				welderexArrayFinished(actionId, 1, 0, null, list.size(), AndroidJNI.Raw(list));
			});
		}

		public static string WelderexLeadersBoardGetLeadersBoardID(Entry board) { return board.entry.id; }
		public static void WelderexLeadersBoardSetLeadersBoardID(Entry board, string id) { board.entry.id = id; }
		public static double WelderexLeadersBoardGetLeadersBoardLastUpdate(Entry board) { return board.entry.lastUpdate; }
		public static int WelderexLeadersBoardGetLeadersBoardScore(Entry board) { return board.entry.score; }
		public static void WelderexLeadersBoardSetLeadersBoardScore(Entry board, int score) { board.entry.score = score; }
		public static UserRecord WelderexLeadersBoardGetLeadersBoardForeignKey(Entry board)
		{
			UserRecord user = Server.FindUser(board.entry.user);
			return user == null ? new UserRecord { id = board.entry.user } : user.Copy();
		}
		public static void WelderexLeadersBoardSetLeadersBoardForeignKey(Entry board, UserRecord user) { board.entry.user = user.id; }
		public static void WelderexLeadersBoardIncreaseFieldInt(Entry board, int field, string fieldName, int value) { board.entry.score += value; }
		public static void WelderexLeadersBoardIncreaseFieldFloat(Entry board, int field, string fieldName, float value) { board.entry.score += (int)value; }

		/// <summary>A new ID on the first save, else an update of the stored entry.</summary>
		public static void WelderexLeadersBoardSaveWithBlock(Entry board, int actionId)
		{
			Server.Request(() =>
			{
				ServerState s = Server.State;
				bool added = board.entry.id == null;
				if (added) board.entry.id = "lb" + (s.leaderboard.Count + s.nextEntry++) + "-" + Guid.NewGuid().ToString("N").Substring(0, 6);
				board.entry.lastUpdate = Server.Now();
				s.leaderboard.RemoveAll(e => e.id == board.entry.id);
				s.leaderboard.Add(board.entry.Copy());
				Server.Save();
				Core.Answer(actionId, true, new Error(), board.entry.id, added ? Actions.Add : Actions.Update);
			}, e => Core.Answer(actionId, false, e, board.entry.id, Actions.AUD_Action));
		}

		public static void WelderexLeadersBoardDeleteWithBlock(Entry board, int actionId)
		{
			Server.Request(() =>
			{
				bool found = Server.State.leaderboard.RemoveAll(e => e.id == board.entry.id) > 0;
				Server.Save();
				Core.Answer(actionId, found, found ? new Error() : new Error { Id = 404, Message = "No entry " + board.entry.id }, board.entry.id, Actions.Delete);
			}, e => Core.Answer(actionId, false, e, board.entry.id, Actions.Delete));
		}

		/// <summary>Keeps the file in the data folder and records its path in the entry's field.</summary>
		public static void WelderexLeadersBoardUploadFile(Entry board, int field, string fieldName, byte[] data, int length, int fileType, string extension, int actionId)
		{
			Server.Request(() =>
			{
				string folder = Path.Combine(Application.persistentDataPath, "uploads");
				Directory.CreateDirectory(folder);
				string path = Path.Combine(folder, Guid.NewGuid().ToString("N") + "." + extension);
				File.WriteAllBytes(path, data.Take(length).ToArray());
				board.entry.files[fieldName] = path;
				EntryRecord stored = Server.State.leaderboard.FirstOrDefault(e => e.id == board.entry.id);
				if (stored != null) stored.files[fieldName] = path;
				Server.Save();
				Core.Answer(actionId, true, new Error(), path, Actions.UploadFile);
			}, e => Core.Answer(actionId, false, e, null, Actions.UploadFile));
		}

		public static void WelderexLeadersBoardGetById(string id, int queryKind, int actionId)
		{
			Host.Later(() =>
			{
				EntryRecord found = Server.Reachable ? Server.State.leaderboard.FirstOrDefault(e => e.id == id) : null;
				Error error = !Server.Reachable ? Server.Unreachable : new Error { Id = 404, Message = "No entry " + id };
				if (found == null) welderexObjectFinished(actionId, 0, error.Id, error.Message, IntPtr.Zero);
				else welderexObjectFinished(actionId, 1, 0, null, AndroidJNI.Raw(Wrap(found)));
			});
		}

		public static void WelderexLeadersBoardGetArrayWithQuery(WelderexQuery query, int queryKind, int actionId)
		{
			ArrayAnswer(actionId, () => Entries(query));
		}

		public static JavaList WelderexLeadersBoardGetArrayWithQuerySync(WelderexQuery query, int queryKind)
		{
			return Server.Reachable ? Entries(query) : null;
		}

		/// <summary>Fills the local cache with the entries, then runs the SQL as given on it.</summary>
		public static void WelderexLeadersBoardGetLocalArrayWithRawSqlQuery(string rawQuery, int actionId)
		{
			ArrayAnswer(actionId, () =>
			{
				string file = Path.Combine(Application.persistentDataPath, "leadersboard-cache.db");
				using (var connection = new SqliteConnection("Data Source=" + file + ";Pooling=False"))
				{
					connection.Open();
					Execute(connection, "CREATE TABLE IF NOT EXISTS LeadersBoard (LeadersBoardID TEXT PRIMARY KEY, LeadersBoardScore INTEGER, LeadersBoardForeignKey TEXT, LeadersBoardLastUpdate REAL)");
					Execute(connection, "DELETE FROM LeadersBoard");
					foreach (EntryRecord e in Server.State.leaderboard)
					{
						var insert = connection.CreateCommand();
						insert.CommandText = "INSERT INTO LeadersBoard VALUES ($id, $score, $user, $update)";
						insert.Parameters.AddWithValue("$id", e.id);
						insert.Parameters.AddWithValue("$score", e.score);
						insert.Parameters.AddWithValue("$user", (object)e.user ?? DBNull.Value);
						insert.Parameters.AddWithValue("$update", e.lastUpdate);
						insert.ExecuteNonQuery();
					}
					var ids = new List<string>();
					var query = connection.CreateCommand();
					query.CommandText = rawQuery;
					using (var reader = query.ExecuteReader())
						while (reader.Read()) ids.Add(reader.GetString(reader.GetOrdinal("LeadersBoardID")));
					return new JavaList(ids.Select(id => (object)Wrap(Server.State.leaderboard.First(e => e.id == id))));
				}
			});
		}

		static void Execute(SqliteConnection connection, string sql)
		{
			var command = connection.CreateCommand();
			command.CommandText = sql;
			command.ExecuteNonQuery();
		}
	}
}
