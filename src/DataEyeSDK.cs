/*
 * Sends game analytics to the DataEye SDK classes (DCAgent, DCCoin, DCVirtualCurrency, DCItem,
 * DCTask, DCLevels, DCEvent) through one MonoBehaviour reached via the static instance. Awake
 * publishes the instance before any Start runs, and Start then initialises the agent. The currency
 * wrappers attach the current star or diamond balance read from DataManager.instance.dataAI. Each
 * float overload truncates to long and then calls the long version.
 */
using UnityEngine;

public class DataEyeSDK : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so it holds the component that woke most recently; a second copy in a scene
    /// would replace the first.
    /// </summary>
    public static DataEyeSDK instance;

	//虚拟币
	string star = "星星";
	string diamond = "钻石";
		
	void Awake()
	{
		instance = this;
	}
	
	void Start()
	{
        initDEyeSDK();
	}

	/// <summary>
	/// 初始化DataEye sdk
	/// </summary>
    void initDEyeSDK()
	{
        DCAgent.setReportMode(DCReportMode.DC_DEFAULT);
		// The channel id comes from SdkMgr's pay object, so SdkMgr must be usable by the time this
		// component's Start runs.
		DCAgent.initConfig("YOUR_DATAEYE_APP_ID", SdkMgr.GetMgr().Pay.GetChannleIdFromJava());
		// Start counts as the first resume; later pauses and resumes come from OnApplicationPause.
		DCAgent.onResume ();
	}

	public void OnApplicationPause(bool pauseStatus)
	{
		// Unity passes true when the app goes to the background and false when it returns, so each
		// pause is paired with a resume.
		if (pauseStatus)
			DCAgent.onPause();
		else
			DCAgent.onResume();
	}

	/// <summary>
	/// 程式退出时调用
	/// Exit DataEye method
	/// </summary>
	public void exitDEye()
	{
		DCAgent.onKillProcessOrExit();
	}

    /// <summary>
	/// 钻石消耗
	/// Diamond cost
	/// </summary>
	public void lostDiamond(string id, long lostNum)
	{
		// The balance is read at call time, so calling this before or after the game deducts the
		// diamonds decides which balance is reported.
		long remainingDiamond = DataManager.instance.dataAI.diamond;

        DCCoin.lost(id, diamond, lostNum, remainingDiamond);
	}

    public void lostDiamond(string id, float lostNum)
    {
        // The cast truncates toward zero: 2.9f reports 2, and -2.9f reports -2.
        lostDiamond(id, (long)lostNum);
    }

	/// <summary>
	/// 钻石获得
	/// Diamond gain
	/// </summary>
	public void gainDiamond(string id, long gainNum)
	{   
		long remainingDiamond = DataManager.instance.dataAI.diamond;

        DCCoin.gain(id, diamond, gainNum, remainingDiamond);
	}

    public void gainDiamond(string id, float gainNum)
    {
        gainDiamond(id, (long)gainNum);
    }


	/// <summary>
	/// 星星消耗
	/// Star cost
	/// </summary>
	public void lostStar(string id, long lostNum)
	{
		long remainingStar = DataManager.instance.dataAI.star;

        DCCoin.lost(id, star, lostNum, remainingStar);
	}

    public void lostStar(string id, float lostNum)
    {
        lostStar(id, (long)lostNum);
    }

	/// <summary>
	/// 星星获得
	/// Star gain
	/// </summary>
	public void gainStar(string id, long gainNum)
	{
		long remainingStar = DataManager.instance.dataAI.star;

        DCCoin.gain(id, star, gainNum, remainingStar);
	}

    public void gainStar(string id, float gainNum)
    {
        gainStar(id, (long)gainNum);
    }

    /// <summary>
    /// 充值（RMB）
    /// </summary>
    /// <param name="orderId">订单id</param>
    /// <param name="currentcyAmount">人民币金额</param>
    /// <param name="paymentType">支付方式</param>
    public void onChargeRMB(string orderId, double currentcyAmount, string paymentType)
    {
         // The currency code is fixed to RMB, and the amount is passed through unchanged as a
         // double.
         DCVirtualCurrency.onCharge(orderId, currentcyAmount, "RMB", paymentType);
    }


    /// <summary>
    /// 充值成功
    /// </summary>
    /// <param name="orderId">订单id</param>
    public void onChargeSuccess(string orderId)
    {
        DCVirtualCurrency.onChargeSuccess(orderId);
    }

    /// <summary>
    /// 充值
    /// </summary>
    public void onChargeOnlySuccess(double currentAmount, string paymentType)
    {
        // Reports a completed charge without any order id, with the currency again fixed to RMB.
        DCVirtualCurrency.onChargeOnlySuccess(currentAmount, "RMB", paymentType);
    }

    /// <summary>
    /// 购买物品
    /// </summary>
    public void ItemBuy(string itemId,string itemType,int itemCnt,long virturalCurrency,string currencyType,string consumePoint)
    {
        DCItem.buy(itemId, itemType, itemCnt, virturalCurrency, currencyType, consumePoint);
    }

    public void ItemBuy(string itemId, string itemType, int itemCnt, float virturalCurrency, string currencyType, string consumePoint)
    {
        // The currency amount is truncated to long in the same way as the coin overloads; itemCnt
        // is passed through as is.
        ItemBuy(itemId, itemType, itemCnt, (long)virturalCurrency, currencyType, consumePoint);
    }

    /// <summary>
    /// 道具消耗
    /// </summary>
    public void ItemConsume(string itemId,string itemType,int itemCnt,string reason)
    {
        DCItem.consume(itemId, itemType, itemCnt, reason);
    }

    /// <summary>
    /// 任务开始
    /// </summary>
    public void TaskBegin(string taskId,DCTaskType type)
    {
        DCTask.begin(taskId, type);
    }

    /// <summary>
    /// 任务完成
    /// </summary>
    public void TaskComplete(string taskId)
    {
        DCTask.complete(taskId);
    }

    /// <summary>
    /// 任务失败
    /// </summary>
    public void TaskFail(string taskId,string reason)
    {
        DCTask.fail(taskId, reason);
    }

    /// <summary>
    /// 关卡及关卡进度开始
    /// </summary>
    public void LevelsBegin(int levelNumber,string levelId)
    {
        DCLevels.begin(levelNumber, levelId);
    }

    /// <summary>
    /// 关卡及关卡进度完成
    /// </summary>
    public void LevlesComplete(string levelId)
    {
        DCLevels.complete(levelId);
    }

    /// <summary>
    /// 关卡及关卡进度失败
    /// </summary>
    public void LevelsFail(string levelId,string reason)
    {
        DCLevels.fail(levelId, reason);
    }

	/// <summary>
	/// 自定义事件
	/// </summary>
	public void CustomEvent(string eventId, string label)
	{
		DCEvent.onEvent(eventId, label);
	}
	

}
