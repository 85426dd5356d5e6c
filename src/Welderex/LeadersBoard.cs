using System;
using System.Runtime.InteropServices;
using Welderex;
using UnityEngine;
namespace Welderex
{
	/// <summary>
	/// data structure represent a leaders board
	/// has all the functionality to save, update and delete a leaders board object
	/// holds a pointer to the inner leaders board java/c object
	/// </summary>
	public class LeadersBoard
	{
		/// <summary>
		/// Called when a single-entry fetch finishes; it is matched to its request by the action
		/// ID.
		/// </summary>
		public delegate void GetLeadersBoardFinished (bool success, Error error, IntPtr leadersBoardPtr);
		/// <summary>
		/// Called when an array fetch finishes; the result is turned into entries with
		/// GetLeadersBoardArray.
		/// </summary>
		public delegate void GetLeadersBoardArrayFinished (bool success, Error error, LeadersBoardArray leadersBoardArrayPtr);

		/// <summary>
		/// structure that conatains a c pointer to a array of leaders boards and the array size
		/// </summary>
		public struct LeadersBoardArray
		{
			/// <summary>
			/// Number of elements in the list that Array points to.
			/// </summary>
			public int ArraySize;
			public IntPtr Array;

		}

		[DllImport("Welderex", EntryPoint = "setGetObjectFinished")]
		public static extern void setGetObjectFinished (GetLeadersBoardFinished callback, int uniqueActionID);

		[DllImport("Welderex", EntryPoint = "setGetObjectArrayFinished")]
		public static extern void setGetObjectArrayFinished (GetLeadersBoardArrayFinished callback, int uniqueActionID);

		// The native side holds only a function pointer, so each callback is kept here until it is
		// called.
		private static System.Collections.Generic.Dictionary<int, Delegate> pendingCallbacks = new System.Collections.Generic.Dictionary<int, Delegate> ();

		//the android java object
		private static AndroidJavaClass javaUnityWelderexLeadersBoard;
		//the java object inside the c++ object
		public AndroidJavaObject innerLeadersBoardJavaObject;
		//the c/c++ pointer
		public IntPtr innerLeadersBoard;


		/// <summary>
		/// makes a sdk leaders board with a given pointer
		/// </summary>
		/// <param name="leadersBoardPtr">Leaders board ptr.</param>
		public LeadersBoard (IntPtr leadersBoardPtr)
		{
			innerLeadersBoard = leadersBoardPtr;
				// The Java helper class is looked up once and shared by all instances and static
				// calls.
				if (javaUnityWelderexLeadersBoard == null) {
				javaUnityWelderexLeadersBoard = new AndroidJavaClass ("com.welderexunity.Unity.WelderexLeadersBoard");
				}
			if( innerLeadersBoardJavaObject == null)
			{
				innerLeadersBoardJavaObject = new AndroidJavaObject(innerLeadersBoard);
			}

		}
		/// <summary>
		/// makes a sdk leaders board with a given pointer and with a java object
		/// </summary>
		/// <param name="leadersBoardPtr">Leaders board ptr.</param>
		/// <param name="leadersBoardJavaObject">Leaders board java object.</param>
		public LeadersBoard (IntPtr leadersBoardPtr, AndroidJavaObject leadersBoardJavaObject)
		{
			innerLeadersBoard = leadersBoardPtr;
			// The given Java object is used as is and is expected to wrap the same object as the
			// pointer.
			innerLeadersBoardJavaObject = leadersBoardJavaObject;
			if (javaUnityWelderexLeadersBoard == null) {
				javaUnityWelderexLeadersBoard = new AndroidJavaClass ("com.welderexunity.Unity.WelderexLeadersBoard");
			}
		}
		/// <summary>
		/// makes a new sdk leaders board
		/// </summary>
		public LeadersBoard ()
		{
			if (javaUnityWelderexLeadersBoard == null) {
				javaUnityWelderexLeadersBoard = new AndroidJavaClass ("com.welderexunity.Unity.WelderexLeadersBoard");
			}
			innerLeadersBoardJavaObject = new AndroidJavaObject("com.welderex.LeadersBoard.LeadersBoard");
			// The raw pointer belongs to the Java object created just above and is only valid
			// while that object is alive.
			innerLeadersBoard = innerLeadersBoardJavaObject.GetRawObject ();
		}

