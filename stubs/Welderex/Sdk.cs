// Stand-in for the missing part of the game's SDK: start-up, session, action callbacks, the user,
// the store (IAP), queries and the file cache. Answers come on a later frame, on the main thread.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

namespace Welderex
{
	public static class Manager
	{
		public delegate void CallbackInitialize(bool success, Error error);

		public static IEnumerator initWelderex(CallbackInitialize callback)
		{
			yield return null;
			if (Server.Reachable) callback(true, new Error());
			else callback(false, Server.Unreachable);
		}

		/// <summary>Ends the session and quits.</summary>
		public static void Stop()
		{
			Session.SessionEnd();
			Application.Quit();
		}
	}

	public static class Session
	{
		public static void SessionPause() { Debug.Log("session paused"); }
		public static void SessionEnd() { Debug.Log("session ended"); }
	}

	public static class Core
	{
		public static int currentCallbackID = 1;
		static readonly Dictionary<int, Action> callbacks = new Dictionary<int, Action>();

		public static void setActionCallback(Action action, int uniqueActionID) { callbacks[uniqueActionID] = action; }

		/// <summary>The server's time in milliseconds, or -1 when it can't be reached.</summary>
		public static long GetServerTime() { return Server.Reachable ? (long)Server.Now() : -1; }

		internal static int Register(Action action)
		{
			int id = currentCallbackID++;
			setActionCallback(action, id);
			return id;
		}

		/// <summary>Answers the action with this ID; its callback is found by the ID.</summary>
		internal static void Answer(int id, bool success, Error error, string itemID, Actions kind)
		{
			if (!callbacks.TryGetValue(id, out Action callback)) return;
			callbacks.Remove(id);
			if (callback != null) callback(success, error, itemID, kind);
		}

		/// <summary>Registers the callback, then does the work on the server on a later frame and answers.</summary>
		internal static void Act(Action callback, Actions kind, Func<Error?> work)
		{
			int id = Register(callback);
			Server.Request(() =>
			{
				Error? failure = work();
				Server.Save();
				Answer(id, failure == null, failure ?? new Error(), "", kind);
			}, e => Answer(id, false, e, "", kind));
		}
	}

	public class User
	{
		public delegate void FBFriendsAction(bool success, Error error, FBFriendArray friendsPtrArray, Actions action);

		public struct FBFriendArray
		{
			public int ArraySize;
			internal FBFriend[] friends;
		}

		public class FBFriend
		{
			public string FirstName, LastName, Picture;
			public User UserObj;
		}

		public static List<FBFriend> FBFriends = new List<FBFriend>();
		static User current;

		public AndroidJavaObject innerUserJavaObject;
		internal readonly UserRecord record;

		public User(IntPtr userPtr)
		{
			innerUserJavaObject = new AndroidJavaObject(userPtr);
			record = (UserRecord)AndroidJNI.Object(userPtr);
		}
		internal User(UserRecord record) : this(AndroidJNI.Raw(record)) { }

		internal static void Forget() { current = null; FBFriends = new List<FBFriend>(); }

		/// <summary>Always the same object: the player's profile as the device knows it.</summary>
		public static User GetCurrentUser()
		{
			ServerState s = Server.State;
			return current ?? (current = new User(s.player.Copy()));
		}

		internal void Refresh(UserRecord from)
		{
			record.firstName = from.firstName; record.lastName = from.lastName; record.facebook = from.facebook;
			record.image = from.image; record.balance = from.balance; record.saveMeKeys = from.saveMeKeys;
			record.goods = new Dictionary<string, int>(from.goods);
		}

		public int UserScore { get { return record.score; } set { record.score = value; } }
		public int UserSaveMeKeys { get { return record.saveMeKeys; } }
		public bool UserIsRegisteredFacebook { get { return record.facebook; } }
		public string UserFirstName { get { return record.firstName; } }
		public string UserLastName { get { return record.lastName; } }
		public string UserImage { get { return record.image; } }

		/// <summary>Saves the profile's score and names on the server.</summary>
		public void Save(Action action)
		{
			UserRecord mine = record;
			Core.Act(action, Actions.SaveForCurrentUser, () =>
			{
				UserRecord stored = Server.FindUser(mine.id);
				stored.score = mine.score;
				return null;
			});
		}

