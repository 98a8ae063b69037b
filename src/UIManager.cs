/*
 * Keeps the live UI panels by name and opens, closes, loads and unloads them on request. Panels
 * listed in the inspector are registered and activated in Start, and others are loaded by prefab
 * name through ResourceHelper and parented under container. Closing a non-persistent panel unloads
 * its textures, destroys it and drops it from the name map, so the next open loads it again. A
 * separate ordered list records the showing order and feeds the top panel's name to the guide
 * lock, while a stack holds panels hidden by pushPanel until popPanel restores them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class UIManager : MonoBehaviour {
	/// <summary>
	/// Set in Awake and cleared in OnDestroy, so getInstance returns null outside that span.
	/// </summary>
	protected static UIManager instance=null;
	public GameObject container;
	public GameObject[] panels;
    GameObject m_goHeartPanel;
	//panel实例
	protected Dictionary<string,GameObject> panelsByName = new Dictionary<string,GameObject>();
	//panel打开返回栈
	protected Stack<GameObject> panelsStack = new Stack<GameObject>();
	
	/// <summary>
	/// Set by activePanelAsync and consumed by the next Update, which opens the panel and clears
	/// the field. A second request in the same frame replaces the first.
	/// </summary>
	public string asyncPanel=string.Empty;

	public int depth=1;
    /// <summary>
    /// Ordered by most recent show, so the last element is treated as the top panel.
    /// </summary>
    List<string> m_strListShowView = new List<string>(); // 显示的界面
    void Start ()
    {				
		foreach(GameObject go in panels)
		{
			panelsByName.Add(go.name,go);
            PanelBase script = go.GetComponent<PanelBase>();
            if (script != null)
            {
                script.activePanel();
            }
		}
		
		// The layout targets 640 by 960. When the screen is narrower than that aspect, so that the
		// width ratio is at least the height ratio, the container is scaled by the screen aspect
		// over 640/960. For example, a 720 by 1440 screen gives 0.889 >= 0.667 and a scale of 0.5
		// / 0.667 = 0.75.
		float widthScale = 640f/Screen.width;
		float heightScale = 960f/Screen.height;
		if(widthScale>=heightScale)
		{			
			float ref_w  = (float)Screen.width/Screen.height;
			float ref_h  = 640f/960f;
			container.transform.localScale=(Vector3.one*ref_w)/ref_h;
		}
    }
	void Awake()
	{
		instance=this;
	}
	void Update()
	{
		if(!string.IsNullOrEmpty(asyncPanel))
		{
			getInstance().activePanel(asyncPanel,true);
			asyncPanel=string.Empty;
		}
		ResourceLoader.getInstance().loadAll();	
	}
	/**
	 * 获得该类的对象。
	 * 
	 * @return 
	 */
	public static UIManager getInstance()
	{
		return instance;
	}

	/// <summary>
	/// 获取UI
	/// </summary>
	/// <param name="str_name">UI名</param>
    public GameObject GetUIByName(string str_name)
    {
        GameObject temp_object = null;
        if (panelsByName.ContainsKey(str_name))
        {
            temp_object = panelsByName[str_name];
        }
        return temp_object;
    }

    /// <summary>
    /// 从当前显示的UI里面挨个检测是否走引导 不用导入UI  
    /// 确定当前哪个界面该走引导，如果走引导的话，检测界面层级高的走引导界面
    /// </summary>
    /// <param name="str_name">界面名字</param>
    /// <param name="b_show">true代表该界面加入 false代表该界面所拥有的引导都不存在了，从列表中清除</param>
    void UpdateShowViewList(string str_name, bool b_show)
    {
        // Showing a panel that is already listed moves it to the end, so it becomes the top again.
        // Hiding removes the name wherever it sits.
        if (b_show)
        {
            if (!m_strListShowView.Contains(str_name))
            {
                m_strListShowView.Add(str_name);
            }
            else
            {
                m_strListShowView.Remove(str_name); // 把原来的删掉加到最新
                m_strListShowView.Add(str_name); 
            }
        }
        else
        {
            if (m_strListShowView.Contains(str_name))
            {
                m_strListShowView.Remove(str_name);
            }
        }
    }


    /// <summary>
    /// 获取当前顶层UI名
    /// </summary>
    /// <returns>UI名</returns>
    public string GetTopUiName()
    {
        string str_name = null;
        int n_size = m_strListShowView.Count;

        if (n_size > 0)
        {
            str_name = m_strListShowView[n_size - 1];
        }
        return str_name;
    }

    /// <summary>
    /// 获取上一层UI名
    /// </summary>
    /// <returns>UI名</returns>
    public string GetLastUiName()
    {
        // With one entry this returns that entry, the same as the top. With two or more it returns
        // the one shown before the top, and an empty list gives null.
        string str_name = null; 
        int n_size = m_strListShowView.Count;

        if (n_size == 1)
        {
            str_name = m_strListShowView[0];
        }
        else if(n_size > 1)
        {
            str_name = m_strListShowView[n_size - 2];
        }

        return str_name;
    }

    public void activeHeartPanel(bool b_active)
    {
        // The heart panel is loaded only once and parented under container. Its local position is
        // saved before reparenting and restored afterwards, and its scale is forced to 1.
        if (m_goHeartPanel == null)
        {
            string str_name = "HeartPanel";

            ResourceHelper.Instantiate(str_name, "Panel/" + str_name, delegate(string name, Object obj)
            {
                m_goHeartPanel = Instantiate(obj) as GameObject;
                Vector3 org = m_goHeartPanel.transform.localPosition;
                m_goHeartPanel.transform.name = str_name;
                m_goHeartPanel.transform.parent = container.transform;
                m_goHeartPanel.transform.localPosition = org;
                m_goHeartPanel.transform.localScale = Vector3.one;

                UIAnchor anchor = m_goHeartPanel.GetComponent<UIAnchor>();
                if (anchor != null)
                {
                    anchor.container = container;
                }

                // 走了这里激活面板也会走
                if (m_goHeartPanel.GetComponent<PanelBase>() != null)
                {
                    m_goHeartPanel.GetComponent<PanelBase>().activePanel();
                }
            });
        }
        m_goHeartPanel.SetActive(b_active);
    }

	/// <summary>
	/// 显示指定UI
	/// </summary>
	public void activePanel(string ui,bool act=true,bool effect=false,bool isResetPanelDepth=false,bool isForcePersisten=false)
	{
		// A panel that is not registered goes through initPanel, whose callback registers it and
		// calls back here. For a registered panel, OnUiActive runs on every show, but
		// PanelBase.activePanel runs only when the panel was inactive before, so a panel already
		// showing is not set up again.
		if(act)
		{
			// 先查看 预制体中是否存在待激活预制体
			if(!panelsByName.ContainsKey(ui))
			{
				initPanel(ui,act,effect,isResetPanelDepth);
			}
			else
			{
				bool isExcuteActive = panelsByName[ui].activeSelf;
				panelsByName[ui].SetActive(act);

                PanelBase script = panelsByName[ui].GetComponent<PanelBase>(); 
                if (script != null)
                {
                    script.OnUiActive();
                }
                
				if(!isExcuteActive && panelsByName[ui].GetComponent<PanelBase>() != null)
				{
					panelsByName[ui].GetComponent<PanelBase>().activePanel();
				}
					
			    if(isResetPanelDepth)
				{
					resetPanelDepth(panelsByName[ui]);
				}
           
			}
		}
		else
		{
			// 先判断预制体中是否存在，存在就关闭
			if(!panelsByName.ContainsKey(ui))
			{
				return;
			}
			// Hiding calls deactivePanel, then unloads and destroys the panel unless the panel or
			// the caller asks to keep it. A panel without PanelBase is only hidden and stays
			// registered.
			panelsByName[ui].SetActive(act);
            PanelBase script = panelsByName[ui].GetComponent<PanelBase>();
			if(script!= null)
			{
				panelsByName[ui].GetComponent<PanelBase>().deactivePanel();
                if (!script.isPersisten && !isForcePersisten)
				{
					cleanNgui(panelsByName[ui].transform);
					panelsByName.Remove(ui);
				}
			}
		}

        // For a panel still loading, the name is listed here at once. It is listed again when the
        // load callback calls back into this method, which only moves it to the end.
        UpdateShowViewList(ui, act);

        string str_topUiName = GetTopUiName();

        // While a guide is running, the top panel's name is passed to the guide lock, except when
        // the top is the start loading panel.
        if (str_topUiName != null && DataManager.instance.dataAI.m_uiGuideData.GetIsGuide() && str_topUiName != "StartLoadingPanel")
        {
            UIGuideControl.GetInstance().SetIsLockView(str_topUiName);
        }

	}
	public void initPanel(string ui, bool act, bool effect = false, bool isResetPanelDepth = true)
	{
		// In the callback the panel is registered first, so the nested activePanel call finds it
		// and runs OnUiActive. If the new instance is already active, that nested call skips
		// PanelBase.activePanel, and the explicit call after it does that work.
		ResourceHelper.Instantiate(ui,"Panel/"+ui,delegate(string name,Object obj){
			GameObject go= Instantiate(obj) as GameObject;
			Vector3 org=go.transform.localPosition;
			go.transform.name=ui;
			go.transform.parent=container.transform;
			go.transform.localPosition=org;
			go.transform.localScale=Vector3.one;
			
			UIAnchor anchor = go.GetComponent<UIAnchor>();
			if(anchor!=null)
			{
				anchor.container=container;
			}

            if (effect)
            {
                // Optional fade-in from alpha 0 to 1 over 0.6 seconds, added only to freshly
                // loaded panels.
                TweenAlpha tw = go.AddComponent<TweenAlpha>();
                tw.from = 0.0f;
                tw.to = 1.0f;
                tw.duration = 0.6f;
                tw.ResetToBeginning();
                tw.enabled = true;
            }
            panelsByName.Add(ui, go); // 预制体
			activePanel(ui,act,effect,isResetPanelDepth,false);

            if (panelsByName[ui].GetComponent<PanelBase>() != null)
            {
                panelsByName[ui].GetComponent<PanelBase>().activePanel();
            }
		});
	}

    /// <summary>
    /// Loads a child piece under a registered parent panel. The piece is not registered by name, so
    /// activePanel cannot show or hide it.
    /// </summary>
    public void AddPanelPiece(string ui, string ui_parent)
    {
        if (!panelsByName.ContainsKey(ui_parent))
        {
            return;
        }

        ResourceHelper.Instantiate(ui, "Panel/" + ui, delegate(string name, Object obj)
        {
            GameObject go = Instantiate(obj) as GameObject;
            Vector3 org = go.transform.localPosition;
            go.transform.name = ui;
            go.transform.parent = panelsByName[ui_parent].transform;
            go.transform.localPosition = org;
            go.transform.localScale = Vector3.one;

            UIAnchor anchor = go.GetComponent<UIAnchor>();
            if (anchor != null)
            {
                anchor.container = container;
            }

            if (go.GetComponent<PanelBase>() != null)
            {
                go.GetComponent<PanelBase>().activePanel();
            }
        });
    }

	// 设置面板的层级
	public void resetPanelDepth(UIPanel parent,int new_depth)
	{		
		// Each panel found gets new_depth * 50 plus its lookup order, and then the parent is set
		// to the base. GetComponentsInChildren includes the parent itself. For example, new_depth
		// 2 gives 100, 101, 102 and so on, with the parent at 100.
		UIPanel[] panels = parent.GetComponentsInChildren<UIPanel>();
		for(int i=0;i<panels.Length;i++)
		{
			panels[i].depth=new_depth*50+i;
		}
		parent.depth =new_depth*50;
	}
	// 设置面板的层级
	public void resetPanelDepth(GameObject ui)
	{
		NGUITools.BringForward(ui);
	}
	// 异步加载
	public void activePanelAsync(string panel)
	{
		asyncPanel=panel;
	}

	// 弹出一个Panel
	public bool pushPanel(string ui)
	{
		// Pushing hides the panel, calls onPush and removes it from the name map, so lookups treat
		// it as absent until popPanel restores it.
		if(!panelsByName.ContainsKey(ui))
		{
			return false;
		}
		GameObject go=panelsByName[ui];
		go.SetActive(false);
		go.GetComponent<PanelBase>().onPush();
		panelsStack.Push(go);
		panelsByName.Remove(ui);		
		return true;
	}
	// 显示指定UI
	public void addLoading()
	{		
		activePanel("LoadingUIPanel",true);
	}
	public void removeLoading()
	{
		activePanel("LoadingUIPanel",false);
	}
	// Push逆向操作
	public void popPanel()
	{
		if(panelsStack.Count==0)
		{
			return ;
		}
		// Only the top of the stack is restored. If a panel with the same name was loaded in the
		// meantime, the pushed object is popped without being shown or registered.
		GameObject go=panelsStack.Peek();
		string ui=go.transform.name;
		if(!panelsByName.ContainsKey(ui))
		{
            go.SetActive(true);
            go.GetComponent<PanelBase>().onPop();
            panelsByName.Add(ui, go);
		}
		panelsStack.Pop();
		
		
	}
	// 关闭所有Push对象
	public void popAllPanelsAndDestroy()
	{
		if(panelsStack.Count==0)
		{
			return ;
		}
		// Each pushed panel gets deactivePanel before Destroy, and then the stack is emptied.
		GameObject[] go=panelsStack.ToArray();
        foreach (GameObject temp_go in go)
        {
            temp_go.GetComponent<PanelBase>().deactivePanel();
            Destroy(temp_go);
        }
		panelsStack.Clear();
	}

    // 判断界面是否显示
    public bool isPanelActive(string ui)
    {
        if (!panelsByName.ContainsKey(ui))
        {
            return false;
        }
        return panelsByName[ui].activeSelf;
    }

	/// <summary>
	///判断界面是否存在 
	/// </summary>
	public bool isPanelContain(string ui)
	{
		if(!panelsByName.ContainsKey(ui))
		{
			return false;
		}
		return true; 
	}
    /// <summary>
    /// 隐藏所有模态界面
    /// </summary>
    public void deactiveAllModelPanel()
    {
        List<GameObject> panelList = new List<GameObject>(); // 这样做的目的是因为直接应用会导致panelsByName的remove操作，从而修改了原List的顺序
        foreach (GameObject obj in panelsByName.Values)
        {
            if (obj != null)
            {
                PanelBase basePanel = obj.GetComponent<PanelBase>();
                if (basePanel != null)
                {
                    if (basePanel.isModel)
                    {
                        panelList.Add(obj);
                    }
                }
            }
        }

        // Closing goes through activePanel with act false, so non-persistent modal panels are
        // destroyed and unregistered.
        foreach (GameObject obj in panelList)
        {
            activePanel(obj.transform.name, false);
        }
    }
    /// <summary>
    /// 是否有模态面板弹出
    /// </summary>
    public bool hasModelPanel()
    {
        // Only active modal panels count; a modal panel that is registered but hidden does not
        // make this true.
        foreach (GameObject obj in panelsByName.Values)
        {
            if (obj != null && obj.activeSelf)
            {
                PanelBase basePanel = obj.GetComponent<PanelBase>();
                if (basePanel != null)
                {
                    if (basePanel.isModel)
                    {
                        return true;
                    }
                }
            }
        }
        return false;
    }
    /// <summary>
    /// 销毁当前面板
    /// </summary>
    private void OnDestroy()
    {
        // Gives every registered panel its deactivePanel call before the manager's own object and
        // children are cleaned and destroyed.
        foreach (GameObject obj in panelsByName.Values)
        {
            if (obj != null)
            {
                PanelBase basePanel = obj.GetComponent<PanelBase>();
                if (basePanel != null)
                {
                    basePanel.deactivePanel();
                }
            }
        }

        panelsByName.Clear();
        cleanNgui(transform);
        instance = null;
    }
    /// <summary>
    /// 清除当前面板中所有资源
    /// </summary>
    public static void cleanNgui(Transform root)
    {
        // Unloads the main texture of each sprite, label and texture widget under root, then
        // destroys root. GetComponentsInChildren without includeInactive skips inactive objects.
        UISprite[] sprites = root.GetComponentsInChildren<UISprite>();
        for (int i = 0; i < sprites.Length; i++)
            Resources.UnloadAsset(sprites[i].mainTexture);

        UILabel[] labels = root.GetComponentsInChildren<UILabel>();
        for (int i = 0; i < labels.Length; i++)
            Resources.UnloadAsset(labels[i].mainTexture);

        UITexture[] textures = root.GetComponentsInChildren<UITexture>();
        for (int i = 0; i < textures.Length; i++)
            Resources.UnloadAsset(textures[i].mainTexture);

        sprites = null;
        labels = null;
        textures = null;

        Destroy(root.gameObject);
    }
}
