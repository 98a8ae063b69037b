/*
 * Common behaviour for a boss object. Awake adds an animation manager and sets wrap modes; Start
 * plays Stand and takes the game's move speed. Each frame, while m_bMoving is set, the boss
 * advances along Z and adds the distance moved to BossControl's total. Hits play a beaten
 * animation and pass damage to the OnMissHp hook. The class can spawn pillars, bombs, dogs and red
 * dogs, each registered with BossObstacleManager. It can also drive a short camera shake through
 * iTween.
 */
using UnityEngine;
using System.Collections;

public class BossItemBase : MonoBehaviour {
	public EnBossKind m_bossKindItem {
		get;
		set;
	}

	public AnimManagerBase m_animManager {
		get;
		set;
	}

	public bool m_bMoving {
		get;
		set;
	}

	/// <summary>
	/// Units per second along +Z, applied in BossItemMoving.
	/// </summary>
	public float m_fMoveSpeed {
		get;
		set;
	} 

	// hp Bar
	protected GameObject m_goHp {
		get;
		set;
	}

	protected float m_fHP {
		get;
		set;
	}

	protected float m_fAllHP {
		get;
		set;
	}

	// Camera Shaking
	private bool	m_bIsShackingCamera {
		set;
		get;
	}

	/// <summary>
	/// Local Y that OnInitCamera tweens the camera anchor back to after a shake.
	/// </summary>
	private Vector3 m_v3ShackInitPos {
		set;
		get;
	}

	public virtual void Awake()
	{
		m_animManager = this.gameObject.AddComponent<AnimManagerBase>();
		// Standby clips play once; Die_3 loops so the boss stays in its final death pose.
		m_animManager.UpdateOneAnimMode(AnimManagerBase.EnAnimState.StandBy_1, WrapMode.Once);
		m_animManager.UpdateOneAnimMode(AnimManagerBase.EnAnimState.StandBy_2, WrapMode.Once);
		m_animManager.UpdateOneAnimMode(AnimManagerBase.EnAnimState.StandBy_3, WrapMode.Once);
		m_animManager.UpdateOneAnimMode(AnimManagerBase.EnAnimState.StandBy_4, WrapMode.Once);
		m_animManager.UpdateOneAnimMode(AnimManagerBase.EnAnimState.Die_3, WrapMode.Loop);

		m_bIsShackingCamera = false;
		m_v3ShackInitPos = Vector3.zero;

	}

	public virtual void Start()
	{
		m_animManager.Play(AnimManagerBase.EnAnimState.Stand);
		m_fMoveSpeed = Game.GetInstance().moveSpeedState.getSpeed();
	}

	public virtual void PlayDieAnimation()
	{
		// Die_1 plays first, then Die_3 loops. The end flag is what obstacles and spawners check
		// in order to stop.
		m_animManager.CrossFadeQueue(AnimManagerBase.EnAnimState.Die_1, AnimManagerBase.EnAnimState.Die_3, 1.0f);
		BossControl.BC.m_bIsEnd = true;
		UIManager.getInstance().activePanel("BossGiftPanel", true);
	}

	public virtual void Update()
	{
		if (m_bMoving) {
			float f_fMoved = BossItemMoving();
			// The distance is accumulated on BossControl, so the total rises only on frames where
			// the boss moved.
			BossControl.BC.m_fMoveDistance += f_fMoved;
		}
	}

	protected virtual float BossItemMoving()
	{
		float f_temp = 0;
		// The boss stands still and returns 0 while the player isn't updating or has died, so the
		// total distance stops too.
		if (PlayerControl.Pc.IsUpdate && Game.GetInstance().playerState != PlayerState.Death)
		{
			f_temp = m_fMoveSpeed * Time.deltaTime;

			Vector3 v3_pos = this.transform.position;
			v3_pos.z += f_temp;
			this.transform.position = v3_pos;
		}

		return f_temp;
	}