		/// <summary>Sign-in stand-in: registers the player with the data file's account.</summary>
		public static void FacebookLogin(Action action)
		{
			User me = GetCurrentUser();
			Core.Act(action, Actions.LoginWithFacebook, () =>
			{
				ServerState s = Server.State;
				s.player.facebook = true;
				s.player.firstName = s.facebookAccount.firstName;
				s.player.lastName = s.facebookAccount.lastName;
				s.player.image = s.facebookAccount.image;
				me.Refresh(s.player);
				return null;
			});
		}

		/// <summary>The account's friends, with a game account (UserObj) where they have one.</summary>
		public static void FacebookFindFriends(FBFriendsAction callback)
		{
			Server.Request(() =>
			{
				ServerState s = Server.State;
				if (!s.player.facebook) { callback(false, new Error { Id = 401, Message = "Not signed in" }, new FBFriendArray(), Actions.FacebookFriends); return; }
				FBFriend[] friends = s.facebookAccount.friends.Select(f =>
				{
					UserRecord account = f.userId == null ? null : Server.FindUser(f.userId);
					return new FBFriend { FirstName = f.firstName, LastName = f.lastName, Picture = f.image, UserObj = account == null ? null : new User(account.Copy()) };
				}).ToArray();
				callback(true, new Error(), new FBFriendArray { ArraySize = friends.Length, friends = friends }, Actions.FacebookFriends);
			}, e => callback(false, e, new FBFriendArray(), Actions.FacebookFriends));
		}

		public static IEnumerator GetFacebookFriendsIEnumerator(FBFriendArray friendArray)
		{
			FBFriends = (friendArray.friends ?? new FBFriend[0]).ToList();
			yield return null;
		}
	}

	public enum VirtualGoodType { All = 0, Consumable = 1, Upgrade = 2 }

	public class VirtualGoodCategory
	{
		public string VirtualGoodCategoryName;
	}

	public class VirtualGood
	{
		public delegate void GetVirtualGoodArrayFinished(bool success, Error error, VirtualGoodArray virtualGoodPtr);

		public struct VirtualGoodArray
		{
			public int ArraySize;
			internal VirtualGood[] goods;
		}

		public string VirtualGoodID;
		public int VirtualGoodMainCurrency;
		public VirtualGoodCategory VirtualGoodMainCategory;
		internal int keys;

		public static VirtualGood[] GetVirtualGoodArray(VirtualGoodArray array) { return array.goods ?? new VirtualGood[0]; }

		internal static VirtualGood[] Catalog(ServerState s)
		{
			var goods = new List<VirtualGood>();
			foreach (var upgrade in s.upgrades)
				for (int level = 0; level < upgrade.Value.Count; level++)
					goods.Add(new VirtualGood { VirtualGoodID = upgrade.Key + (level + 1), VirtualGoodMainCurrency = upgrade.Value[level], VirtualGoodMainCategory = new VirtualGoodCategory { VirtualGoodCategoryName = upgrade.Key } });
			goods.Add(new VirtualGood { VirtualGoodID = "SaveMeKeys", keys = s.lifeSaverKeys, VirtualGoodMainCategory = new VirtualGoodCategory { VirtualGoodCategoryName = "Life Savers" } });
			return goods.ToArray();
		}
	}

	public class VirtualCurrency
	{
		public delegate void GetVirtualCurrencyArrayFinished(bool success, Error error, VirtualCurrencyArray virtualCurrencyPtr);

		public struct VirtualCurrencyArray
		{
			public int ArraySize;
			internal VirtualCurrency[] currencies;
		}

		public string VirtualCurrencyTitle;
		internal int coins;

		public static VirtualCurrency[] GetVirtualCurrencyArray(VirtualCurrencyArray array) { return array.currencies ?? new VirtualCurrency[0]; }
	}

	public static class IAP
	{
		static Error NotApproved { get { return new Error { Id = (int)Errors.PurchaseNotApproved, Message = "The purchase was not approved" }; } }

		public static int GetCurrentUserMainBalance() { return User.GetCurrentUser().record.balance; }

