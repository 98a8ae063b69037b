/*
 * Runs a boss that moves away from the player, with 10 HP. Each batch of obstacle infos spawns
 * dogs and red dogs behind it, then schedules the next batch through BossControl after 3.5s.
 * Damage lowers HP and updates the HP bar. At zero HP it clears all obstacles, queues the death
 * animations and starts a timed chain of sounds, smoke and explosion effects, and music changes.
 */
using UnityEngine;

public class BossItemAnJieBack : BossItemBase {

	public BossItemAnJieBack()
	{
	}

	public override void Awake()
	{
		base.Awake();
		// HP is set in Awake so it is in place before any hit arrives. OnMissHp uses m_fAllHP as
		// the denominator for the bar fraction.
		m_fAllHP = 10;
		m_fHP = m_fAllHP;
	}

	public override void Start()
	{
		base.Start();
		// The base Start sets the speed from the game's move speed, so it must run first; this
		// line then overrides it to zero.
		m_fMoveSpeed = 0;
		m_goHp = this.transform.Find("bossHP").gameObject;
		m_goHp.transform.localScale = new Vector3(2.68f, 0.401f, 2.68f);
	}

	public override void CreateAllObstacles(BossObstacleInfo[] g_allInfo)
	{
		// Once the fight has ended, no batch is spawned and the 3.5s re-schedule below is skipped,
		// which stops the spawn loop.
		if (BossControl.BC.m_bIsEnd == true) {
			return;
		}

		int  n_arrayLength = g_allInfo.Length;
		for(int i = 0; i < n_arrayLength; ++i) {
			// Turns spawn distance into a negative Z offset, pushed back 4 more units. For
			// example, m_nBornDis 2 gives -6, and SetBornPos subtracts that to place the dog 6
			// units ahead of the boss on Z.
			float f_posz = (g_allInfo[i].m_nBornDis + 4) * (-1);
			Vector3 v3_posInfo = new Vector3(g_allInfo[i].m_nRoadIndex, 1.0f, f_posz);
			if (g_allInfo[i].m_obstacleKind == BossObstacleKind.DOG) {
				CreateOneDog(v3_posInfo);
			} else if (g_allInfo[i].m_obstacleKind == BossObstacleKind.RED_DOG) {
				CreateOneRedDog(v3_posInfo);
			}
		}

		// This keeps the spawn loop going: BossControl.CreateObstacleInvoke presumably supplies
		// the next batch back to this method.
		Invoke("OnBeginCreateNextObstacles", 3.5f);
	}

	private void OnBeginCreateNextObstacles()
	{
		BossControl.BC.CreateObstacleInvoke();
	}

	public override void CreateOneDog(Vector3 v3_posInfo, BossTarget targer = null)
	{	
		string str_dogName = "player_boss_dog";
		string str_pathDog = "prefab/" + str_dogName;
		GameObject gobj_obj;
		BossAnJieDog obstacle = null;

		// The dog is created in a load callback. The component is written into the shared obstacle
		// variable so the effect callback below can parent to it. The dog is turned 180 degrees to
		// face the other way.
		ResourceHelper.Instantiate(str_pathDog, str_pathDog, (name, res) => {
			gobj_obj = (GameObject)Instantiate (res);
			gobj_obj.transform.name = str_dogName;
			obstacle = gobj_obj.AddComponent<BossAnJieDog> ();
			obstacle.SetBornPos (this.transform.position, v3_posInfo);
			obstacle.m_nId = BossObstacleManager.GetIntance().AddObstacleToDictionary(gobj_obj);
			obstacle.SetDogFace (180);
		}, true);


		string str_effectName = "Effect_miaozhun";
		string str_effectPath = "prefab/" + str_effectName;

		ResourceHelper.Instantiate(str_effectPath, str_effectPath, (name, res) => {
			gobj_obj = (GameObject)Instantiate (res);
			gobj_obj.transform.name = str_effectName;
			// This depends on the dog callback having run first, because obstacle is null until
			// then.
			gobj_obj.transform.parent = obstacle.transform;
			gobj_obj.transform.localPosition = new Vector3(0, 0.6f, -0.3f);
		}, true);
	}

	public override void CreateOneRedDog(Vector3 v3_posInfo, BossTarget target = null)
	{
		string str_dogName = "player_boss_dog02";
		string str_pathDog = "prefab/" + str_dogName;

		ResourceHelper.Instantiate(str_pathDog, str_pathDog, (name, res) => {
			GameObject gobj_obj = (GameObject)Instantiate (res);
			gobj_obj.transform.name = str_dogName;
			BossRedDog obstacle = gobj_obj.AddComponent<BossRedDog> ();
			obstacle.SetBornPos (this.transform.position, v3_posInfo);
			obstacle.m_nId = BossObstacleManager.GetIntance ().AddObstacleToDictionary (gobj_obj);
			obstacle.SetDogFace (180);
		}, true);
	}

