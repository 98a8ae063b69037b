/*
 * In-mission progress bar. Start reads three pass thresholds from the mission controller, places
 * the first two star markers along the bar in proportion to the third, and shows the mission's
 * second target text. LateUpdate then tracks the current value each frame, lighting stars,
 * toggling the bar effect and updating the count label. With no mission controller the panel
 * deactivates itself.
 */
using UnityEngine;

/// <summary>
/// Class MissionProgressPanel.
/// </summary>
public class MissionProgressPanel : PanelBase
{
	/// <summary>
	/// The m_ui slider.
	/// </summary>
	private UISlider m_uiSlider = null;

	/// <summary>
	/// The m_lab number.
	/// </summary>
	private UILabel  m_labNum = null;

	/// <summary>
	/// The m_g spr star.
	/// </summary>
	private UISprite[] m_gSprStar = null;

	/// <summary>
	/// The m_tf effect.
	/// </summary>
	private Transform m_tfEffect = null;

	/// <summary>
	/// The m_f bar length.
	/// </summary>
	private float m_fBarLength = 0f;

	/// <summary>
	/// The m_g f pass value.用于设置星
	/// </summary>
	private float[] m_gFPassValue = null;

	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start ()
	{
		Transform tf_progress = transform.FindChild("Progress Bar");
		m_uiSlider = tf_progress.GetComponent<UISlider>();

		m_tfEffect = tf_progress.FindChild("Eff_UInengliangtiao");

		m_labNum = tf_progress.FindChild("Lab_num").GetComponent<UILabel>();
		m_gSprStar = new UISprite[3];
		for(int i = 0; i < 3; i++)
		{
			m_gSprStar[i] = tf_progress.FindChild(string.Format("Spr_{0}", i)).GetComponent<UISprite>();
		}

		if(SceneControl.Instance.m_missionControl != null)
		{
			// Thresholds act as one-star, two-star and full values, with index 2 as the bar
			// maximum; e.g. 100, 200 and 300 on a bar 600 wide put the first two markers at x 200
			// and 400. The third marker keeps its layout position.
			m_gFPassValue = SceneControl.Instance.m_missionControl.GetPassMissionValue();

			float n_star1 = m_gFPassValue[0] / m_gFPassValue[2];
			float n_star2 = m_gFPassValue[1] / m_gFPassValue[2];

			m_fBarLength = m_uiSlider.foregroundWidget.width;


			Vector3 temp_pos = m_gSprStar[0].transform.localPosition;
			temp_pos.x = m_fBarLength * n_star1;
			m_gSprStar[0].transform.localPosition = temp_pos;

			temp_pos = m_gSprStar[1].transform.localPosition;
			temp_pos.x = m_fBarLength * n_star2;
			m_gSprStar[1].transform.localPosition = temp_pos;

			m_labNum.text = string.Format("{0}/{1}", 0, m_gFPassValue[2]);


			UILabel lab_explain = tf_progress.FindChild("Lab_explain").GetComponent<UILabel>();
			int n_curIndex = SceneControl.Instance.GetSelectMissionIndex();
			MissionExplainInfo me_info = MissionSceneController.GetMaxRewardInfo(n_curIndex);
			lab_explain.text = me_info.m_gStrTarget[1];
		}
		else
		{
			UIManager.getInstance().activePanel("MissionProgressPanel", false);
		}
	}

	/// <summary>
	/// LateUpdate runs after every Update in the frame, so the bar reflects this frame's mission
	/// value.
	/// </summary>
	void LateUpdate()
	{
		OnUpdateMissionProgress();
	}

	/// <summary>
	/// Raises the update progress information event.
	/// </summary>
	private void OnUpdateMissionProgress()
	{
		if(SceneControl.Instance.m_missionControl != null)
		{
			// The else-if chain lights only the highest star reached in a given call; lower stars
			// are lit in the calls when the value passed their thresholds.
			float n_typeValue = SceneControl.Instance.m_missionControl.GetMissionTypeValue();

			//--------关卡星星--------
			if(n_typeValue >= m_gFPassValue[2])
			{
				m_gSprStar[2].color = Color.white;
				m_gSprStar[2].transform.FindChild("Eff_xingC01").gameObject.SetActive(true);
			}
			else if(n_typeValue >= m_gFPassValue[1])
			{
				m_gSprStar[1].color = Color.white;
				m_gSprStar[1].transform.FindChild("Eff_xingC01").gameObject.SetActive(true);
			}
			else if(n_typeValue >= m_gFPassValue[0])
			{
				m_gSprStar[0].color = Color.white;
				m_gSprStar[0].transform.FindChild("Eff_xingC01").gameObject.SetActive(true);
			}
			//--------关卡星星--------

			float n_value = n_typeValue/m_gFPassValue[2] ;

			// The bar effect is shown while progress is strictly between 0 and 1, and hidden once
			// the goal is reached, where the fraction is clamped to 1. For example, 150 of 300
			// sets the slider to 0.5 and the label to 150/300.
			if(n_value > 0.0f && n_value <1.0f)
			{
				if(m_tfEffect.gameObject.active == false)
				{
					m_tfEffect.gameObject.SetActive(true);
				}
			}

			if(n_value >= 1f)
			{
				if(m_tfEffect.gameObject.active)
				{
					m_tfEffect.gameObject.SetActive(false);
				}
				n_value = 1f;
			}

			m_uiSlider.value = n_value;
			// Both numbers are truncated to whole numbers for display.
			m_labNum.text = string.Format("{0}/{1}", (int)n_typeValue, (int)m_gFPassValue[2]);
		}
		else
		{
			UIManager.getInstance().activePanel("MissionProgressPanel", false);
		}
	}

}
