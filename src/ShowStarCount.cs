/*
 * A label showing the star or diamond total, chosen by the object's name. Awake points the static
 * inc at this instance and fills the text. StarCountReduce subtracts from the DataManager total
 * and refreshes the label.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShowStarCount : MonoBehaviour {
    public static ShowStarCount inc;
    static Dictionary<string, int> ls;
    
	// Use this for initialization
	void Awake () {
        // inc refers to the instance that woke last; with both labels present, calls through inc
        // refresh only that one.
        inc = this; 
        UpdateCount();
	}

    #region all public method
	
    public void UpdateCount()
    {
        // Objects with any other name keep their label text unchanged.
        switch (transform.name)
        {
            case "MoneyStar":
                this.gameObject.GetComponent<UILabel>().text = DataManager.instance.getDataMoney(DataManager.MoneyType.star).ToString();
                break;
            case "MoneyDiamond":
                this.gameObject.GetComponent<UILabel>().text = DataManager.instance.getDataMoney(DataManager.MoneyType.diamond).ToString();
                break;
        }
    }

    /// <summary>
    /// Passes -i to upDataMoney, so i = 50 removes 50; the RMB type changes nothing.
    /// </summary>
    public void StarCountReduce(int i,State type)
    {
        if (type == State.Star)
        {
            DataManager.instance.upDataMoney(DataManager.MoneyType.star, -i);
            Debug.Log("扣掉" + i + "数量的星星");
            UpdateCount();
        }
        else if (type == State.diamond)
        {
            DataManager.instance.upDataMoney(DataManager.MoneyType.diamond, -i);
            Debug.Log("扣掉" + i + "数量的星钻");
            UpdateCount();
        }
    }


    #endregion

    public enum State
    {
        Star = 0,
        diamond = 1,
        RMB = 2,
    }
}
