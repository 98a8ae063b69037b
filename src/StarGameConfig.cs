/*
 * Streams star-game pickups for one section as the player climbs. SetChildInfo stores each item's
 * position, scaled by screen aspect, and UpdateStar walks two cursors over that list: loadCount_n
 * spawns items once they come within loadDis_f above the player, and unLoadCount_n returns them
 * once collected or left unLoadDis_f below. PopAllStar clears every item, stops the updates and
 * destroys this object after a short delay.
 */
using UnityEngine;
using System.Xml.Serialization;
using System.Collections;
using System.Collections.Generic;


public class StarGameConfig : MonoBehaviour {
	
	public float MaxLoadHeight_f { get; set; }
	public List<StarInfo> starPos_vec3s;
	
	private Transform self_tran;
	public Transform[] m_gTfStars;
	
	
	private Transform starParent_tran;
		
	private bool isFinish_b;
	private int starCount_n;
	private int loadCount_n;
	private int unLoadCount_n;
	
	private float loadDis_f = 6;
	private float unLoadDis_f = 5;
	public static Dictionary<StarItemType, string> _dicTypeName = null;
	
	private float absorbDisX_f = .5f;
	private float absorbDisY_f = .8f;

	void Awake()
	{
		// The static map is built once by the first Awake and shared by all instances;
		// StarGameItem matches object names against its values to find an item's type.
		if (null == _dicTypeName)
		{
			_dicTypeName = new Dictionary<StarItemType, string>();

			_dicTypeName.Add(StarItemType.BigDiamond, "xyx_DZ");
			_dicTypeName.Add(StarItemType.BigStar, "xyx_Dx");
			_dicTypeName.Add(StarItemType.Dog, "xyx_DOG");
			_dicTypeName.Add(StarItemType.Gift, "xyx_LB");
			_dicTypeName.Add(StarItemType.SmallDiamond, "xyx_xz");
			_dicTypeName.Add(StarItemType.SmallStar, "xyx_xing");

			_dicTypeName.Add(StarItemType.Rand, "xyx_rand");
			
		}
		
		self_tran = transform;
		
		GameObject starParent_obj = new GameObject();
			starParent_tran = starParent_obj.transform;
			starParent_tran.name = "starParent";
			starParent_tran.parent = self_tran;
			starParent_tran.localPosition = Vector3.zero;
		
	}
	
	/// <summary>
	/// Example: at 1280×720 the scale is about 0.889, so an item at (2, 9) is stored at about
	/// (1.78, 8.0); z is not scaled.
	/// </summary>
	public void SetChildInfo(List<SceneChildInfo> list_info)
	{
		starPos_vec3s = new List<StarInfo>();

		float totalScale = GetTotalScale();

		starCount_n = list_info.Count;
		for (int i = 0; i < starCount_n; ++i)
		{
			StarInfo temInfo = new StarInfo();
			
			temInfo.pos = list_info[i].m_v3Pos;
			temInfo.pos.x *= totalScale;
			temInfo.pos.y *= totalScale;

			temInfo.star_obj = null;
			temInfo.name_str = list_info[i].m_strName;
			
			starPos_vec3s.Add(temInfo);
		}
	}
	
	void OnEnable()
	{
		isFinish_b = false;
		loadCount_n = 0;
		unLoadCount_n = 0;
	}
	
