/*
 * Drives the loading screen: a progress slider, a random tip and one active background. Awake
 * records the live panel in a static field, which GetIns uses to activate the panel on demand and
 * which deactivePanel and Clear reset. The ShowLoadingProgress overloads and ForceToHide hide the
 * panel once progress reaches 1.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[AddComponentMenu("Baba/UI/Panel/LoadingPanel")]
public class LoadingPanel : PanelBase
{
    private static LoadingPanel Instacne;
    private UISlider progress;

    private List<Texture2D> picArray = new List<Texture2D>();
    private List<Transform> m_listTfBg = new List<Transform>();


    /// <summary>
    /// Awake picks one of these at random for the tips label.
    /// </summary>
    private string[] m_gStrTips =
    {
        "小贴士：萌娃升级后可以增加道具的时间和得分喔！",
        "小贴士：撞掉跑道中的哪鹅可以增加得分倍数，让你分数更高。",
        "小贴士：游戏中收集到一定数量的糖果后可以触发小游戏喔！",
        "小贴士：每一只哪鹅都有不同的能力喔，快去解锁吧！",
        "小贴士：哪鹅升满级后会有全新的酷炫造型喔！",
        "小贴士：利用道具可以让跑得更远，得到更高的分数。",
        "小贴士：完成主线任务可以获得丰厚的奖励！",
        "小贴士：如果不想跳跃的太久，可以向下滑动加速下坠。",
        "小贴士：哪鹅在跳跃在空中的时候，也是可以左右换道的哦。",
        "小贴士：无尽模式击败boss后记得可以免费切换场景，不要错过了。",
		"小贴士：道具时间结束后，哪鹅会有短暂的无敌时间，要好好利用哦。",
    };
	private void Awake()
	{
        Instacne = this;
		progress = transform.Find("LoadingBg").GetComponent<UISlider>();

        Transform tfBg = null;
        // Collects Background0 and Background1, stopping at the first child that is missing.
        for (int i = 0; i < 2; i++)
        {
            tfBg = transform.Find("Background" + i);
            if (tfBg)
            {
                m_listTfBg.Add(tfBg);
            }
            else
                break;
        }

        setBackground();

        // The integer Random.Range excludes its upper bound, so every tip index is valid.
        int randomIndex =Random.Range(0, m_gStrTips.Length);
        UILabel tipsDesc = transform.Find("Lab_tips").GetComponent<UILabel>();
        tipsDesc.text = m_gStrTips[randomIndex];

		
	}
	void Start () {
        if (Music.GetInstance() != null)
        {
            Music.GetInstance().Stop(Music.MusicType.Run);
        }
	}
	
	/// <summary>
	/// Activating the panel should run Awake, which sets Instacne; whatever it holds afterwards is
	/// returned.
	/// </summary>
	public static LoadingPanel GetIns()
	{
		if (Instacne == null)
		{
			UIManager.getInstance().activePanel("LoadingPanel", true, false, false);
		}
		return Instacne;
	}
	
	public override void activePanel()
	{
		base.activePanel();
	}
	
	public override void deactivePanel()
	{
		base.deactivePanel();
		// Clearing the static makes the next GetIns activate a fresh panel.
		Instacne = null;
	}
	
	private void addPicArray()
	{
		for (int i = 0; i < 99; i++)
		{
			string path = "ui/loading/BJ_" + i;
			if (ResourceHelper.Load(path, "prefab") != null)
			{
				picArray.Add(ResourceHelper.Load(path, "jpg") as Texture2D);
			}
			else
				break;
		}
	}

    private void setBackground()
    {
        try
        {
            // The integer overload excludes 1, so rand is 0 and Background0 is the one activated.
            // If no background was found, indexing throws and the catch leaves everything
            // unchanged.
            int rand = Random.Range(0,  1);
            if (m_listTfBg[rand] != null)
            {
                for (int i = m_listTfBg.Count, j=0; j < i; ++j)
                {
                    if (m_listTfBg[j] != null)
                    {
                        if (j == rand)
                        {
                            m_listTfBg[j].gameObject.SetActive(true);
                        }
                        else
                        {
                            m_listTfBg[j].gameObject.SetActive(false);
                        }
                    }
                }
            }
        }
        catch (System.Exception)
        {
            
        }
    }

	public void ShowLoadingProgress(float index, float sum, bool manuelHide = true)
	{
		//index是已下载的assetbundle数量
		progress.value = index / sum;
		// For example index 4 of sum 4 reaches 1; with manuelHide false the panel stays up for the
		// caller to hide.
		if (progress.value >= 1)
		{
			if(manuelHide)
			{
				UIManager.getInstance().activePanel("LoadingPanel", false, false, false);
			}
			else
			{
				return;
			}
		}
	}

    public void ShowLoadingProgress(int index, float sum, string name = "")
    {
        if (progress == null)
        {
            Debug.Log("progress：为空");
        }

        // sum is a float, so this divides as floats: 5 of 10 gives 0.5 rather than 0.
        progress.value = index / sum;

        if (progress.value >= 1)
        {
			Clear();
        }
    }

	public void Clear()
	{
		UIManager.getInstance().activePanel("LoadingPanel", false, false, false);
		Instacne = null;
	}

	/// <summary>
	/// Advances one step per frame, so a sum of 30 fills the bar over 30 frames before hiding the
	/// panel.
	/// </summary>
	public IEnumerator ForceToHide(float sum)
	{
		int processValue = 0;
		while (true)
		{
			yield return 0;
			processValue += 1;
			progress.value = processValue / sum;
			if (progress.value >= 1)
			{
				processValue = 0;
				UIManager.getInstance().activePanel("LoadingPanel", false, false, false);
				yield break;
			}
		}
	}
}