		static Error? ChangePlayer(Func<UserRecord, Error?> change)
		{
			Error? failure = change(Server.State.player);
			User.GetCurrentUser().Refresh(Server.State.player);
			return failure;
		}

		public static void GiveCurrency(int amount, Currency currency, Action action)
		{
			Core.Act(action, Actions.DoIapAction, () => ChangePlayer(p => { p.balance += amount; return null; }));
		}

		/// <summary>Takes the price from the balance when it suffices, and fails otherwise.</summary>
		public static void BuyVirtualGood(VirtualGood good, int quantity, Currency currency, Action action)
		{
			Core.Act(action, Actions.DoIapAction, () => ChangePlayer(p =>
			{
				int price = good.VirtualGoodMainCurrency * quantity;
				if (p.balance < price) return new Error { Id = 402, Message = "Not enough coins" };
				p.balance -= price;
				p.goods[good.VirtualGoodID] = (p.goods.TryGetValue(good.VirtualGoodID, out int n) ? n : 0) + quantity;
				return null;
			}));
		}

		/// <summary>Goes through billing; then the pack's coins are added.</summary>
		public static void BuyVirtualCurrency(VirtualCurrency currency, Action action)
		{
			Core.Act(action, Actions.DoIapAction, () => ChangePlayer(p =>
			{
				if (!Billing.Approve()) return NotApproved;
				p.balance += currency.coins;
				return null;
			}));
		}

		/// <summary>Goes through billing; then the good's keys are added.</summary>
		public static void BuyWithRealMoney(VirtualGood good, Action action)
		{
			Core.Act(action, Actions.DoIapAction, () => ChangePlayer(p =>
			{
				if (!Billing.Approve()) return NotApproved;
				p.saveMeKeys += good.keys;
				return null;
			}));
		}

		public static void GetVirtualCurrencies(VirtualCurrency.GetVirtualCurrencyArrayFinished callback)
		{
			Server.Request(() =>
			{
				VirtualCurrency[] list = Server.State.currencies.Select(c => new VirtualCurrency { VirtualCurrencyTitle = c.title, coins = c.coins }).ToArray();
				callback(true, new Error(), new VirtualCurrency.VirtualCurrencyArray { ArraySize = list.Length, currencies = list });
			}, e => callback(false, e, new VirtualCurrency.VirtualCurrencyArray()));
		}

		public static void GetVirtualGoods(VirtualGoodType type, VirtualGood.GetVirtualGoodArrayFinished callback)
		{
			Server.Request(() =>
			{
				VirtualGood[] list = VirtualGood.Catalog(Server.State);
				callback(true, new Error(), new VirtualGood.VirtualGoodArray { ArraySize = list.Length, goods = list });
			}, e => callback(false, e, new VirtualGood.VirtualGoodArray()));
		}
	}

	public enum QueryKind { Remote = 0, Local = 1 }

	public enum Fields { LeadersBoardScore = 1, LeadersBoardFile = 2 }

	/// <summary>A query; with no conditions it matches every entry.</summary>
	public class Query
	{
		public AndroidJavaObject innerQueryJavaObject = new AndroidJavaObject("com.welderexunity.Unity.WelderexQuery");
	}

	public static class FileCache
	{
		public delegate void GetFileData(bool success, Error error, ByteArray data);

		public struct ByteArray
		{
			public int ArraySize;
			internal byte[] bytes;
		}

		static readonly Dictionary<string, byte[]> cache = new Dictionary<string, byte[]>();

		/// <summary>Reads the picture at the address (a path below the data file's folder) and keeps it.</summary>
		public static void GetCachedImage(string url, GetFileData callback)
		{
			Host.Later(() =>
			{
				string path = Path.Combine(Server.DataFolder, url);
				if (!cache.ContainsKey(url) && File.Exists(path)) cache[url] = File.ReadAllBytes(path);
				if (cache.TryGetValue(url, out byte[] bytes)) callback(true, new Error(), new ByteArray { ArraySize = bytes.Length, bytes = bytes });
				else callback(false, new Error { Id = 404, Message = "No file at " + url }, new ByteArray());
			});
		}

		public static byte[] GetByteArray(ByteArray data) { return data.bytes ?? new byte[0]; }
	}
}