		/// <summary>
		/// makes a array of leaders boards by the given leaders boards pointer array
		/// </summary>
		/// <returns>The leaders board array.</returns>
		/// <param name="leadersBoardArray">Leaders board array.</param>
		public static LeadersBoard[] GetLeadersBoardArray (LeadersBoardArray leadersBoardArray)
		{
			// ArraySize decides the length; with a size of zero the result is an empty array.
			LeadersBoard[] leadersBoardArrayToReturn = new LeadersBoard[leadersBoardArray.ArraySize];
			// Array is treated as a Java list whose elements are read with "get".
			AndroidJavaObject innerLeadersBoardArray = new AndroidJavaObject (leadersBoardArray.Array);
			for (int i = 0; i < leadersBoardArray.ArraySize; i++) {
				AndroidJavaObject innerLeadersBoardJavaObject = innerLeadersBoardArray.Call<AndroidJavaObject> ("get", i); 
				// The entry keeps the element's own Java object, whose reference lives as long as it
				// does, so no global reference is taken that nothing would delete.
				leadersBoardArrayToReturn [i] = new LeadersBoard (innerLeadersBoardJavaObject.GetRawObject (), innerLeadersBoardJavaObject);

			}
			return leadersBoardArrayToReturn;
		}
		/// <summary>
		/// gets the leaders board id
		/// </summary>
		/// <value>The leaders board id.</value>
		public string LeadersBoardID{
			get {
				return javaUnityWelderexLeadersBoard.CallStatic<string> ("WelderexLeadersBoardGetLeadersBoardID", innerLeadersBoardJavaObject);
			}
			set {
				javaUnityWelderexLeadersBoard.CallStatic ("WelderexLeadersBoardSetLeadersBoardID", innerLeadersBoardJavaObject, value);
			}
		}
		/// <summary>
		/// gets the date of the last update
		/// </summary>
		/// <value>The date time.</value>
		public DateTime LeadersBoardLastUpdate{
			get {
				// The backend reports the last update as milliseconds since the Unix epoch in UTC;
				// for example 1500 becomes 1970-01-01 00:00:01.500 UTC.
				return DateTime.UnixEpoch.AddMilliseconds(javaUnityWelderexLeadersBoard.CallStatic<double> ("WelderexLeadersBoardGetLeadersBoardLastUpdate", innerLeadersBoardJavaObject));
			}
		}
		/// <summary>
		/// gets the score of leaders board
		/// </summary>
		/// <value>The score.</value>
		public int LeadersBoardScore{
			get {
				return javaUnityWelderexLeadersBoard.CallStatic<int> ("WelderexLeadersBoardGetLeadersBoardScore", innerLeadersBoardJavaObject);
			}
			set {
				javaUnityWelderexLeadersBoard.CallStatic ("WelderexLeadersBoardSetLeadersBoardScore", innerLeadersBoardJavaObject, value);
			}
		}
		/// <summary>
		/// gets the foreign key user of the leaders board.
		/// </summary>
		/// <value>The foreign key user.</value>
		public User LeadersBoardForeignKey{
			get {
				// Each read builds a new User around a new global reference to the owning user
				// object.
				return new User(AndroidJNI.NewGlobalRef(javaUnityWelderexLeadersBoard.CallStatic<AndroidJavaObject> ("WelderexLeadersBoardGetLeadersBoardForeignKey", innerLeadersBoardJavaObject).GetRawObject()));
			}
			set {
				// The value must not be null, since its inner Java object is read directly.
				javaUnityWelderexLeadersBoard.CallStatic ("WelderexLeadersBoardSetLeadersBoardForeignKey", innerLeadersBoardJavaObject, value.innerUserJavaObject);
			}
		}
		/// <summary>
		/// saves the leaders board.
		/// </summary>
		/// <param name="action">Action.</param>
		public void Save (Action action)
		{
			// Static and instance entry points repeat this check because any of them may run
			// before a constructor has set up the helper class.
			if (javaUnityWelderexLeadersBoard == null) {
				javaUnityWelderexLeadersBoard = new AndroidJavaClass ("com.welderexunity.Unity.WelderexLeadersBoard");
			}
			// Each async call takes the current ID and then advances the counter, so consecutive
			// calls get distinct IDs that route the completion to the right callback.
			int tempID = Core.currentCallbackID;
			Core.currentCallbackID++;
			// The callback is registered before the Java call starts, so the completion can always
			// find it under this ID.
			Core.setActionCallback (action, tempID);
			javaUnityWelderexLeadersBoard.CallStatic ("WelderexLeadersBoardSaveWithBlock", innerLeadersBoardJavaObject, tempID);
		}
		/// <summary>
		/// increases a specified field for a specified value for an integer value
		/// </summary>
		/// <param name="field">Field.</param>
		/// <param name="val">Value.</param>
		public void IncreaseField (Fields field, int val)
		{
			if (javaUnityWelderexLeadersBoard == null) {
				javaUnityWelderexLeadersBoard = new AndroidJavaClass ("com.welderexunity.Unity.WelderexLeadersBoard");
			}
			// Passes both the numeric field value and the enum name for the same field.
			javaUnityWelderexLeadersBoard.CallStatic ("WelderexLeadersBoardIncreaseFieldInt", innerLeadersBoardJavaObject, (int)field, field.ToString(), val);
		}
		/// <summary>
		/// increases a specified field for a specified value for a float value
		/// </summary>
		/// <param name="field">Field.</param>
		/// <param name="val">Value.</param>
		public void IncreaseField (Fields field, float val)
		{
			if (javaUnityWelderexLeadersBoard == null) {
				javaUnityWelderexLeadersBoard = new AndroidJavaClass ("com.welderexunity.Unity.WelderexLeadersBoard");
			}
			javaUnityWelderexLeadersBoard.CallStatic ("WelderexLeadersBoardIncreaseFieldFloat", innerLeadersBoardJavaObject, (int)field, field.ToString(),  val);
		}
		/// <summary>
		/// deletes the leaders board
		/// </summary>
		/// <param name="action">Action.</param>
		public void Delete (Action action)
		{
			if (javaUnityWelderexLeadersBoard == null) {
				javaUnityWelderexLeadersBoard = new AndroidJavaClass ("com.welderexunity.Unity.WelderexLeadersBoard");
			}
			int tempID = Core.currentCallbackID;
			Core.currentCallbackID++;
			Core.setActionCallback (action, tempID);
			javaUnityWelderexLeadersBoard.CallStatic ("WelderexLeadersBoardDeleteWithBlock", innerLeadersBoardJavaObject, tempID);
		}
		/// <summary>
		/// uploads a file to the leaders board
		/// </summary>
		/// <param name="data">Data.</param>
		/// <param name="field">Field.</param>
		/// <param name="fileType">File type.</param>
		/// <param name="extension">Extension.</param>
		/// <param name="action">Action.</param>
		public void UploadFile (byte[] data, Fields field, AMAZON_FILE_TYPES fileType, string extension, Action action)
		{
			if (javaUnityWelderexLeadersBoard == null) {
				javaUnityWelderexLeadersBoard = new AndroidJavaClass ("com.welderexunity.Unity.WelderexLeadersBoard");
			}
			int tempID = Core.currentCallbackID;
			Core.currentCallbackID++;
			Core.setActionCallback (action, tempID);
			// Data must not be null; its length is passed separately alongside the bytes.
			javaUnityWelderexLeadersBoard.CallStatic ("WelderexLeadersBoardUploadFile", innerLeadersBoardJavaObject, (int)field, field.ToString(), data, data.Length, (int)fileType, extension, tempID);
		}
		/// <summary>
		/// gets by id.
		/// </summary>
		/// <param name="id">Identifier.</param>
		/// <param name="queryKind">Query kind.</param>
		/// <param name="callback">Callback.</param>
		public static void GetById (string id, QueryKind queryKind, GetLeadersBoardFinished callback)
		{
			if (javaUnityWelderexLeadersBoard == null) {
				javaUnityWelderexLeadersBoard = new AndroidJavaClass ("com.welderexunity.Unity.WelderexLeadersBoard");
			}
			int tempID = Core.currentCallbackID;
			Core.currentCallbackID++;
			// The native side keys the callback by this ID, so it must be registered before the
			// request is sent.
			GetLeadersBoardFinished keptCallback = (success, error, leadersBoardPtr) => { pendingCallbacks.Remove (tempID); callback (success, error, leadersBoardPtr); };
			pendingCallbacks [tempID] = keptCallback;
			setGetObjectFinished (keptCallback, tempID);
			javaUnityWelderexLeadersBoard.CallStatic ("WelderexLeadersBoardGetById", id, (int)queryKind, tempID);
		}
		/// <summary>
		/// gets leaders boards by query.
		/// </summary>
		/// <param name="query">Query.</param>
		/// <param name="queryKind">Query kind.</param>
		/// <param name="callback">Callback.</param>
		public static void GetArrayWithQuery (Query query, QueryKind queryKind, GetLeadersBoardArrayFinished callback)
		{
			if (javaUnityWelderexLeadersBoard == null) {
				javaUnityWelderexLeadersBoard = new AndroidJavaClass ("com.welderexunity.Unity.WelderexLeadersBoard");
			}
			int tempID = Core.currentCallbackID;
			Core.currentCallbackID++;
			GetLeadersBoardArrayFinished keptCallback = (success, error, array) => { pendingCallbacks.Remove (tempID); callback (success, error, array); };
			pendingCallbacks [tempID] = keptCallback;
			setGetObjectArrayFinished (keptCallback, tempID);
			javaUnityWelderexLeadersBoard.CallStatic ("WelderexLeadersBoardGetArrayWithQuery", query.innerQueryJavaObject, (int)queryKind, tempID);
		}

