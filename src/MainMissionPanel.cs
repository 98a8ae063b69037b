/*
 * Builds the mission selection map. On start it finds the first mission without stars and marks
 * its button. It then walks every mission index to unlock or grey out that index's button and
 * road, spawn a character model and show the stars earned. A mission counts as cleared when its
 * star count in the mission data is above zero. On the first Update the scroll view is clipped and
 * re-centred and an arrow is placed; after that, each frame scrolls down until a ray from the
 * camera's centre hits layer 14. Clicking a button stores the chosen index in SceneControl and
 * opens the explanation panel.
 */
using UnityEngine;

/// <summary>
/// Class MainMissionPanel.
/// </summary>
public class MainMissionPanel : PanelBase
{
	/// <summary>
	/// The m_n character cter count.
	/// </summary>
	private int m_nCharaCterCount = 0;

	/// <summary>
	/// The m_btn parent.
	/// </summary>
	private Transform m_tfBtnParent = null;

	/// <summary>
	/// Parent of the road sprites named Spr_point_{index-1}_0 and _1, recoloured by
	/// SetRoadPointState.
	/// </summary>
	private Transform m_tfPointParent = null;
	 /// <summary>
	/// The m_spr star.
	/// </summary>
	private UISprite m_sprStar = null;

	/// <summary>
	/// The UI scroll view
	/// </summary>
	private UIScrollView   m_scrollView = null;

	/// <summary>
	/// The current max mission.
	/// </summary>
	private int m_nCurMaxMission = 0;

	/// <summary>
	/// The m_b need move to target.是否需要跳到相应关卡
	/// </summary>
	private bool m_bNeedMoveToTarget = false;
	/// <summary>
	/// The m_is init position.是否刚初始化
	/// </summary>
	private bool m_bInitPos = true;
	/// <summary>
	/// The m_tf ray.箭头
	/// </summary>
	private Transform m_tfRay = null;

	/// <summary>
	/// The m_lab tool time.
	/// </summary>
	private UILabel m_labToolTime = null;

	/// <summary>
	/// The shader_grey.
	/// </summary>
	private Shader shader_grey = null;
	
	
	/// <summary>
	/// The shader_init.
	/// </summary>
	private Shader shader_init = null;
	
	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start ()
	{
		shader_grey = Resources.Load("Shader/CurvedNoShadow_gery", typeof(Shader)) as Shader;
		shader_init = Resources.Load("Shader/CurvedNoShadow", typeof(Shader)) as Shader;


		m_scrollView = transform.FindChild("Container/Scroll View").GetComponent<UIScrollView>();
		m_tfBtnParent = transform.FindChild("Container/Scroll View/Spr_Item/Spr_CharacterBtn");
		m_tfPointParent = transform.FindChild("Container/Scroll View/Spr_Item/Spr_RoadPoints");

		m_sprStar = transform.FindChild("Container/Spr_star").GetComponent<UISprite>();

		m_labToolTime = transform.FindChild("Container/Lab_toolTime").GetComponent<UILabel>();

		//找到玩家最大通关关卡
		m_nCurMaxMission = 0;
		// Scans from index 0 and stops at the first mission with no stars; if every mission has
		// stars the value stays 0. Example: star counts 3, 2, 0, ... give 2.
		for(int i = 0; i < MissionSceneController.MAX_MISSION_INDEX + 1; i++)
		{
			int n_stars = DataManager.instance.dataAI.m_missionData.GetStarsInfo(i);
			if(n_stars <= 0)
			{
				m_nCurMaxMission = i;
				break;
			}
		}

		//---------将开启的关卡增加一个图标----------
		Transform tf_ball = m_tfBtnParent.FindChild("eff_zuobiao_A");
		// Moves the marker effect under the button of that first uncleared mission, then sets it
		// in front of the button on z.
		tf_ball.parent = m_tfBtnParent.Find("Btn_point_" + m_nCurMaxMission);
		tf_ball.localPosition = new Vector3(0f, 0f, -38f);
		//---------将开启的关卡增加一个图标----------

		OnCreateCharacterInvoke();

	}

	/// <summary>
	/// Clears state held by the main scene panel and the start-items panel each time this map is
	/// shown; on the first activation this runs before Start.
	/// </summary>
	void OnEnable()
	{
		if (MainScenePanel.Msp) {
			MainScenePanel.Msp.Clear();
		}
		StartUseItemsPanel.ClearPanel();
	}

