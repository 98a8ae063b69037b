/*
 * Builds the map list panel. For each scene ID from the config it loads the MapBar prefab through
 * a callback, places it under the grid, attaches a MapBar with that ID and appends it to mapList.
 * MapBar reads mapList to redraw another bar. Awake sets the static instance so other components
 * can reach the panel.
 */
using UnityEngine;
using System.Collections.Generic;			//使用List

public class MapListPanel : PanelBase
{
	public static MapListPanel instance;			//实例
	public List<GameObject> mapList;		//存放所有地图对象的数组
	private UIGrid mapGrid;						//排列地图
	private float  scalePersen; 					//比列

	void Awake ()
	{
		instance = this;
		mapGrid = transform.Find("MapView/MapGrid").GetComponent<UIGrid>();
	}
	
	void Start ()
	{
		createMapList();
	}

	public GameObject getCurMap(int mapID)			
	{
		// Returns the bar at position mapID in mapList, which holds bars in the order their
		// callbacks added them.
		return mapList[mapID];
	}

	void createMapList()
	{
		string instace = "Panel/MapBar";
		UISprite sprite = transform.Find ("Scale").GetComponent<UISprite>();

		int[] temp_arr = ConfigGenetic.GetInstance().GetSceneIDs();

		for (int n = 0; n < temp_arr.Length; n ++)
		{
			// Copies n so each callback keeps its own index. A for-loop variable is shared across
			// iterations, so a callback run later would otherwise see its final value.
			int i = n;
			ResourceHelper.Instantiate(instace, instace, delegate(string name, Object res) {
                GameObject obj = Object.Instantiate(res) as GameObject;
            
                obj.name = "MapBar"+i;
                obj.transform.parent = mapGrid.transform;
                obj.transform.localScale = obj.transform.lossyScale;
                obj.transform.localPosition = Vector3.zero;

			    MapBar temp_mapBar = obj.AddComponent<MapBar>();
			    temp_mapBar.SetMapID(temp_arr[i]);
                mapList.Add(obj);


                //设置地图的活动动画
                TweenPosition tween = obj.transform.FindChild("MapSprite").GetComponent<TweenPosition>();
                // The duration grows by 0.1 s per bar, so the bars arrive staggered. For example,
                // the fourth bar (i=3) takes 1.3 s.
                tween.duration = i * 0.1f + 1f;
                tween.ResetToBeginning();
                tween.PlayForward();

			});
		}
		
		mapGrid.enabled = true;
	}

	public override void activePanel ()
	{
		base.activePanel ();
	}
	
	public override void deactivePanel ()
	{
		base.deactivePanel();
		deinitRankList();
	}

	void deinitRankList()
	{

	}


    public void close()
    {
        UIManager.getInstance().activePanel(transform.name, false);
    }
	
}
