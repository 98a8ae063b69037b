/*
 * A PayBase for one carrier that maps purchase keys to billing codes and hands payments to the
 * Android activity. The constructor fills bucDic, and Init registers the app id and key with the
 * activity. Pay looks up the code for a purchase key, stores the success callback through
 * SetCallBack, and sends the code with the price to the activity.
 */
using UnityEngine;

public class MobilePay:PayBase
{
    private const string AppId = "<MOBILE_APP_ID>";
    private const string AppKey = "<MOBILE_APP_KEY>";

    public MobilePay()
    {

        m_type = SdkMgr.MbType.Mobile;

        // SetKey builds type_update_id_money, so this key is package_0_8_10; the literal keys
        // below use the same form and must equal what SetKey produces when Pay runs.
        string key = SetKey("package", false, 8, 10);
        this.bucDic.Add(key, "<MOBILE_PAYCODE_01>");
        key = SetKey("package", false, 7, 29);
        this.bucDic.Add(key, "<MOBILE_PAYCODE_02>");
        key = SetKey("package", false, 5, 29);
        this.bucDic.Add(key, "<MOBILE_PAYCODE_08>");
        key = SetKey("package", false, 6, 20);
        this.bucDic.Add(key, "<MOBILE_PAYCODE_09>");

        this.bucDic.Add("character_0_8_12", "<MOBILE_PAYCODE_03>");
        this.bucDic.Add("pet_0_5_8", "<MOBILE_PAYCODE_04>");
        this.bucDic.Add("diamond_0_0_0.1", "<MOBILE_PAYCODE_11>");
        this.bucDic.Add("diamond_0_1_6", "<MOBILE_PAYCODE_05>");
        this.bucDic.Add("diamond_0_2_10", "<MOBILE_PAYCODE_06>");
        this.bucDic.Add("star_0_0_0.1", "<MOBILE_PAYCODE_12>");
        this.bucDic.Add("star_0_2_6", "<MOBILE_PAYCODE_07>");
        this.bucDic.Add("revive_0_0_4", "<MOBILE_PAYCODE_10>");

    }

    public override void Init()
    {
        using (AndroidJavaClass jcUnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject joActivity = jcUnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                joActivity.Call("MobileInit", AppId,AppKey);
            }
        }
    }
	
    public override void Pay(string type,bool update,int id, float money, CallBackEventHandler callBack, string bucAlias="")
    {
        // For an unknown key, GetValue logs an error and returns an empty string, and that empty
        // code is still sent to the activity.
        string paycode = this.GetValue(type, update, id, money);
        this.SetCallBack(callBack);
        using (AndroidJavaClass jcUnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject joActivity = jcUnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                // The price goes out in hundredths: 6 becomes 600, and the cast truncates rather
                // than rounds.
                int m = (int)(money * 100);
                joActivity.Call("MobilePay", paycode, m);
            }
        }
    }
    public override string GetChannleIdFromJava()
    {
        string result = null;
        using (AndroidJavaClass jcUnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject joActivity = jcUnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                result = joActivity.Call<string>("GetXXChannleId");
            }
        }
        return result;
    }
}
