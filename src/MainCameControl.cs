/// <summary>
/// 主屏幕摄像机控制
/// </summary>

#region 引用

using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

#endregion

/// <summary>
/// Static handle set in Awake; the most recently awakened instance replaces any earlier one, and
/// other scripts reach the camera through it.
/// </summary>
[AddComponentMenu("Baba/Camera/MainCameControl")]
public class MainCameControl : MonoBehaviour
{
	#region 私有变量

	static public MainCameControl Mc;					//主屏幕控制

	/// <summary>
	/// Cached in Start (and settable through Tranself); every follow step writes this camera's pose
	/// through it.
	/// </summary>
	private Transform tranself;			//摄像机组件

	Vector3 DisCamAndPlayer;			//摄像机和玩家的初始距离

	public Vector3 DeathAnchorStart {get; private set;}
	public Vector3 DeathAnchorEnd{get; private set;}

	/// <summary>
	/// Player-owned transform whose world pose the camera copies each frame; all camera tweens here
	/// move or rotate this anchor, never the camera itself.
	/// </summary>
	private Transform cameraAnchor;

	/// <summary>
	/// Alternative anchor that FollowPlayer copies instead of cameraAnchor while isLockCamera is
	/// true.
	/// </summary>
	private Transform cameraLockAnchor;

	/// <summary>
	/// Anchor's local position at Start shifted by (0, -1, +1); ResetCamAnchor returns to it and
	/// the follow events offset from it.
	/// </summary>
	private Vector3 initCamAnchorPos;
	public bool isLockCamera{get; set;}

	private Vector3 initCamAnchorRot;

	public bool IsLazyFollow_b{get; set;}

	private Vector3 camAnchorPos;
	private Vector3 camAnchorRot;

	private GameObject rotate_obj;

	/// <summary>
	/// Anchor local pose recorded in Start for the intro; MoveToGameComPos tweens to it once the
	/// player starts updating.
	/// </summary>
	private Vector3 m_v3BeginGamePos = Vector3.zero;
	private Vector3 m_v3BeginGameAng = Vector3.zero;

	/// <summary>
	/// Lets LateUpdate call MoveToGameComPos only on the first frame the player is updating.
	/// </summary>
	bool b_beginComPos = false;

	private bool m_bFrontView;		//是否正看

	#endregion

	#region 序列化字段

	public Transform Tranself
	{
		set { tranself = value;	}
		get { return tranself;	}
	}
	
	#endregion

	#region unity 事件

	void Awake()
	{
		Mc = this;

		IsLazyFollow_b = false;
	}

	void Start()
	{
		tranself = transform;
		
		// Both anchors come from PlayerControl.Pc, so the player must exist before this Start
		// runs.
		cameraAnchor = PlayerControl.Pc.GetCameraAnchor();
		cameraLockAnchor = PlayerControl.Pc.GetCameraLockAnchor();
		isLockCamera = false;
		
		// Captured before the intro translations below, so the reset pose is unaffected by them.
		initCamAnchorPos = cameraAnchor.localPosition;
		float delevelue_z = 1.0f;
		initCamAnchorPos.y -= delevelue_z;
		initCamAnchorPos.z += delevelue_z;

		initCamAnchorRot = cameraAnchor.localEulerAngles;

		if (!Game.GetInstance().FnishStartRoad)
		{
			// Intro: the anchor moves 1 down and 2 forward along its own axes and the camera snaps
			// there; the pose at net 0.5 down and 1 forward is stored as the begin pose, then the
			// anchor returns to the 1-down, 2-forward spot so the later tween has distance to
			// cover.
			cameraAnchor.Translate(Vector3.up * -1.0f, Space.Self);
			cameraAnchor.Translate(Vector3.forward * 2.0f, Space.Self);

			tranself.position = cameraAnchor.position;
			tranself.eulerAngles = cameraAnchor.eulerAngles;

			cameraAnchor.Translate(Vector3.up * 0.5f, Space.Self);
			cameraAnchor.Translate(Vector3.forward * -1.0f, Space.Self);
			m_v3BeginGamePos = cameraAnchor.localPosition;
			m_v3BeginGameAng = cameraAnchor.localEulerAngles;
			cameraAnchor.Translate(Vector3.up * -0.5f, Space.Self);
			cameraAnchor.Translate(Vector3.forward * 1.0f, Space.Self);
		}

		// 添加死亡时镜头拉远状态锚点位置信息
		DeathAnchorStart = new Vector3(0.0f, -0.7f, 0.9f);
		DeathAnchorEnd = new Vector3(0.0f, -2.5f, 1.2f);
	
	}