		/// <summary>
		/// gets the local array with raw sql query.
		/// </summary>
		/// <param name="rawQuery">Raw query.</param>
		/// <param name="callback">Callback.</param>
		public static void GetLocalArrayWithRawSqlQuery (string rawQuery, GetLeadersBoardArrayFinished callback)
		{
			if (javaUnityWelderexLeadersBoard == null) {
				javaUnityWelderexLeadersBoard = new AndroidJavaClass ("com.welderexunity.Unity.WelderexLeadersBoard");
			}
			int tempID = Core.currentCallbackID;
			Core.currentCallbackID++;
			GetLeadersBoardArrayFinished keptCallback = (success, error, array) => { pendingCallbacks.Remove (tempID); callback (success, error, array); };
			pendingCallbacks [tempID] = keptCallback;
			setGetObjectArrayFinished (keptCallback, tempID);
			javaUnityWelderexLeadersBoard.CallStatic ("WelderexLeadersBoardGetLocalArrayWithRawSqlQuery", rawQuery, tempID);
		}
		/// <summary>
		/// gets the array with query synchronize.
		/// </summary>
		/// <returns>The array with query sync.</returns>
		/// <param name="query">Query.</param>
		/// <param name="queryKind">Query kind.</param>
		public static LeadersBoard[] GetArrayWithQuerySync (Query query, QueryKind queryKind)
		{
			if (javaUnityWelderexLeadersBoard == null) {
				javaUnityWelderexLeadersBoard = new AndroidJavaClass ("com.welderexunity.Unity.WelderexLeadersBoard");
			}
			AndroidJavaObject innerLeadersBoardArray = javaUnityWelderexLeadersBoard.CallStatic<AndroidJavaObject> ("WelderexLeadersBoardGetArrayWithQuerySync", query.innerQueryJavaObject, (int)queryKind);
			LeadersBoard[] leadersBoardArrayToReturn;
			// A null result from Java yields an empty array, so callers never get null back.
			if (innerLeadersBoardArray == null) {
				leadersBoardArrayToReturn = new LeadersBoard[0];
			} else {
				int size = innerLeadersBoardArray.Call<int> ("size"); 
				leadersBoardArrayToReturn = new LeadersBoard[size];
				for (int i = 0; i < size; i++) {
					AndroidJavaObject innerLeadersBoardJavaObject = innerLeadersBoardArray.Call<AndroidJavaObject> ("get", i); 
					// The entry keeps the element's own Java object, so no global reference is taken.
					leadersBoardArrayToReturn [i] = new LeadersBoard (innerLeadersBoardJavaObject.GetRawObject (), innerLeadersBoardJavaObject);
				}
			}

			return leadersBoardArrayToReturn;
		}

	}
}
