// Stand-in for the Android billing SDK's Java class com.obritra.sdk.U3dPlugin, which UnityCallSDK
// reaches through AndroidJavaClass. It answers pay mode ("0") for every item and no purchase is paid:
// every request is answered "106" (not bought). Only a test's own call may change these answers.
using System.Collections.Generic;
using UnityEngine;

namespace com.obritra.sdk {

	public static class U3dPlugin {
		static readonly Dictionary<string, string> modes = new Dictionary<string, string>();
		static readonly HashSet<string> paid = new HashSet<string>();
		// The items asked for, purchases and reissues, for tests to read.
		public static readonly List<string> requests = new List<string>();

		// For tests: the SDK mode of an item, or a purchase of it that the player pays for.
		public static void SetMode(string item, string mode) {
			modes[item] = mode;
		}

		public static void Pay(string item) {
			paid.Add(item);
		}

		public static void Clear() {
			modes.Clear();
			paid.Clear();
			requests.Clear();
		}

		public static string U3dCallIOSBackString(string funcName, string param1, string param2) {
			string mode;
			return modes.TryGetValue(funcName, out mode) ? mode : "0";
		}

		// The answer comes back as UnitySendMessage("UnityCallSDK", "SDKCallU3D", item) does: on the next frame.
		public static void U3dCallIOS(string funcName, string param1, string param2) {
			requests.Add(funcName);
			string answer = paid.Remove(funcName) ? funcName : "106";
			Engine.Post(() => GameObject.Find("UnityCallSDK").SendMessage("SDKCallU3D", answer));
		}

		// Nothing was bought that was not delivered: nothing to reissue.
		public static void U3dCallSDKReissueProp(string funcName, string param1, string param2) {
			requests.Add(funcName);
		}
	}
}
