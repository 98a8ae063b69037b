// Stand-in for the DataEye analytics SDK (DCAgent, DCCoin, DCEvent, DCItem, DCLevels, DCTask, DCVirtualCurrency): no service here, each call is recorded and logged.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The record of every analytics call made, oldest first, as "Class.method(arg, ...)".
/// </summary>
public static class DCRecord
{
	public static readonly List<string> Calls = new List<string>();

	internal static void Add(string call, params object[] args)
	{
		// Each argument is written with ToString, and a null argument shows as the word null.
		string line = call + "(" + string.Join(", ", Array.ConvertAll(args, a => a == null ? "null" : a.ToString())) + ")";
		Calls.Add(line);
		Debug.Log("DataEye " + line);
	}
}

// The SDK's enums (DCReportMode, DCTaskType, ...) are declared by the game itself (Emun.cs), which this
// assembly cannot see, so those parameters are typed System.Enum.
public static class DCAgent
{
	public static void setReportMode(Enum mode) { DCRecord.Add("DCAgent.setReportMode", mode); }
	public static void initConfig(string appId, string channelId) { DCRecord.Add("DCAgent.initConfig", appId, channelId); }
	public static void onResume() { DCRecord.Add("DCAgent.onResume"); }
	public static void onPause() { DCRecord.Add("DCAgent.onPause"); }
	public static void onKillProcessOrExit() { DCRecord.Add("DCAgent.onKillProcessOrExit"); }
}

public static class DCCoin
{
	public static void gain(string reason, string coinType, long gain, long left) { DCRecord.Add("DCCoin.gain", reason, coinType, gain, left); }
	public static void lost(string reason, string coinType, long lost, long left) { DCRecord.Add("DCCoin.lost", reason, coinType, lost, left); }
}

public static class DCEvent
{
	public static void onEvent(string eventId, string label) { DCRecord.Add("DCEvent.onEvent", eventId, label); }
}

public static class DCItem
{
	public static void buy(string itemId, string itemType, int itemCount, long virtualCurrency, string currencyType, string consumePoint)
	{
		DCRecord.Add("DCItem.buy", itemId, itemType, itemCount, virtualCurrency, currencyType, consumePoint);
	}
	public static void consume(string itemId, string itemType, int itemCount, string reason) { DCRecord.Add("DCItem.consume", itemId, itemType, itemCount, reason); }
}

public static class DCLevels
{
	public static void begin(int levelNumber, string levelId) { DCRecord.Add("DCLevels.begin", levelNumber, levelId); }
	public static void complete(string levelId) { DCRecord.Add("DCLevels.complete", levelId); }
	public static void fail(string levelId, string reason) { DCRecord.Add("DCLevels.fail", levelId, reason); }
}

public static class DCTask
{
	public static void begin(string taskId, Enum type) { DCRecord.Add("DCTask.begin", taskId, type); }
	public static void complete(string taskId) { DCRecord.Add("DCTask.complete", taskId); }
	public static void fail(string taskId, string reason) { DCRecord.Add("DCTask.fail", taskId, reason); }
}

public static class DCVirtualCurrency
{
	public static void onCharge(string orderId, double currencyAmount, string currencyType, string paymentType)
	{
		DCRecord.Add("DCVirtualCurrency.onCharge", orderId, currencyAmount, currencyType, paymentType);
	}
	public static void onChargeSuccess(string orderId) { DCRecord.Add("DCVirtualCurrency.onChargeSuccess", orderId); }
	public static void onChargeOnlySuccess(double currencyAmount, string currencyType, string paymentType)
	{
		DCRecord.Add("DCVirtualCurrency.onChargeOnlySuccess", currencyAmount, currencyType, paymentType);
	}
}