	/// <summary>
	/// Raises the init position event.
	/// </summary>
	void OnInitPos()
	{
		// The body runs only once: m_bInitPos is cleared on the first call, so later Update calls
		// return immediately.
		if(false == m_bInitPos)
		{
			return;
		}
		m_bInitPos = false;

		//平滑剪切
		UIWidget container_widget = transform.Find("Container").GetComponent<UIWidget>();
		UIPanel temp_panel = m_scrollView.transform.GetComponent<UIPanel>();
		Vector4 temp_clip = temp_panel.clipRange;
		// Widens the scroll panel's clip to the full container size, keeping the old clip to
		// compute the shift below.
		temp_panel.clipRange = new Vector4(0f, 0f, container_widget.width, container_widget.height);


		// Shifts the scroll view down by half the growth in clip height; e.g. a container 900 high
		// over an old clip 700 high gives off_y 100, so y drops by 100.
		float off_y = (container_widget.localSize.y - temp_clip.w)/2f;
		Vector3 local_vec = m_scrollView.transform.localPosition;
		local_vec.y -= off_y;
		m_scrollView.transform.localPosition = local_vec;

		//设置箭头的位置
		m_tfRay = m_tfBtnParent.FindChild("go_ray");

		// Needs m_tfRay, so the arrow lookup just above must stay before this call.
		SetRayInfo();
	}

	/// <summary>
	/// Sets the ray info.设置箭头的位置
	/// </summary>
	private void SetRayInfo()
	{

		/*****************判断起始位置******************/
		int n_index = 0;
		// n_index is the button the arrow points at. It is 0 while the current mission is below 3,
		// the current mission in the middle range, and clamped to MAX_MISSION_INDEX - 2 near the
		// end. Example with MAX_MISSION_INDEX 20: current mission 1 gives 0, 10 gives 10, 20 gives
		// 18.
		if(m_nCurMaxMission >= 3 && m_nCurMaxMission <= MissionSceneController.MAX_MISSION_INDEX - 2)
		{
			n_index = m_nCurMaxMission * 1;
		}
		else if(m_nCurMaxMission > MissionSceneController.MAX_MISSION_INDEX - 2)
		{
			n_index = (MissionSceneController.MAX_MISSION_INDEX - 2) * 1;
		}


		// Only an arrow at button 3 or beyond asks Update to scroll the map toward it.
		if(n_index >= 3)
		{
			m_bNeedMoveToTarget = true;
		}
		/*****************判断起始位置******************/

		float off_y = m_tfBtnParent.Find("Btn_point_" + n_index).localPosition.y;

		Vector3 local_pos = m_tfRay.localPosition;
		m_tfRay.localPosition = new Vector3(local_pos.x, off_y, local_pos.z);

	}

	private void OnMoveToTargetPos()
	{
		// Does nothing once the ray has hit, or when SetRayInfo never requested a move.
		if(m_bNeedMoveToTarget == false)
		{
			return;
		}

		Vector3 temp_pos = SceneControl.Instance.MainUICamara.transform.position;
		
		// Casts from the centre of the UI camera's viewport, up to 200 units, against layer 14
		// only; a hit ends the scrolling.
		Ray mc_ray = SceneControl.Instance.MainUICamara.ViewportPointToRay(new Vector3(0.5f, 0.5f, 0.5f));
		RaycastHit hit_info;
		
		if(Physics.Raycast(mc_ray, out hit_info, 200, 1<<14))
		{
			m_bNeedMoveToTarget = false;
		}
		else
		{
			// Otherwise scrolls 40 units down this frame, so the map moves over several frames
			// until the ray hits.
			m_scrollView.MoveRelative(new Vector3(0f, -40f, 0f));
		}
	}

	/// <summary>
	/// Update this instance.
	/// </summary>
	void Update ()
	{
		// Initial positioning must run before the scroll step, because it sets m_bNeedMoveToTarget
		// through SetRayInfo.
		OnInitPos();

		OnMoveToTargetPos();
	}

	/// <summary>
	/// Raises the create character invoke event.
	/// </summary>
	private void OnCreateCharacterInvoke()
	{
		// Creates entries for indices 0 through MAX_MISSION_INDEX inclusive. Afterwards
		// m_nCharaCterCount is MAX_MISSION_INDEX + 1, which is the bound OnClickMissionBtn
		// searches.
		while(m_nCharaCterCount <= MissionSceneController.MAX_MISSION_INDEX)
		{
			OnCreateOneCharacter(m_nCharaCterCount);
			m_nCharaCterCount ++;
		}
	}