	public void UpdateStar()
	{
		if (isFinish_b)
		{
			return ;
		}
		

		// playerY never drops below the highest height seen, held in m_fLastY, so falling back
		// doesn't move either window down.
		float starSelfY = self_tran.localPosition.y;
		float playerY = PlayerControl.Pc.PlayerRigid.localPosition.y;
		if (m_fLastY > playerY)
		{
			playerY = m_fLastY;
		}
		else
		{
			m_fLastY = playerY;
		}

		// Items load in list order and loading stops at the first one not yet in reach, so a lower
		// item later in the list waits for earlier ones. Example: own y 10, item y 3, player y 8
		// gives 13 ≤ 14, so it loads.
		if (loadCount_n < starCount_n)
		{
			for(int i = loadCount_n; i < starCount_n; ++i)
			{

				if (starSelfY + starPos_vec3s[i].pos.y <= playerY + loadDis_f && starPos_vec3s[i].pos.y < MaxLoadHeight_f)
				{
					pushOneStar(i);
					loadCount_n = i + 1;
				}
				else
				{
					break;
				}
			}
		}
		
		// Items flying to the player unload once deactivated; others once they fall 5 below the
		// player. Unloading also stops at the first item not ready.
		if (unLoadCount_n < loadCount_n)
		{
			for(int i = unLoadCount_n; i < loadCount_n; ++i)
			{
				if (starPos_vec3s[i].isMoveToPlayer_b)
				{
					if (!starPos_vec3s[i].star_obj.activeSelf)
					{
						popOneStar(i);
						unLoadCount_n = i + 1;
						
						continue;
					}
				}
				else
				{
					if (starPos_vec3s[i].star_tran.localPosition.y + starSelfY <= playerY - unLoadDis_f)
					{
						popOneStar(i);
						unLoadCount_n = i + 1;
						
						continue;
					}
				}
				
				break;
			}
		}
}
	
	private string getTargetName(string parentName_str)
	{
		string targetName_str = parentName_str;
		if (targetName_str == _dicTypeName[StarItemType.Rand])
		{
			// Random.Range gives 0..99 here: 0–70 picks Dog (71%), 90–99 BigDiamond (10%), and
			// 71–89 BigStar (19%).
			int randVal_n = Random.Range(0, 100);
			if (randVal_n <= 70)
			{
				targetName_str = _dicTypeName[StarItemType.Dog];
			}
			else if (randVal_n >= 90)
			{
				targetName_str = _dicTypeName[StarItemType.BigDiamond];
			}
			else
			{
				targetName_str = _dicTypeName[StarItemType.BigStar];
			}
		}
		
		return targetName_str;
	}
	
	
	float m_fLastY = 0;
	
	private void pushOneStar(int index_n)
	{
		
		string folderName_str = "prefab";
		string targetName_str = getTargetName(starPos_vec3s[index_n].name_str);
		
		starPos_vec3s[index_n].star_obj = SceneControl.Instance.LoadResObject(folderName_str, targetName_str);
		
		Transform star_tran = starPos_vec3s[index_n].star_obj.transform;
			star_tran.parent = starParent_tran;
			star_tran.localEulerAngles = new Vector3(0, -180, 0);
			star_tran.localScale = Vector3.one * .3f;
			star_tran.localPosition = starPos_vec3s[index_n].pos;
		
		starPos_vec3s[index_n].star_tran = star_tran;
		
		
		starPos_vec3s[index_n].isMoveToPlayer_b = false;
	}
	
	/// <summary>
	/// b_clear removes the object through the pool's Clear; otherwise it goes back through
	/// UnLoadResObject. Empty slots are skipped, so repeat calls do nothing.
	/// </summary>
	private void popOneStar(int index_n, bool b_clear = false)
	{
		

		if (starPos_vec3s[index_n].star_obj)
        {

			if (b_clear)
			{
				ObjectPool.GetInstance().Clear(starPos_vec3s[index_n].star_obj.name);
			}
			else
			{
				SceneControl.Instance.UnLoadResObject(starPos_vec3s[index_n].star_obj, starPos_vec3s[index_n].star_obj.name);
			}

			starPos_vec3s[index_n].star_obj = null;

			starPos_vec3s[index_n].star_tran = null;
					
			starPos_vec3s[index_n].isMoveToPlayer_b = false;
		}
	}
	
	/// <summary>
	/// isFinish_b makes UpdateStar return early from now on; the object itself is destroyed 0.1
	/// seconds later.
	/// </summary>
	public void PopAllStar()
	{
		for (int i = 0; i < starCount_n; ++i)
		{
			popOneStar(i, true);
		}

		isFinish_b = true;
		
		StartCoroutine("DelayUnLoad");
	}
	
	public static float GetTotalScale()
	{
		return (Screen.width * 1.0f/Screen.height * .5f);
	}
	
	IEnumerator DelayUnLoad()
	{
		yield return new WaitForSeconds(.1f);
		
		Destroy(this.gameObject);
	}
		

}
