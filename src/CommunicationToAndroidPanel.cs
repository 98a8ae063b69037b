/*
 * Lets Unity ask the current Android activity to start an order and receives the outcome through
 * the two named callback methods. A GUI button triggers the call, and the static instance is set
 * only once Start has run.
 */
using UnityEngine;

public class CommunicationToAndroidPanel : MonoBehaviour
{

	public static CommunicationToAndroidPanel instance;
	
	/// <summary>
	/// 调用android程序方式类型
	/// </summary>
	private CommunicationType mCommuType = CommunicationType.CALLANDROID_RUNNABLE;
	
	// Use this for initialization
	void Start ()
	{
	    instance = this;
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	
	
	#region unity call Android

	public void order()
	{
		
		// Only the runnable mode calls into Java; with any other type, order() does nothing.
		if(mCommuType==CommunicationType.CALLANDROID_RUNNABLE)
		{
			Debug.Log ("unity order operator");

			//获取Android层的UnityPlayer
			AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");

			Debug.Log("unity order operator1");
			//通过UnityPlayer.currentActivity获取到当前activity
			AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");

			Debug.Log("unity order operator2");
			//使用call调用Android java中的order方法
			activity.Call("order");
		}
	}

	#endregion
	
	#region Android call unity method

    /// <summary>
    /// 订购成功并生成了短信
    /// </summary>
    /// <param name="message"></param>
	void orderSuccess(string message)
	{
		// Both callbacks only log and ignore message, so success or failure changes no game state
		// here.
		Debug.Log("recevie orderSuccess from android");
	}
	
	/// <summary>
	/// 订购失败
	/// </summary>
	/// <param name="message"></param>
	void orderFail(string message)
	{
		Debug.Log("recivie orderFail from android");
	}
    #endregion

	void OnGUI()
	{
		// Draws a 100-pixel-high button, and each click sends one order request.
		if (GUILayout.Button("InitDataOnlyOne", GUILayout.Height(100f)))
		{
			order();
		}
	}
}
