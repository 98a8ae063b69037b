using UnityEngine;

public class LoginAwardPanel : PanelBase 
{
	private int n = 0;

	/// <summary>
	/// Fills the seven day slots; per day only the first positive reward among star, diamond and NE
	/// is shown.
	/// </summary>
	void Awake () 
	{
		int awardNum = 0;		//奖励数量
		string resource  = string.Empty;	//资源
		//先检查星星
		for(int i=0; i<7; ++i)
		{
			if(LoginAwardConfig.GetAll()[i] == null)
				continue;
            awardNum = LoginAwardConfig.GetAll()[i].award.star;
            if (awardNum > 0) resource = "zhuxian_xing";
            else
            {
                awardNum = LoginAwardConfig.GetAll()[i].award.diamond;
                if (awardNum > 0) resource = "zhuxian_zhuang";
                else
                {
                    awardNum = LoginAwardConfig.GetAll()[i].award.NE;
                    if (awardNum > 0) resource = "naebeishu";
                    else continue;
                }
            }
			

			UISprite icon = transform.Find("Day" + (i+1)).Find("Spr_icon").GetComponent<UISprite>();
			icon.spriteName = resource;
			UILabel num = transform.Find("Day" + (i+1)).Find("Lab_num").GetComponent<UILabel>();
			num.text = string.Format("{0}", awardNum);
		}

	}

	void Start()
	{
		n = LoginAwardManager.GetInstance().LoginDay();
		updateAward(n);
	}

	/// <summary>
	/// Adds all three reward kinds of day n, marks it received and saves before closing, so
	/// reopening closes at once until the next server login.
	/// </summary>
	public void GetAward()
	{
		LoginXmlConfigData logindata = DataManager.instance.dataAI.loginAwardList[n];

        DataManager.instance.dataAI.NE += LoginAwardConfig.GetAll()[n].award.NE;

        if (MoneyPanel.instance != null)
        {
            MoneyPanel.instance.updateUIMoney(DataManager.MoneyType.star, LoginAwardConfig.GetAll()[n].award.star);
            MoneyPanel.instance.updateUIMoney(DataManager.MoneyType.diamond, LoginAwardConfig.GetAll()[n].award.diamond);
        }

        DataEyeSDK.instance.gainDiamond("登录奖励钻石", LoginAwardConfig.GetAll()[n].award.diamond);
        DataEyeSDK.instance.gainStar("登录奖励星星", LoginAwardConfig.GetAll()[n].award.star);

        logindata.islogined = true;
		logindata.received = true;
		DataManager.instance.SaveData();

		// Clearing this flag after the reward is granted; the next day starts with the next server login.
		HttpData.GetInstance().isLoginSuccess = false;
        PackageControl.GetInstance().OpenPackageView(EnPackageViewType.ResourcePackage, false);

		Close(false);
		Sound.getInstance().Play("voice_denglu",1.0f,false,true);
	}

	/// <summary>
	/// Closes when the day before n was received and no server login came since (the day's reward
	/// is claimed); else days before n get the collected mark, and n of 7 or more closes the panel.
	/// </summary>
	public void updateAward(int n)
	{
		bool res = n > 0 && DataManager.instance.dataAI.loginAwardList[n - 1].received && !HttpData.GetInstance().isLoginSuccess;
		if(res == true)
		{
			Close();
			return;
		}

		// For n = 3, days 1 to 3 are marked as collected and GetSpr4 is shown.
		for(int i=0; i<n; ++i)
		{
            transform.FindChild("DayGet" + (i + 1)).gameObject.SetActive(true);
            transform.FindChild("GetSpr" + (i + 1)).gameObject.SetActive(false);
		}
		
		if(n >= 7) //7天全部完成
		{
			Close();
			return;
		}

        transform.FindChild("GetSpr" + (n + 1)).gameObject.SetActive(true);
	}


	public void Close(bool b_playSound = true)
	{
		UIManager.getInstance().activePanel("LoginAwardPanel",false,false,false,false);
        if (b_playSound) Sound.getInstance().Play("voice_click", 1.0f, false, true);
	}

	public static void ShowPanel()
	{
		UIManager.getInstance().activePanel("LoginAwardPanel",true,false,false,false);
	}

}
