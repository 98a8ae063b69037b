// Stand-in for the Unity engine's Android bridge (AndroidJavaClass, AndroidJavaObject): UnityPlayer.currentActivity plays the Java side of the game's app and its carrier SDKs; billing answers unpaid.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		/// <summary>One call the game made into Java.</summary>
		public class JavaCall
		{
			public string Method;
			public object[] Args;
			public override string ToString() { return Method + "(" + string.Join(",", Args) + ")"; }
		}

		/// <summary>Every Call made on the activity, in order. Tests read and clear it.</summary>
		public static readonly List<JavaCall> Calls = new List<JavaCall>();

		/// <summary>A pay call answers paid only while a test's own call sets this. Default unpaid.</summary>
		public static bool AnswerPaid;

		/// <summary>
		/// The feature ids the channel's Java side lists (GetXxWanOpenId answers this). Default null: the setting
		/// GAME_OPEN_IDS, else a plain Mobile channel's list: 1 (the pay tips) and 31-34 (the packs' buy buttons), not
		/// 21-24 (which hide the packs).
		/// </summary>
		public static string OpenIds;

		// The pay codes the carriers hold for the app: MobilePay's table, and SDK's codes for MM (order), Wo and Telecom.
		static readonly string[] MobileCodes = { "<MOBILE_PAYCODE_01>", "<MOBILE_PAYCODE_02>", "<MOBILE_PAYCODE_03>",
			"<MOBILE_PAYCODE_04>", "<MOBILE_PAYCODE_05>", "<MOBILE_PAYCODE_06>", "<MOBILE_PAYCODE_07>", "<MOBILE_PAYCODE_08>",
			"<MOBILE_PAYCODE_09>", "<MOBILE_PAYCODE_10>", "<MOBILE_PAYCODE_11>", "<MOBILE_PAYCODE_12>" };
		static readonly string[] MmCodes = { "<MM_PAYCODE_10>", "1", "2", "3", "4", "5", "6", "7", "8" };
		static readonly string[] CarrierCodes = { "<CARRIER_PAYCODE_10>", "2", "3", "4", "5", "6", "7", "8", "9" };

		/// <summary>The channel id the app was built for: GAME_CHANNEL_ID, default "Mobile" (Mobile carrier billing).</summary>
		public static string ChannelId
		{
			get
			{
				string id = Environment.GetEnvironmentVariable("GAME_CHANNEL_ID");
				return string.IsNullOrEmpty(id) ? "Mobile" : id;
			}
		}

		// The objects and methods the app's Java code answers to with UnityPlayer.UnitySendMessage.
		const string SdkObject = "SdkMgr";
		const string OldSdkObject = "SDK";
		const string ZipperObject = "AndroidZipper";

		readonly string m_Name;

		public AndroidJavaObject(string className) { m_Name = className; }

		public FieldType GetStatic<FieldType>(string fieldName)
		{
			if (m_Name == "com.unity3d.player.UnityPlayer" && fieldName == "currentActivity" && typeof(FieldType) == typeof(AndroidJavaObject))
				return (FieldType)(object)new AndroidJavaObject("currentActivity");
			throw new InvalidOperationException("no Java static field " + m_Name + "." + fieldName);
		}

		public void Call(string methodName, params object[] args)
		{
			Record(methodName, args);
			switch (methodName)
			{
				case "MobilePay":
					// (paycode, money in fen)
					UnitySendMessage(SdkObject, Paid(MobileCodes, args) ? "PaySuccess" : "PayFailed", Arg(args, 0));
					break;
				case "order":
					UnitySendMessage(OldSdkObject, Paid(MmCodes, args) ? "MMfinished" : "Orderfailed", Arg(args, 0));
					break;
				case "DianxinPay":
					UnitySendMessage(OldSdkObject, Paid(CarrierCodes, args) ? "DXfinished" : "Orderfailed", Arg(args, 0));
					break;
				case "WoPay":
					UnitySendMessage(OldSdkObject, Paid(CarrierCodes, args) ? "Wofinished" : "Orderfailed", Arg(args, 0));
					break;
				case "Exit":
					// The SDK's exit dialog, confirmed.
					UnitySendMessage(SdkObject, "ExitGame", string.Empty);
					break;
				case "LoginQiKu":
					UnitySendMessage(SdkObject, "LoginQiKuSuccess", string.Empty);
					break;
				case "unZipAtAssets":
					UnzipAtAssets(Arg(args, 0), Arg(args, 1));
					break;
				default:
					// Init, MobileInit, InitDX, WoInit, Clean, MoreGame, UpdateKuGouRole: nothing to answer.
					break;
			}
		}

		public ReturnType Call<ReturnType>(string methodName, params object[] args)
		{
			Record(methodName, args);
			object result = null;
			switch (methodName)
			{
				case "GetXXChannleId":
					result = ChannelId;
					break;
				case "GetXxWanOpenId":
					result = OpenIds ?? Environment.GetEnvironmentVariable("GAME_OPEN_IDS") ?? "1,31,32,33,34";
					break;
			}
			return (ReturnType)result;
		}

		// A new launch: unpaid and no calls yet (a test's OpenIds stay, as the device's app does).
		internal static void Reset()
		{
			AnswerPaid = false;
			Calls.Clear();
		}

		public void Dispose() { }

		static void Record(string methodName, object[] args)
		{
			Calls.Add(new JavaCall { Method = methodName, Args = args ?? new object[0] });
		}

		// Paid only while a test says so, and only for a pay code the carrier holds (it answers failed for any other).
		static bool Paid(string[] known, object[] args)
		{
			return AnswerPaid && Array.IndexOf(known, Arg(args, 0)) >= 0;
		}

		static string Arg(object[] args, int i)
		{
			return args != null && args.Length > i && args[i] != null ? args[i].ToString() : string.Empty;
		}

		static void UnitySendMessage(string objectName, string methodName, string arg)
		{
			GameObject go = GameObject.Find(objectName);
			if (go == null)
			{
				Debug.Log("UnitySendMessage: no object " + objectName + " for " + methodName);
				return;
			}
			go.SendMessage(methodName, arg);
		}

		// The APK's assets are Assets/StreamingAssets; progress goes back as "progress,size,total".
		static void UnzipAtAssets(string fileName, string destination)
		{
			string zipPath = Path.Combine(Application.dataPath, "StreamingAssets", fileName);
			long total = 0, done = 0;
			using (ZipArchive zip = ZipFile.OpenRead(zipPath))
			{
				foreach (ZipArchiveEntry e in zip.Entries) total += e.Length;
				foreach (ZipArchiveEntry e in zip.Entries)
				{
					string target = Path.Combine(destination, e.FullName);
					if (e.FullName.EndsWith("/"))
					{
						Directory.CreateDirectory(target);
						continue;
					}
					Directory.CreateDirectory(Path.GetDirectoryName(target));
					e.ExtractToFile(target, true);
					done += e.Length;
					if (done < total)
						UnitySendMessage(ZipperObject, "UnzipProgress", ((float)done / total).ToString() + "," + done + "," + total);
				}
			}
			UnitySendMessage(ZipperObject, "UnzipProgress", "1," + total + "," + total);
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