	/// <summary>
	/// Death timeline from this call: the die animations and the broken-car sound at 0s, the
	/// car-stop sound at 1.0s, the death effects at 1.5s, the death voice at 1.5s, and the back
	/// music at 4.5s.
	/// </summary>
	public override void PlayDieAnimation()
	{
		base.PlayDieAnimation();
		BossObstacleManager.GetIntance().RemoveAllObstacle();
		m_animManager.CrossFadeQueue(AnimManagerBase.EnAnimState.None, AnimManagerBase.EnAnimState.Die_2, 1.0f);
		m_animManager.CrossFadeQueue(AnimManagerBase.EnAnimState.None, AnimManagerBase.EnAnimState.Stand, 1.0f);
		Music.GetInstance().Stop(Music.MusicType.Bossrun);
		Sound.getInstance().Play("voice_bosscar_broke", 1.0f, false, true);
		Invoke("OnAddSpeedMove", 1.5f);
		Invoke("PlayCarStopSound", 1.0f);
	}

	public void PlayCarStopSound()
	{
		Sound.getInstance().Play("voice_bosscar_stop", 1.0f, false, true);
		Invoke("PlayDeathVoice", 0.5f);
	}

	public void PlayDeathVoice()
	{
		Sound.getInstance().Play("voice_anjie_die", 1.0f, false, true);
		Invoke("PlayBackMusic", 3.0f);
	}

	public void PlayBackMusic()
	{
		Music.GetInstance().Stop(Music.MusicType.Boss);
		Music.GetInstance().Play(Music.MusicType.Back);
	}

	private void OnAddSpeedMove()
	{
		// die animation play done
		OnDieDo();
		// The speed is scaled after the death effects are spawned.
		m_fMoveSpeed *= 1.8f;
	}

	private void OnDieDo()
	{
		GameObject gobj_die = this.transform.Find("boss_end").gameObject;
		gobj_die.SetActive(true);

		CreateSmokeEffect();
		CreateExplosionEffect();
	}

	protected override void CreateSmokeEffect()
	{
		string str_smokeName = "Effects-yanwu";
		string str_path = "prefab/" + str_smokeName;

		ResourceHelper.Instantiate(str_smokeName, str_path, (name, res) => {
			GameObject gobj_obj = (GameObject)Instantiate (res);
			gobj_obj.transform.name = str_smokeName;
			gobj_obj.transform.parent = this.transform;
			// The effect sits at +2.3 Z, on the opposite side from the base class's -2.3.
			gobj_obj.transform.localPosition = new Vector3(-0.01f, 1.13f, 2.3f);
			gobj_obj.transform.localEulerAngles = new Vector3(-90,0,0);
		}, true);
	}

	protected override void CreateExplosionEffect()
	{
		string str_explosionName = "Explo_lianxu";
		string str_path = "prefab/" + str_explosionName;

		ResourceHelper.Instantiate(str_explosionName, str_path, (name, res) => {
			GameObject gobj_obj = (GameObject)Instantiate (res);
			gobj_obj.transform.name = str_explosionName;
			gobj_obj.transform.parent = this.transform;
			gobj_obj.transform.localPosition =  new Vector3(-0.01f, 1.13f, 2.3f);
			gobj_obj.transform.localEulerAngles = new Vector3(-90,0,0);
		}, true);

		Invoke("RemoveExplosionEffect", 4);
	}

	protected override void OnMissHp(float f_missHp)
	{
		base.OnMissHp(f_missHp);
		m_fHP -= f_missHp;
		// HP is clamped at zero so the bar fraction never goes negative. For example, 10 HP hit
		// for 3 shows 0.7; a later hit of 12 shows 0.
		if (m_fHP < 0) {
			m_fHP = 0;
		}

		BossHP.getInstance.updateHP(m_fHP/m_fAllHP);
		if (m_fHP <= 0) {
			SetHpBarVisible(false);
			PlayDieAnimation();
		}
	}

	public override Transform GetAttackBossTransform()
	{
		// Hits are aimed at a front anchor child instead of the base class's "attack_poi".
		Transform gobj_root = this.transform.Find("attack_poi_front");
		return gobj_root;
	}
}