	/// <summary>
	/// Raises the create one character event.
	/// </summary>
	/// <param name="n_index">N_index.</param>
	private void OnCreateOneCharacter(int n_index)
	{
		//获得通关情况
		int n_stars = DataManager.instance.dataAI.m_missionData.GetStarsInfo(n_index);

		// A mission is playable when it is index 0 or the previous mission has at least one star;
		// e.g. index 5 unlocks only if index 4 has more than zero stars.
		bool b_touch = false;
		if(n_index > 0)//index = 0默认开启
		{	//如果上一个关卡通关才开启该关卡
			int n_preStar = DataManager.instance.dataAI.m_missionData.GetStarsInfo(n_index - 1);
			if(n_preStar > 0)
			{
				b_touch = true;
			}
		}
		else
		{
			b_touch = true;

		}
		if(false == b_touch)
		{
			// Locked missions only get a grey button and road; no model or stars are created for
			// them.
			SetBtnState(n_index, false);
		}
		else
		{
			SetBtnState(n_index, true);

			// The model and the stars are skipped if there is no button for this index.
			Transform tf_father = m_tfBtnParent.Find("Btn_point_" + n_index);
			GameObject ske_prefab = null;

			SkinnedMeshRenderer[] arr_skinmesh = null;
			if(null != tf_father)
			{


				string str_res = MissionSceneController.GetRoleResName(n_index);
				string str_resPath = string.Empty;

				bool isbu = false;
				// Resource names containing goose load from player/, get that prefab's shadow
				// projector hidden and use a larger scale; all other names load from prefab/.
				if(str_res.Contains("goose"))
				{
					//beibei
					isbu = true;
					str_resPath = "player/"+str_res;
				}
				else
				{
					str_resPath = "prefab/" + str_res;
				}
				ske_prefab = OnLoadCharacter(str_resPath, str_res);

				// Parents the model to the button first, so the scale, position and rotation below
				// are in the button's local space.
				ske_prefab.transform.parent = tf_father;
				if(isbu)
				{
					Transform temp_t = ske_prefab.transform.Find("playerRigid/playerBody/Blob Shadow Projector");
					if(temp_t != null)
					{
						temp_t.gameObject.SetActive(false);
					}
					ske_prefab.transform.localScale = new Vector3(119.38f,119.38f,119.38f);//背背真的好大呀，－_－||
				}
				else
				{
					ske_prefab.transform.localScale = new Vector3(100f, 100f, 100f);
				}
	
				ske_prefab.transform.localPosition = new Vector3(0f, 12.4f, -47.7f);
				ske_prefab.transform.localEulerAngles = new Vector3(14.08f, 180f, 0f);

				arr_skinmesh = ske_prefab.transform.GetComponentsInChildren<SkinnedMeshRenderer>();

			}

			// Shows the mission's earned star count above the button; zero stars creates nothing.
			if(null != tf_father)
				OnCreateStars(tf_father, n_stars);
		}
	}

	/// <summary>
	/// Raises the create stars event.
	/// </summary>
	/// <param name="tf_parent">Tf_parent.</param>
	/// <param name="n_count">N_count.</param>
	private void OnCreateStars(Transform tf_parent, int n_count)
	{
		// Negative counts return early and zero creates no sprites. Counts 1 to 3 get fixed
		// layouts, with the middle star raised when there are three.
		if(n_count < 0)
		{
			return;
		}
		Vector3[] arr_pos = null;

		if(n_count == 1)
		{
			arr_pos = new Vector3[1];
			arr_pos[0] = new Vector3(0f, 100.72f, -160f);
		}
		else if(n_count == 2)
		{
			arr_pos = new Vector3[2];
			arr_pos[0] = new Vector3(-28.64f, 100.72f, -160f);
			arr_pos[1] = new Vector3(20.21f, 100.72f, -160f);
		}
		else if(n_count == 3)
		{
			arr_pos = new Vector3[3];
			arr_pos[0] = new Vector3(-34.87f, 100.72f, -160f);
			arr_pos[1] = new Vector3(-2.21f, 127.36f, -160f);
			arr_pos[2] = new Vector3(31.25f, 100.72f, -160f);
		}

		for(int i = 0; i < n_count; i++)
		{
			// Each star is a new object with a UISprite that copies the atlas and sprite name of
			// the template star found in Start, sized 45 by 44 at depth 80.
			GameObject go_star = new GameObject();
			go_star.name = "star" + i;
			go_star.transform.parent = tf_parent;
			go_star.transform.localPosition = arr_pos[i];

			UISprite spr_star = go_star.AddComponent<UISprite>();
			spr_star.atlas = m_sprStar.atlas;
			spr_star.spriteName = m_sprStar.spriteName;
			spr_star.SetDimensions(45, 44);
			spr_star.transform.localScale = Vector3.one;

			spr_star.depth = 80;
		}
	}

