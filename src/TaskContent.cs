/*
 * Animates a gene experience bar and slides task items off to the left. Start waits one frame,
 * caches the level labels and the slider, and works out the level and the share of experience
 * toward the next level from FixedNeManager's table; the slider then fills step by step.
 * onHaveSameNameItem renames an item, disables the item buttons and tweens the item 900 units
 * left. When the tween ends, a per-index callback destroys the item and re-enables the buttons.
 */
using UnityEngine;
using System.Collections;

public class TaskContent : MonoBehaviour {

    Transform m_tfList;

    /// <summary>
    /// One slot for each item index 0 to 2, holding the object now sliding out, so a newer slide at
    /// the same index destroys the older object first.
    /// </summary>
    GameObject[] m_gbMovingItem = new GameObject[3];
    string m_strTaskItem = "PanTaskItem";
    public float f_itemSpace = 104.0f;

    UILabel curLevel;
	UILabel nextLevel;
	UISlider ExpSlider;
	Transform delTran;
    float scalePersen;
    float curExp = 0f;
    // Use this for initialization
	IEnumerator Start () {
		// Waits one frame before looking up the child widgets.
		yield return 0;
		curLevel = transform.Find("SprOther/SprCurLv/LabCurLv").GetComponent<UILabel>();
		nextLevel =transform.Find("SprOther/SprNextLv/LabNextLv").GetComponent<UILabel>();
		ExpSlider = transform.Find("SprOther/BarExp").GetComponent<UISlider>();

        updateExpSlider();


	}

	/// <summary>
	/// 基因经验条显示；
	/// </summary>
	void updateExpSlider()
	{
		int level = DataManager.instance.dataAI.NE_DB;
		int nextlevel = 0;
        
		// Finds the first row i, from 1 on, whose next row's total exceeds NE. With totals 0, 100,
		// 300 and NE 150, it stops at i = 1 and the fraction is (150-100)/(300-100) = 0.25. The
		// last index sets the max level and a full bar, and it runs only if no earlier row broke
		// out of the loop.
		for(int i = 0;i <FixedNeManager.instance.attrList.Length;i++){
			if(i+1 < FixedNeManager.instance.attrList.Length)
			{
				if(DataManager.instance.dataAI.NE < FixedNeManager.instance.attrList[i+1].total && i != 0)
				{
					level = FixedNeManager.instance.attrList[i].level;
					nextlevel = level + 1;
					curExp = (float)(DataManager.instance.dataAI.NE - FixedNeManager.instance.attrList[i].total)/(FixedNeManager.instance.attrList[i+1].total - FixedNeManager.instance.attrList[i].total);
					break;
				}
			}else{
				level = DataManager.instance.dataAI.NE_DB_max;
				nextlevel = level;
				curExp = 1f;
			}
		}
        curLevel.text = "×" + level;
        nextLevel.text = "×" + nextlevel.ToString();
        // The bar restarts from empty. expSliderUp then adds 0.01 every 0.01 seconds until the
        // value reaches curExp, so 0.25 takes about 25 steps.
        ExpSlider.value = 0;
        StartCoroutine("expSliderUp");
	}


    IEnumerator expSliderUp()
    {
        yield return new WaitForSeconds(0.01f);
        if (ExpSlider.value < curExp)
        {
            ExpSlider.value += 0.01f;
            // Each step starts a new coroutine rather than looping inside this one.
            StartCoroutine(expSliderUp());

        }
        else
        {
            StopCoroutine("expSliderUp");
        }
        
    }

	void comeFinished()
	{
		setAllItemBtnEnabled(true);
	}

	/// <summary>
	/// 寻找相同名称的Item编号
	/// </summary>
	/// <param name="n_index"></param>
	/// <param name="n_delayTime"></param>
	/// <returns></returns>
	bool onHaveSameNameItem(int n_index, int n_delayTime = 0)
	{
		string str_name = m_strTaskItem + n_index;
		Transform list = transform.Find("PanTaskList/Scale"+n_index+"/"+str_name);
		delTran = list;
		if(null != list)
		{
			// After the rename, later lookups by the original name no longer match this item, so
			// it is not picked up a second time.
			list.name = "pantemp";

			UIButton btn = list.Find("BtnNext").GetComponent<UIButton>();
			btn.enabled = false;

			setAllItemBtnEnabled(false);
			/// 位移动画
			TweenPosition tw = list.GetComponent<TweenPosition>();
			tw.from = new Vector2(0, tw.from.y);
			tw.to = new Vector2(-900, tw.from.y);
			tw.enabled = true;
			tw.duration = 1.0f;
			if(0 < n_delayTime)
			{
				tw.delay = n_delayTime;
			}
			tw.ResetToBeginning();
			// Drops any comeFinished handler; the index-specific delete callback added below
			// destroys the object and re-enables the buttons.
			tw.RemoveOnFinished(new EventDelegate(comeFinished));
			if(null != m_gbMovingItem[n_index])
			{
				Destroy(m_gbMovingItem[n_index]);
				m_gbMovingItem[n_index] = null;
			}
			m_gbMovingItem[n_index] = list.gameObject;

			if(2 == n_index)
			{
				tw.AddOnFinished(onDeleteThirdItem);
			}
			else if(1 == n_index)
			{
				tw.AddOnFinished(onDeleteSecondItem);
			}
			else
			{
				tw.AddOnFinished(onDeleteFirstItem);
			}
			return true;
		}
		return false;
	}

	void onItemLeftMoveFinished(int n_index)
	{
		if(null != m_gbMovingItem[n_index])
		{
			Destroy(m_gbMovingItem[n_index]);
			m_gbMovingItem[n_index] = null;
		}	
		setAllItemBtnEnabled(true);
	}

	void setAllItemBtnEnabled(bool b_enabled)
	{
		if(null != m_tfList)
		{
			for(int i = 0; i < 3; ++i)
			{
				string str_name = m_strTaskItem + i;
				Transform list = transform.Find("PanTaskList/Scale"+i+"/"+str_name);
				if(null != list)
				{
					UIButton btn = list.Find("BtnNext").GetComponent<UIButton>();
					btn.enabled = b_enabled;
				}		
			}
		}
	}

	void onDeleteFirstItem()
	{
		onItemLeftMoveFinished(0);
	}
	
	void onDeleteSecondItem()
	{
		onItemLeftMoveFinished(1);
	}
	
	void onDeleteThirdItem()
	{
		onItemLeftMoveFinished(2);
	}
}
