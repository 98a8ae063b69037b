/*
 * Shows the player's heart count and the countdown to the next heart, and plays a flying-heart
 * effect before a game begins. Unless resources are infinite, Start launches a once-per-second
 * tick. Each tick refreshes the count, subtracts the wall-clock seconds elapsed since the last
 * tick from the stored countdown, and adds a heart when the countdown reaches zero.
 * OnPlayHeardAction, OnPlayBeginEffect and OnBeginGameDo run as a chain: move the heart, spawn a
 * glow effect, and then, after 0.6 seconds, call the caller's callback and reset.
 */
using UnityEngine;
using System.Collections;
using System;

public class HeartPanel : PanelBase
{
	private static HeartPanel _instance = null;
	public static HeartPanel GetInstance()
	{
		return _instance;
	}

	void Awake()
	{
		_instance = this;
	}

	void Start()
	{
		m_tfTime = transform.Find("Spr_timeBg");
		m_labTime = m_tfTime.Find("Lab_time").gameObject.GetComponent<UILabel>();
		m_labHeart = transform.Find("Spr_heard/Lab_count").gameObject.GetComponent<UILabel>();
		m_labHeart.gameObject.SetActive(false);
		bool b_showLeft = DataManager.instance.dataAI.m_heartData.GetIsShowLeftSeconds();
		m_labTime.gameObject.SetActive(b_showLeft);
		if(b_showLeft)
		{
			OnUpdateTimeLab();
		}
		int n_heartCount = DataManager.instance.dataAI.m_heartData.GetHeartCount();
		m_labHeart.text = string.Format ("{0}",n_heartCount);

		m_tfHeart = transform.Find("Spr_heartMove");
		// The heart's start position is saved so OnBeginGameDo can put it back after each flight.
		m_v3HeartInitPos = m_tfHeart.position;
		
		if(!DataManager.instance.dataAI.m_bIsInfiniteResource)
		{
			// m_lgTime is the reference time that each tick measures elapsed seconds from; it is
			// set here, before the first tick one second later.
			m_lgTime = GetCurTimeSeconds();
			InvokeRepeating("OnEachSecond",1,1);
		}
		else
		{
			m_labTime.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Whole seconds since the Unix epoch in UTC.
	/// </summary>
	public static long GetCurTimeSeconds()
	{
		TimeSpan ts = DateTime.UtcNow - new DateTime (1970, 1, 1, 0, 0, 0, 0);
		// Convert.ToInt64 rounds fractional seconds to the nearest whole second, e.g. 100.6
		// seconds gives 101.
		long seconds = Convert.ToInt64(ts.TotalSeconds);
		return seconds;
	}

	private void OnEachSecond()
	{
		if(DataManager.instance.dataAI.m_bIsInfiniteResource)
		{
			if(IsInvoking("OnEachSecond"))
			{
				CancelInvoke("OnEachSecond");
			}
			m_labTime.gameObject.SetActive(false);
			return;
		}
		int n_heartCount = DataManager.instance.dataAI.m_heartData.GetHeartCount();
		// The label's text is the last count shown, parsed back so the label and the money panel
		// refresh only when the count has changed.
		int n_curUICount = int.Parse(m_labHeart.text);
		if(n_curUICount != n_heartCount)
		{
			m_labHeart.text = string.Format ("{0}",n_heartCount);
            if (MoneyPanel.instance != null)
            {
                MoneyPanel.instance.updateUIMoney(DataManager.MoneyType.diamond, 0);
            }
		}
		bool b_showLeft = DataManager.instance.dataAI.m_heartData.GetIsShowLeftSeconds();
		if(b_showLeft != m_labTime.active)
		{
			m_labTime.gameObject.SetActive(b_showLeft);
		}
		long lg_cur = GetCurTimeSeconds();
		if(b_showLeft)
		{
			int n_leftSec = DataManager.instance.dataAI.m_heartData.GetLeftSeconds();
			// Elapsed time comes from the clock rather than from counting ticks, e.g. a stored 125
			// with 3 seconds since m_lgTime saves 122, so a late tick still subtracts the full
			// gap.
			n_leftSec -= (int)(lg_cur-m_lgTime);
			// The countdown is saved and the reference time advanced on every tick, with no heart left too.
			DataManager.instance.dataAI.m_heartData.SetLeftSeconds(n_leftSec);
			m_lgTime = lg_cur;
			if(n_leftSec <= 0)
			{
				DataManager.instance.dataAI.m_heartData.OnAddHeart(1);
			}
			OnUpdateTimeLab();
		}
		else
		{
			// While the countdown is hidden, the reference time still moves forward, so those
			// hidden seconds are not taken off the countdown later.
			m_lgTime = lg_cur;
		}
	}

	private void OnUpdateTimeLab()
	{
		int n_leftSec = DataManager.instance.dataAI.m_heartData.GetLeftSeconds();
		// Splits the seconds into two minute digits and two second digits, e.g. 754 gives 1 and 2,
		// then 3 and 4, shown as 12:34.
		int n_minuHigh = n_leftSec / 600;
		int n_minuLow = (n_leftSec - n_minuHigh*600) / 60;
		int n_secHigh = (n_leftSec- n_minuHigh*600 - n_minuLow*60)/10; 
		int n_secLow = n_leftSec- n_minuHigh*600 - n_minuLow*60 - n_secHigh*10;

        string str_timeLeft = string.Format ("{0}{1}:{2}{3}",n_minuHigh,n_minuLow,n_secHigh,n_secLow);
		m_labTime.text = str_timeLeft;
	}

	public void OnPlayHeardAction(Vector3 v3_movePos,OnEffectEndDo func_endDo)
	{
		m_tfHeart.gameObject.SetActive(true);

		// The target and the callback are kept in fields because iTween's oncomplete calls
		// OnPlayBeginEffect by name with no arguments.
		m_v3Para = v3_movePos;
		m_funcEffectEndDo = func_endDo;

		Hashtable ht = new Hashtable();
    	ht.Add("position",m_v3Para);
    	ht.Add("time",0.5f);
    	ht.Add("easetype",iTween.EaseType.linear);
		ht.Add("islocal",false);
		ht.Add("oncomplete","OnPlayBeginEffect");
    	ht.Add("oncompletetarget",gameObject);	
       	iTween.MoveTo(m_tfHeart.gameObject,ht);
	}

	private void OnPlayBeginEffect()
	{
		m_tfHeart.gameObject.SetActive(false);

		string str_smokeName = "Eff_kaishi_guang";

		// The glow prefab is loaded from prefab/Eff_kaishi_guang, parented under this panel and
		// placed at the heart's target.
		string path = "prefab/" + str_smokeName;
		Vector3 v3_movePos = m_v3Para;

		ResourceHelper.Instantiate(str_smokeName,path,(name, res)=>{
			m_goEffect = Instantiate(res) as GameObject;
    		m_goEffect.transform.name = str_smokeName;

    		m_goEffect.transform.parent = transform;
    		m_goEffect.transform.position = new Vector3(v3_movePos.x,v3_movePos.y,v3_movePos.z);
    		m_goEffect.transform.localScale = Vector3.one;
		}, true, false);

		// The 0.6 second delay is counted from here, not from when the load callback runs.
		Invoke("OnBeginGameDo",0.6f);
	}

	private void OnBeginGameDo()
	{
		// The callback is cleared after one call, so a repeated invoke does not run it again.
		if(m_funcEffectEndDo != null)
		{
			m_funcEffectEndDo();
			m_funcEffectEndDo = null;
		}
		if(m_goEffect)
		{
			Destroy(m_goEffect);
			m_goEffect = null;
		}
		if(m_tfHeart)
		{
			m_tfHeart.gameObject.SetActive(false);
			m_tfHeart.position = m_v3HeartInitPos;
		}

		Sound.getInstance().Play("voice_paylove",1.0f,false,true);
	}
	
	private UILabel m_labTime, m_labHeart;
	private Transform m_tfTime, m_tfHeart;
	private long m_lgTime;

	private Vector3 m_v3HeartInitPos = Vector3.zero, m_v3Para = Vector3.zero;
	private OnEffectEndDo m_funcEffectEndDo;
	private GameObject m_goEffect;
}
