/*
 * The shop screen. Awake stores the static instance and loads ShopConfig, and Start wires the back
 * button. select maps a tab index either to one of MyGrid's fill methods or to the pet panel. The
 * pet panel is instantiated once and afterwards only shown or hidden. The GridLack prefab is
 * instantiated anew on each call to OpenGridLackPanle.
 */
using UnityEngine;

public class ShopPanel : PanelBase {
    public static ShopPanel instance;
    private GameObject GridLackPanel;
    private GameObject OpenPetPanelobj;
    /// <summary>
    /// True until the pet panel has been built; after that, OpenPetPanel only reactivates the
    /// existing one.
    /// </summary>
    private bool OpenOrClose = true;
	// Use this for initialization
	void Start () {
        UIButton shopButton = this.transform.Find("BackButton").GetComponent<UIButton>();
        EventDelegate.Add(shopButton.onClick, CharacterListPanel.instance.BackBtnEvent);
	}

    void Awake()
    {
        instance = this;
        ShopConfig.loadFromLocal();
    }

	// Update is called once per frame
	void Update () {
	}


    #region all publicmethod
    public override void activePanel()
    {
        base.activePanel();
    }

    public override void deactivePanel()
    {
        base.deactivePanel();
    }


    //进入商店表格初始化第一个UI界面
    void initPanel()
    {
    }

    //总体的格子界面获取控件的方法并实现相应的方法
    public void select(int page)
    {
        // Page 2 and any index outside 0 to 4 do nothing.
        switch (page)
        {
            case 0:
                this.transform.Find("Page1/ScrollView/ShopGrid").GetComponent<MyGrid>().ShowStarItems();
                    
                break;
            case 1:
                this.transform.Find("Page1/ScrollView/ShopGrid").GetComponent<MyGrid>().ShowStarDiamondItems();
                 
                break;
            case 2:
                break;

            case 3:
                OpenPetPanel();
                 break;
            case 4:
                this.transform.Find("Page1/ScrollView/ShopGrid").GetComponent<MyGrid>().ShowPropItems();
                break;
        }

    }


    public void OpenGridLackPanle()
    {
        bool isOpen = true;
        GameObject PanelObj = new GameObject();
                
        if (isOpen)
        {
            // GridLackPanel keeps only the latest instance, so CloseGridlackPanel hides just that
            // one and expects OpenGridLackPanle to have run first.
            PanelObj=Instantiate(ResourceHelper.Load("prefab/ui/shop/GridLack", "prefab")) as GameObject;
            GridLackPanel = PanelObj;
        }
        else
            PanelObj.SetActive(true);
    }
    public void CloseGridlackPanel()
    {
        GridLackPanel.SetActive(false);
    }
    public void OpenPetPanel()
    {
        // The grid is cleared through an absolute scene path, so this panel must sit under that
        // exact hierarchy.
        PanelBase.clearListChildGameObjects(GameObject.Find("/UI Login/Camera/Container/ShopPanel/Page1/ScrollView/ShopGrid").transform);
        if (OpenOrClose)
        {

            OpenPetPanelobj = Instantiate(ResourceHelper.Load("prefab/ui/shop/PetPanel", "prefab")) as GameObject;
            // Parented under the shop panel, with scale reset to one because setting parent keeps
            // world scale.
            OpenPetPanelobj.transform.parent = this.transform;
            OpenPetPanelobj.transform.localScale = Vector3.one;
            OpenPetPanelobj.name = "PetPanel";
            OpenOrClose = false;
        }
        else
        { OpenPetPanelobj.SetActive(true); }
    }
    public void ClosePetPanel()
    {
        if (OpenPetPanelobj != null)
        {
            OpenPetPanelobj.SetActive(false);
        }
    }


    #endregion
}