	public virtual void RemovBossItme()
	{
		Destroy(this.gameObject);
	}

	public virtual void PlayBehitAnim(float f_missHp = 0)
	{
		// Hits after the player's death are ignored: no animation plays and there is no damage.
		if (Game.GetInstance().playerState == PlayerState.Death) {
			return;
		}

		// The beaten clip plays and then returns to Stand; damage is applied afterwards through
		// the subclass hook.
		m_animManager.CrossFadeQueue(AnimManagerBase.EnAnimState.Beaten_1, AnimManagerBase.EnAnimState.Stand);
		OnMissHp(f_missHp);
	}

	public virtual Vector3 GetAttackBossPoi()
	{
		Vector3 v3_bossPoi = Vector3.zero;

		Transform tf_temp = GetAttackBossTransform();

		v3_bossPoi = tf_temp.position;

		
		return v3_bossPoi;
	}

	public virtual Transform GetAttackBossTransform()
	{
		Transform gobj_root = this.transform.Find("attack_poi");
		return gobj_root;
	}


	public virtual void CreateOnePillar(Vector3 v3_posInfo, BossTarget targer = null)
	{		
		string str_dogName = "block_D_anjiezhuzi";
		string str_pathDog = "prefab/" + str_dogName;

		ResourceHelper.Instantiate(str_pathDog, str_pathDog, (name, res) => {
			GameObject gobj_obj = (GameObject)Instantiate (res);
			gobj_obj.transform.name = str_dogName;
			// The obstacle is registered before its component is added; the id is stored on the
			// component afterwards so RemoveObstacle can find it.
			var n_id = BossObstacleManager.GetIntance ().AddObstacleToDictionary (gobj_obj);
			BossObstacle obstacle = gobj_obj.AddComponent<BossObstacle> ();
			obstacle.SetTargetUI (targer);
			obstacle.SetBornPos (this.transform.position, v3_posInfo);
			obstacle.m_nId = n_id;
		}, true);
	}

	public virtual void CreateOneBoomdan(Vector3 v3_posInfo, BossTarget targer = null)
	{
		string str_boomName = "boomdan";
		string str_pathDog = "prefab/" + str_boomName;
		
		ResourceHelper.Instantiate(str_pathDog, str_pathDog, (name, res) => {
			GameObject gobj_obj = (GameObject)Instantiate (res);
			gobj_obj.transform.name = str_boomName;
			// Bombs are registered only once.
			BossAnJieBoom obstacle = gobj_obj.AddComponent<BossAnJieBoom> ();
			obstacle.SetBornPos (this.transform.position, v3_posInfo);
			// The target UI is handed to the bomb so it can be cleared later.
			obstacle.SetTargetUI (targer);
			obstacle.m_nId = BossObstacleManager.GetIntance().AddObstacleToDictionary(gobj_obj);
		}, true);
	}

	public virtual void CreateOneDog(Vector3 v3_posInfo, BossTarget targer = null)
	{	
		string str_dogName = "player_boss_dog";
		string str_pathDog = "prefab/" + str_dogName;

		ResourceHelper.Instantiate(str_pathDog, str_pathDog, (name, res) => {
			GameObject gobj_obj = (GameObject)Instantiate (res);
			gobj_obj.transform.name = str_dogName;
			// Registered once; the id is kept for removal.
			var n_id = BossObstacleManager.GetIntance ().AddObstacleToDictionary (gobj_obj);
			BossAnJieDog obstacle = gobj_obj.AddComponent<BossAnJieDog> ();
			obstacle.SetBornPos (this.transform.position, v3_posInfo);
			obstacle.SetTargetUI (targer);
			obstacle.m_nId = n_id;
		}, true);
	}