	/// <summary>
	/// Runs after Update, so the player and its anchors have already moved this frame when the
	/// camera copies them.
	/// </summary>
	void LateUpdate()
	{
		if (!PlayerControl.Pc)
		{
			return;
		}

		if (PlayerControl.Pc.IsUpdate)
		{

			if(!b_beginComPos)
			{
				b_beginComPos = true;
				MoveToGameComPos();
			}

			// While the player is dead, following stops and the camera keeps its last pose.
			if (Game.GetInstance().playerState != PlayerState.Death)
			{
				FollowPlayer();
			}
		}
	}

	#endregion

	/// <summary>
	/// 设置是否正视角度
	/// </summary>
	/// <param name="b_value"></param>
	public void SetIsFront(bool b_value)
	{
		m_bFrontView = b_value;
	}

	/// <summary>
	/// 获取碰撞后正看
	/// </summary>
	/// <returns></returns>
	public bool GetIsFront()
	{
		return m_bFrontView;
	}

	/// <summary>
	/// Tweens the anchor to a fixed local pose over 0.8s; on completion iTween calls
	/// OnAfterJumpChange on this object, which returns to the initial pose after 1s delays over 1s.
	/// </summary>
	public void OnJumpChangeCamera()
	{
		Vector3 pos = new Vector3(1.53f, 3.55f, -4.08f);
		Vector3 ang = new Vector3(22.66f, -10.31f, -4.01f);
		float time_f = 0.8f;

		Hashtable ht_args = new Hashtable();
		ht_args.Add("position", pos);
		ht_args.Add("time", time_f);
		ht_args.Add("easetype", iTween.EaseType.linear);
		ht_args.Add("islocal", true);
		ht_args.Add("oncomplete", "OnAfterJumpChange");
		ht_args.Add("oncompletetarget", gameObject);
		iTween.MoveTo(cameraAnchor.gameObject, ht_args);
		iTween.RotateTo(cameraAnchor.gameObject, iTween.Hash("rotation", ang, "time", time_f, "islocal", true, "easetype", iTween.EaseType.linear));
	}

	void OnAfterJumpChange()
	{
		ResetCamAnchor(1, 1, 1);
	}

	void MoveToGameComPos()
	{
		if (!Game.GetInstance().FnishStartRoad)
		{
			iTween.MoveTo(cameraAnchor.gameObject, iTween.Hash ("position", m_v3BeginGamePos, "time", 0.8f, "islocal", true, "easetype", iTween.EaseType.linear));
			iTween.RotateTo(cameraAnchor.gameObject, iTween.Hash ("rotation", m_v3BeginGameAng, "time", 0.8f, "islocal", true, "easetype", iTween.EaseType.linear));
		}
	}

	#region 摄像机跟随，以及摄像机抖动

	public void FollowPlayer()
	{
		if (isLockCamera)
		{
			camAnchorPos = cameraLockAnchor.position;
			camAnchorRot = cameraLockAnchor.eulerAngles;
		}
		else
		{
			camAnchorPos = cameraAnchor.position;
			camAnchorRot = cameraAnchor.eulerAngles;
		}

		// Lerp clamps its factor to 1: at 60 fps deltaTime is about 0.0167, giving 1.67 and 16.7,
		// so both branches land exactly on the anchor; the lazy branch only trails when a frame is
		// shorter than 0.01s.
		if (IsLazyFollow_b)
		{
			tranself.position = Vector3.Lerp(tranself.position, camAnchorPos, Time.deltaTime * 100.0f);
			tranself.eulerAngles = Vector3.Lerp(tranself.eulerAngles, camAnchorRot, Time.deltaTime * 100.0f);
		}
		else
		{
			tranself.position = Vector3.Lerp(tranself.position, camAnchorPos, Time.deltaTime * 1000.0f);
			tranself.eulerAngles = Vector3.Lerp(tranself.eulerAngles, camAnchorRot, Time.deltaTime * 1000.0f);
		}
	}

	/// <summary>
	/// 高速奔跑时上下颠簸的视觉效果
	/// </summary>
	public void HighwayFollowEvent()
	{
		if(Game.GetInstance().propsState == PropsState.SurperMan)
		{
			return;
		}
		// resetPos is initCamAnchorPos lowered 1 and pulled back 2 in local space; it is used only
		// once the start road is finished.
		Vector3 resetPos = initCamAnchorPos;
		resetPos.y = resetPos.y - 1.0f;
		resetPos.z = resetPos.z - 2.0f;
		if(!Game.GetInstance().FnishStartRoad)
		{
			float time_f = 0.5f;

			Vector3 pos = new Vector3(0.0f, 2.018f, -1.949f);
			
			Hashtable ht_args = new Hashtable();
			ht_args.Add("position", pos);
			ht_args.Add("time", time_f);
			ht_args.Add("islocal", true);
			ht_args.Add("easetype", iTween.EaseType.linear);
			iTween.MoveTo(cameraAnchor.gameObject, ht_args);
			
			Vector3 ang = new Vector3(22.8f, 0.0f, 0.0f);
			Hashtable ht_args2 = new Hashtable();
			ht_args2.Add("rotation", ang);
			ht_args2.Add("time", time_f);
			ht_args2.Add("islocal", true);
			ht_args2.Add("easetype", iTween.EaseType.linear);
			iTween.RotateTo(cameraAnchor.gameObject, ht_args2);
		}
		else
		{	
			// ResetCamAnchor first destroys running anchor tweens and any superman pivot, then
			// schedules the return to the initial pose after 1s; the MoveTo after it adds a 0.5s
			// position tween toward resetPos.
			ResetCamAnchor(1.0f, 1.0f, 0.5f);
			iTween.MoveTo(cameraAnchor.gameObject, iTween.Hash("position", resetPos, "time", 0.5f, "islocal", true, "easetype", iTween.EaseType.linear));
		}
	}
	