	/// <summary>
	/// Raises the load character event.
	/// </summary>
	/// <returns>The load character.</returns>
	private GameObject OnLoadCharacter(string uri, string prefabName)
	{
		// Reuses a pooled instance when ObjectPool has one under the prefab name. Otherwise the
		// load callback assigns the captured clone and names it, and the method returns whatever
		// clone holds when ResourceHelper.Instantiate returns.
		GameObject clone = ObjectPool.GetInstance().Get(prefabName);
		if (clone != null)
			return clone;
		ResourceHelper.Instantiate(uri, uri, (name, res) => 
		       {
			clone = Instantiate(res) as GameObject;
			clone.transform.name = prefabName;
		}, true, false);
		return clone;
	}

	/// <summary>
	/// Sets the state of the button.
	/// </summary>
	/// <param name="n_index">N_index.</param>
	/// <param name="b_touch">If set to <c>true</c> b_touch.</param>
	private void SetBtnState(int n_index, bool b_touch)
	{
		// Expects a Btn_point_{index} child that has a BoxCollider and a Background sprite.
		Transform go_btn = m_tfBtnParent.Find("Btn_point_" + n_index);

		BoxCollider cld_btn = go_btn.GetComponent<BoxCollider>();

		// The collider and tint change only when the state differs, so a button already in the
		// matching state keeps its colour; the road is recoloured on every call.
		if(cld_btn.enabled != b_touch)
		{
			Color temp_color = Color.white;
			if(false == b_touch)
			{
				temp_color = Color.gray;
			}

			cld_btn.enabled = b_touch;

			UISprite spr_btn = go_btn.FindChild("Background").GetComponent<UISprite>();
			spr_btn.color = temp_color;
		}

		//设置道路颜色
		SetRoadPointState(n_index, b_touch);
	}

	/// <summary>
	/// Sets the state of the road point.设置道路状态
	/// </summary>
	/// <param name="n_index">N_index.</param>
	/// <param name="b_touch">If set to <c>true</c> b_touch.</param>
	private void SetRoadPointState(int n_index, bool b_touch)
	{
		Color temp_color = Color.white;
		if(false == b_touch)
		{
			temp_color = Color.gray;
		}

		// The road leading to button n is the pair Spr_point_{n-1}_0 and _1; index 0 has no road,
		// so nothing is tinted for it.
		int n_roadBtn = n_index - 1;

		if(n_roadBtn >= 0 )
		{
			for(int i = 0; i < 2; i++)
			{
				string str_road = string.Format("Spr_point_{0}_{1}", n_roadBtn, i);
				m_tfPointParent.FindChild(str_road).GetComponent<UISprite>().color = temp_color;
			}

		}

	}


	/// <summary>
	/// Raises the click mission button event.
	/// </summary>
	/// <param name="go_item">Go_item.</param>
	public void OnClickMissionBtn(GameObject go_item)
	{

		// Maps the clicked object's name back to its index by comparing it with Btn_point_0
		// onward, up to the number of created entries.
		if(null != go_item)
		{
			string temp_name = go_item.name;

			int n_index = -1;
			for(int i = 0; i < m_nCharaCterCount; i++)
			{
				if(string.Compare(temp_name, "Btn_point_"+ i) == 0)
				{
					n_index = i;
					break;
				}
			}
			// The index is stored even when no name matched, in which case it is -1; only a match
			// opens the explanation panel.
			SceneControl.Instance.SetSelectMissionIndex(n_index);

			if(n_index != -1)
			{
				//激活面板
				UIManager.getInstance().activePanel("MissionExplainPanel", true);
			}
		}
		
		// The choice sound plays on every call, including when the item is null.
		Sound.getInstance().Play("voice_mission_choice");
	}
	
	/*隐藏自己*/
	public  override void deactivePanel()
	{
		base.deactivePanel();
	}
}