	// 需子孙重写方法
	public virtual void CreateOneRedDog(Vector3 v3_posInfo, BossTarget target = null)
	{
		string str_dogName = "player_boss_dog02";
		string str_pathDog = "prefab/" + str_dogName;

		ResourceHelper.Instantiate(str_pathDog, str_pathDog, (name, res) => {
			GameObject gobj_obj = (GameObject)Instantiate (res);
			gobj_obj.transform.name = str_dogName;
			var n_id = BossObstacleManager.GetIntance ().AddObstacleToDictionary (gobj_obj);
			BossRedDog obstacle = gobj_obj.AddComponent<BossRedDog> ();
			obstacle.SetBornPos (this.transform.position, v3_posInfo);
			obstacle.m_nId = n_id;
		}, true);
	}

	/// <summary>
	/// This does nothing by default. Subclasses such as the back boss override it to turn a batch
	/// into spawned obstacles.
	/// </summary>
	public virtual void CreateAllObstacles(BossObstacleInfo[] g_allInfo)
	{

	}

	public virtual void SetHpBarVisible(bool b_visible)
	{
		// This guards bosses whose HP bar object was never assigned.
		if (m_goHp) {
			m_goHp.SetActive(b_visible);
		}
	}

	/// <summary>
	/// This hook does nothing by default; subclasses own the HP bookkeeping.
	/// </summary>
	protected virtual void OnMissHp(float f_missHp)
	{

	}

	// 子孙重写此方法
	protected virtual void CreateSmokeEffect()
	{
		string str_smokeName = "Effects-yanwu";
		string str_path = "prefab/" + str_smokeName;

		ResourceHelper.Instantiate(str_smokeName, str_path, (name, res) => {
			GameObject gobj_obj = (GameObject)Instantiate (res);
			gobj_obj.transform.name = str_smokeName;
			gobj_obj.transform.parent = this.transform;
			// The effect is parented to the boss and placed behind it at -2.3 Z, then rotated
			// upright with -90 degrees on X.
			gobj_obj.transform.localPosition = new Vector3(-0.01f, 1.13f, -2.3f);
			gobj_obj.transform.localEulerAngles = new Vector3(-90,0,0);
		}, true);
	}

	protected virtual void CreateExplosionEffect()
	{
		string str_explosionName = "Explo_lianxu";
		string str_path = "prefab/" + str_explosionName;

		ResourceHelper.Instantiate(str_explosionName, str_path, (name, res) => {
			GameObject gobj_obj = (GameObject)Instantiate (res);
			gobj_obj.transform.name = str_explosionName;
			gobj_obj.transform.parent = this.transform;
			gobj_obj.transform.localPosition =  new Vector3(-0.01f, 1.13f, -2.3f);
			gobj_obj.transform.localEulerAngles = new Vector3(-90,0,0);
		}, true);

		Invoke("RemoveExplosionEffect", 4);
	}

    public virtual void OnBeginShackCamera()
	{
	}

	private void OnInitCamera()
	{
		OnShackByPosition(m_v3ShackInitPos, false);
	}

	private void OnShackByPosition(Vector3 v3_pos, bool b_init)
	{
		Transform tf_cameraRoot = PlayerControl.Pc.GetCameraAnchor();
		Hashtable ht = new Hashtable();
		// iTween settings: tween only the local Y to the given value over 0.05s at constant speed.
		// The completion message is sent back to this object.
		ht.Add("y", v3_pos.y);
		ht.Add("time", 0.05f);
		ht.Add("islocal", true);
		ht.Add ("easetype", iTween.EaseType.linear);
		// With b_init true, the completion calls OnInitCamera, which tweens back to
		// m_v3ShackInitPos and then calls OnEndShackCamera to clear the shaking flag.
		if (b_init == true) {
			ht.Add("oncomplete", "OnInitCamera");
		} else {
			ht.Add("oncomplete", "OnEndShackCamera");
		}

		ht.Add("oncompletetarget", this.gameObject);
		iTween.MoveTo(tf_cameraRoot.gameObject, ht);
	}

	private void OnEndShackCamera()
	{
		m_bIsShackingCamera = false;
	}
}