	/// <summary>
	/// 摄像头持续跟随事件
	/// </summary>
	/// <param name="y">Y.</param>
	/// <param name="z">Z.</param>
	public void UniFollowEvent(float y, float z)
	{
		// Not cumulative: y = 0.5, z = -1 targets initCamAnchorPos + (0, 0.5, -1) wherever earlier
		// calls left the anchor.
		Vector3 resetPos = initCamAnchorPos;
		resetPos.y = initCamAnchorPos.y + y;
		resetPos.z = initCamAnchorPos.z + z;
		
		iTween.MoveTo(cameraAnchor.gameObject, iTween.Hash("position", resetPos, "time", 0.5f, "islocal", true, "easetype", iTween.EaseType.linear));
	}
	
	/// <summary>
	/// 恐龙追逐镜头
	/// </summary>
	public void SetDinosaurPos()
	{
		float time_f = 0.5f;

		Vector3 pos = new Vector3(0.0f, 8.54f, -8.4f);
		Hashtable ht_args = new Hashtable();
		ht_args.Add("position", pos);
		ht_args.Add("time", time_f);
		ht_args.Add("islocal", true);
		ht_args.Add("easetype", iTween.EaseType.linear);
		iTween.MoveTo(cameraAnchor.gameObject, ht_args);
		
		Vector3 ang = new Vector3(25.59f, 0.0f, 0.0f);
		Hashtable ht_args2 = new Hashtable();
		ht_args2.Add("rotation", ang);
		ht_args2.Add("time", time_f);
		ht_args2.Add("islocal", true);
		ht_args2.Add("easetype", iTween.EaseType.linear);
		iTween.RotateTo(cameraAnchor.gameObject, ht_args2);
		
		// After the pull-back tween, the coroutine adds a shake.
		StopCoroutine("SetDinosauerAction");
		StartCoroutine(SetDinosauerAction(time_f));
	}
	
	IEnumerator SetDinosauerAction(float f_delty)
	{
		// Waits the 0.5s transition plus 0.3s (0.8s), then starts a ping-pong MoveBy of 0.5 on
		// local z every 0.15s that loops until the anchor's tweens are destroyed, for example by
		// ResetCamAnchor.
		yield return new WaitForSeconds(f_delty + 0.3f);

		Hashtable args1 = new Hashtable();
		args1.Add("time", 0.15f);
		args1.Add("amount", new Vector3(0, 0, 0.5f));
		args1.Add("islocal", true);
		args1.Add("looptype", iTween.LoopType.pingPong);
		args1.Add("easetype", iTween.EaseType.linear);
		iTween.MoveBy(cameraAnchor.gameObject, args1);
	}
	
	public void SuperManFollowEvent()
	{
		// Creates a pivot 3 units ahead of the player body and parents the anchor to it, so
		// rotating the pivot over 1.8s swings the camera around that point.
		rotate_obj = new GameObject();
		rotate_obj.name = "rotate_obj";
		rotate_obj.transform.parent = PlayerControl.Pc.PlayerBody;
		rotate_obj.transform.localPosition = new Vector3(0, 0, 3);
		rotate_obj.transform.localEulerAngles = new Vector3(0, 0, 0);

		cameraAnchor.parent = rotate_obj.transform;
		
		float time_f = 1.8f;

		float ang = -20.0f;
		iTween.RotateTo(rotate_obj, iTween.Hash("rotation", new Vector3(ang, -120, -10), "time", time_f, "islocal", true, "easetype", iTween.EaseType.linear));

		StopCoroutine("backRotate");
		// Started by name so that the StopCoroutine by name above can cancel a pending return
		// swing.
		StartCoroutine("backRotate", time_f);
	}
	
	IEnumerator backRotate(float time_f)
	{
		// Waits 1.8 + 0.8 = 2.6s, swings the pivot to (-10, -240, 0) over the same 1.8s, then
		// calls ResetBackRotate when done.
		yield return new WaitForSeconds(time_f + 0.8f);

		if (rotate_obj)
		{
			iTween.RotateTo(rotate_obj, iTween.Hash("rotation", new Vector3(-10, -240, 0), "time", time_f, "islocal", true, "easetype", iTween.EaseType.linear, "oncomplete", "ResetBackRotate", "oncompletetarget", gameObject));
		}
	}
	
	void ResetBackRotate()
	{
		if (rotate_obj)
		{
			// The anchor must leave the pivot before Destroy, because destroying a parent also
			// destroys its children; the name check matches the pivot named rotate_obj.
			if (cameraAnchor.parent.gameObject.name.Contains("rotate"))
			{
				cameraAnchor.parent = PlayerControl.Pc.PlayerBody;
			}

			Destroy(rotate_obj);
			rotate_obj = null;
		}
	}

	public void ResetRotateToOrginPos()
	{
		if (rotate_obj && cameraAnchor.parent.gameObject.name.Contains("rotate"))
		{
			// Saves the anchor's pose relative to the pivot and reapplies it relative to the
			// player body, so the camera takes that offset from the body instead of keeping the
			// world pose that reparenting preserves.
			Quaternion q = cameraAnchor.localRotation;
			Vector3 pos = cameraAnchor.localPosition;
			ResetBackRotate();
			cameraAnchor.localPosition = pos;
			cameraAnchor.localRotation = q;
		}
	}

	/// <summary>
	/// Existing tweens are destroyed first so none keeps driving the anchor against the reset; the
	/// delays let the move and rotation start later, and the front-view flag is cleared.
	/// </summary>
	public void ResetCamAnchor(float moveDelay = 0, float rotateDelay = 0, float f_time = 0.5f)
	{
		RemoveCamerItween();
		ResetBackRotate();
		iTween.MoveTo(cameraAnchor.gameObject, iTween.Hash("position", initCamAnchorPos, "delay", moveDelay, "time", f_time, "islocal", true, "easetype", iTween.EaseType.linear));
		iTween.RotateTo(cameraAnchor.gameObject, iTween.Hash("rotation", initCamAnchorRot, "delay", rotateDelay, "time", f_time, "islocal", true, "easetype", iTween.EaseType.linear));
		
		m_bFrontView = false;
	}

	public void RemoveCamerItween()
	{
		// GetComponents yields an empty array when the anchor has no tweens, so the loop then does
		// nothing.
		iTween[] itweenAry = cameraAnchor.gameObject.GetComponents<iTween>();
		if (itweenAry != null)
		{
			for (int i = 0, count = itweenAry.Length; i < count; i++)
			{
				if (itweenAry[i])
				{
					Destroy(itweenAry[i]);
				}
			}
		}
	}

	/// <summary>
	/// Two-second linear transition to a higher, farther fixed local pose.
	/// </summary>
	public void FlyToolCamera()
	{
		float time_f = 2.0f;

		Vector3 pos = new Vector3(0.0f, 3.939f, -7.079f);
		Hashtable ht_args = new Hashtable();
		ht_args.Add("position", pos);
		ht_args.Add("time", time_f);
		ht_args.Add("islocal", true);
		ht_args.Add("easetype", iTween.EaseType.linear);
		iTween.MoveTo(cameraAnchor.gameObject, ht_args);

		Vector3 ang = new Vector3(22.8f, 0.0f, 0.0f);
		Hashtable ht_args2 = new Hashtable();
		ht_args2.Add("rotation", ang);
		ht_args2.Add("time", time_f);
		ht_args2.Add("islocal", true);
		ht_args2.Add("easetype", iTween.EaseType.linear);
		iTween.RotateTo(cameraAnchor.gameObject, ht_args2);
	}

	/// <summary>
	/// Two-second linear transition to a low, close fixed local pose.
	/// </summary>
	public void InTunnelCamera()
	{
		float time_f = 2.0f;

		Vector3 pos = new Vector3(0.0f, 1.78f, -3.16f);
		Hashtable ht_args = new Hashtable();
		ht_args.Add("position", pos);
		ht_args.Add("time", time_f);
		ht_args.Add("islocal", true);
		ht_args.Add("easetype", iTween.EaseType.linear);
		iTween.MoveTo(cameraAnchor.gameObject, ht_args);
		
		Vector3 ang = new Vector3(13.75f, 0.0f, 0.0f);
		Hashtable ht_args2 = new Hashtable();
		ht_args2.Add("rotation", ang);
		ht_args2.Add("time", time_f);
		ht_args2.Add("islocal", true);
		ht_args2.Add("easetype", iTween.EaseType.linear);
		iTween.RotateTo(cameraAnchor.gameObject, ht_args2);
	}

	#endregion
}
