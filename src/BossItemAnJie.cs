/*
 * Drives the car boss: 12 HP, side-to-side dodges, obstacle warnings and a timed death sequence.
 * CreateAllObstacles alternates between two paths. Even-numbered waves show warnings after 1.1 s
 * and move back to centre at 4.5 s. Odd-numbered waves first move left or right, then show
 * warnings. Both paths end by calling BossControl.CreateObstacleInvoke, which asks for the next
 * wave.
 */
using UnityEngine;
using System.Collections;

public class BossItemAnJie : BossItemBase {

    BossObstacleInfo[] m_groObstacleInfo;
    bool m_bHaveOneAttack = false;
    protected BossAttackMoveHorizontal m_horizontalInfo;

    /// <summary>
    /// Counts waves so that CreateAllObstacles can alternate between them.
    /// </summary>
    int m_nAttackCount = 0;
    public override void Awake() {
        base.Awake();
        m_horizontalInfo = new BossAttackMoveHorizontal ();
        m_fAllHP            = 12.0f;
        m_fHP               = m_fAllHP;
    }

    public override void Start() {
        base.Start();
        m_goHp              = transform.Find ( "bossHP" ).gameObject;
    }


    /// <summary>
    /// Chained by Invoke: the broke sound plays now, the car-stop sound after 1 s, the death voice
    /// after 2 s, and background music after 5 s.
    /// </summary>
    public override void PlayDieAnimation() { // boss  die  effect and animaition (calll death boss animation)
        base.PlayDieAnimation();
        Music.GetInstance().Stop(Music.MusicType.Bossrun);
        Sound.getInstance ().Play ( "voice_bosscar_broke");
        OnDieDo();
        Invoke("PlayCarStopSound", 1);
    }

    public void PlayCarStopSound()
    {
        Sound.getInstance().Play("voice_bosscar_stop");
        Invoke("PlayDeathVoice", 1);
    }
    public void PlayDeathVoice()
    {
        Sound.getInstance().Play("voice_anjie_die");
        Invoke("PlayBackMusic", 3);
    }
    public void PlayBackMusic()
    {
        Music.GetInstance().Stop(Music.MusicType.Boss);
        Music.GetInstance().Play(Music.MusicType.Back, true);
    }

    // after play animaiton  calll this function to do  othe something
    void OnDieDo() {

        BossObstacleManager.GetIntance().RemoveAllObstacle();
        GameObject o_bossEnd = transform.Find( "boss_end" ).gameObject;
        o_bossEnd.SetActive ( true );
        m_fMoveSpeed        = m_fMoveSpeed * 0.6f ;
        CreateSmokeEffect();                    // do not  change  the createexplose effect call order 
        CreateExplosionEffect();

        OnBossTrunToRight();
        InvokeRepeating ("OnPlayerTrunToLeft" , 0, 0.2f );
    }
    

    
	protected override float BossItemMoving() {
        // Horizontal motion is applied only on frames where the base class actually moved the
        // boss.
        float fDistance = (base.BossItemMoving());
        if (fDistance != 0 && m_horizontalInfo != null)
        {
            m_horizontalInfo.OnMoveHorizontal(transform);
        }
        return fDistance;
    }

    protected override void OnMissHp(float f_missHp )
    {
        base.OnMissHp(f_missHp);
        
        m_fHP           = m_fHP - f_missHp;         // player fire brick
        // HP is clamped to zero, so the bar ratio stays in 0..1; a hit of 3 from full gives 9/12 =
        // 0.75.
        if ( m_fHP < 0 ) { m_fHP = 0; }
        // do hp bar 
        BossHP.getInstance.updateHP(m_fHP / m_fAllHP);

        if( m_fHP <= 0 ) {
            SetHpBarVisible( false );
            PlayDieAnimation();
        }
    }

    /// <summary>
    /// The wave is stored for CreateObstacleItem, which reads it later when a delayed call runs.
    /// </summary>
    public  override void CreateAllObstacles ( BossObstacleInfo[] g_allInfo ) {

        m_groObstacleInfo = g_allInfo;
        int nItemNum  =g_allInfo.Length;
        m_nAttackCount ++;
        if (m_nAttackCount % 2 == 0 )
        {
            Invoke("CreateObstacleItem", 1.1f);
            Invoke("OnAttackMoveMid", 4.5f);
         
        }else
        {
            AnimManagerBase.EnAnimState en_attack = AnimManagerBase.EnAnimState.Attack_2;
     
            OnRandAttackMoveLR(en_attack);
        }
   }

    void OnRandAttackMoveLR( AnimManagerBase.EnAnimState en_attack )
    {
        // If a horizontal move is already running, it returns without scheduling
        // OnBeginCreateAllObstacles.
        if (m_horizontalInfo.m_bMoving == true) { return ; }
        float f_delayTime = 1.0f;
        if (BossControl.BC.m_bossNoviceControl.GetIsNovice())
        {
            f_delayTime = 0.5f;
        }
        else
        {
            float f_time = 0.5f;
            // Values 0..50 (51 of 100) go left and 51..99 go right; the attack and stand
            // animations are queued after the move.
            int nMoveKind = Random.Range(0, 100);
            if (nMoveKind <= 50)
            {
                m_horizontalInfo.OnBeginMoveToLeft(transform.position.x, f_time);
                m_animManager.Play(AnimManagerBase.EnAnimState.MoveLeft);
            }
            else
            {
                m_horizontalInfo.OnBeginMoveToRight(transform.position.x, f_time);
                m_animManager.Play(AnimManagerBase.EnAnimState.MoveRight);
            }

            m_animManager.PlayFadeQueue(AnimManagerBase.EnAnimState.None, en_attack, 1.0f);
            m_animManager.PlayFadeQueue(AnimManagerBase.EnAnimState.None, AnimManagerBase.EnAnimState.Stand, 1.0f);
        }

        Invoke("OnBeginCreateAllObstacles", f_delayTime);
    }

    void OnBeginCreateAllObstacles()
    {
        CreateObstacleItem();
        BossControl.BC.CreateObstacleInvoke();
    }

    /// <summary>
    /// Each obstacle's warning is placed at x = lane, z = born distance. Its height grows by i*0.8
    /// added on top of the last: 1.5, then 2.3, then 3.9. BOOM and DOG get a light warning, PILLAR
    /// gets a lock target, and other kinds get no marker here.
    /// </summary>
    void CreateObstacleItem() {
        if (BossControl.BC.m_bIsEnd) { return; }
        int nMaxObsNum = m_groObstacleInfo.Length;
        float f_posY = 1.5f;
        for ( int i = 0 ; i < nMaxObsNum ; i ++ ) {
            f_posY += i* 0.8f;
            Vector3 o_posInfo = new Vector3 ( m_groObstacleInfo[i].m_nRoadIndex, f_posY, m_groObstacleInfo[i].m_nBornDis );
            if ( m_groObstacleInfo[i].m_obstacleKind == BossObstacleKind.BOOM ) {
                CreateWarnTargetUI ( m_groObstacleInfo[i].m_obstacleKind, o_posInfo);
            }else if ( m_groObstacleInfo[i].m_obstacleKind == BossObstacleKind.DOG ) {
                CreateWarnTargetUI ( m_groObstacleInfo[i].m_obstacleKind, o_posInfo);
            }else if ( m_groObstacleInfo[i].m_obstacleKind == BossObstacleKind.PILLAR ) {
                CreateDeathTargetUI( m_groObstacleInfo[i].m_obstacleKind, o_posInfo);
            }
        }
    }

    void OnAttackMoveMid(){
        if (BossControl.BC.m_bIsEnd)
        {
            return ;
        }

        if (m_horizontalInfo == null) { return ; }
        if (m_horizontalInfo.m_bMoving == true){return ;}
        float f_posX = transform.position.x;
        // The boss faces the centre from whichever side it is on, then eases to the middle over
        // 0.5 s before asking for the next wave.
        if (f_posX < 0 ) {
            m_animManager.PlayFadeQueue(AnimManagerBase.EnAnimState.MoveRight, AnimManagerBase.EnAnimState.Stand,  1);
        }else{
            m_animManager.PlayFadeQueue(AnimManagerBase.EnAnimState.MoveLeft, AnimManagerBase.EnAnimState.Stand ,1 );
        }
        float f_time = 0.5f;
        m_horizontalInfo.OnBeginMoveToMid(f_posX, f_time);
        BossControl.BC.CreateObstacleInvoke();
    }

    //create  dilei  targetUI    lock player
    void CreateDeathTargetUI ( BossObstacleKind en_kind, Vector3 v3_posInfo ) {
        string str_name             = "target";
        string p_strPlayerPath      = "prefab/" + str_name;
        // The target is spawned in the loader callback and is given the boss's position at that
        // moment as its start point.
        ResourceHelper.Instantiate (p_strPlayerPath, p_strPlayerPath, 
                                   delegate( string name, Object res ) {

            GameObject o_newObj     = Instantiate ( res) as GameObject;
            o_newObj.transform.name = str_name;

            BossTarget  o_target    = o_newObj.transform.GetComponent<BossTarget>();
            o_target.SetObstacleKind  ( en_kind);
            o_target.SetBornPos  ( transform.position, v3_posInfo );
           
        }, true, false);
    }

    //create  war  target  ui     targetInfo  self   only show lighe 
    void CreateWarnTargetUI( BossObstacleKind en_kind, Vector3 v3_posInfo ) {
        string str_name             = "target_light";
        string p_strPlayerPath      = "prefab/" + str_name;
        ResourceHelper.Instantiate (p_strPlayerPath, p_strPlayerPath, 
                                    delegate( string name, Object res ) {
            
            GameObject o_newObj     = Instantiate ( res) as GameObject;
            o_newObj.transform.name = str_name;
            
            BossTarget  o_target    = o_newObj.transform.GetComponent<BossTarget>();
            o_target.SetObstacleKind  ( en_kind);
            o_target.SetBornPos  ( transform.position, v3_posInfo );
            
        }, true, false);
    }


    /// <summary>
    /// Stops any running tween, then moves the boss to local x = 1 at its current move speed.
    /// </summary>
    void OnBossTrunToRight() {              // boss move to parkour middle

        iTween.Stop ( gameObject );
        Hashtable o_hash        = new Hashtable();
        o_hash.Add ( "x",           1f);
        o_hash.Add ( "speed",       m_fMoveSpeed );
        o_hash.Add ( "easetype",    iTween.EaseType.linear );
        o_hash.Add( "islocal", true);
        iTween.MoveTo ( gameObject, o_hash );
    }
    
    /// <summary>
    /// Runs every 0.2 s, nudging the player one step left until RelativeAxis reaches -1 or below;
    /// then it stops repeating and starts the camera move.
    /// </summary>
    void OnPlayerTrunToLeft () {

        if (PlayerControl.Pc.RelativeAxis <= -1)
        {
            CancelInvoke ("OnPlayerTrunToLeft");
            OnMovePlayerCameraMid();
        }else{
            PlayerControl.Pc.MoveHorizonalActionEvent ( true );
        }
    }

    //*****       boss end to behine on Loop
    void OnMovePlayerCameraMid(){
        float f_time            = 2.0f;
        Transform tf_CameAnchor = PlayerControl.Pc.GetCameraAnchor ( );
        Vector3 v3_position     = new Vector3 ( -2.91f , 2.38f , -0.3f  );

        Hashtable hash = new Hashtable ();
        hash.Add ("position", v3_position   );
        hash.Add ("time" ,  f_time          );
        hash.Add ("islocal",true            );
        hash.Add ("easetype", iTween.EaseType.linear);
        // The move and the rotation share the same 2 s linear time, and the rotation's oncomplete
        // starts the second camera leg.
        iTween.MoveTo ( tf_CameAnchor.gameObject, hash );

        //rotate
        Vector3 v3_angle        = new Vector3 ( 5.63f , 71.52f , 22.16f);

        Hashtable hash1 = new Hashtable ();
        hash1.Add ("rotation",  v3_angle            );
        hash1.Add ("time" ,     f_time              );
        hash1.Add ("islocal",   true                );
        hash1.Add ("oncomplete", "OnMovePlayerCameraEnd") ;
        hash1.Add ("oncompletetarget", this.gameObject );
        hash1.Add ("easetype", iTween.EaseType.linear);
        
        iTween.RotateTo ( tf_CameAnchor.gameObject, hash1 );
    }

    void OnMovePlayerCameraEnd () {
        float f_time            = 2.0f;
        Transform tf_CameAnchor = PlayerControl.Pc.GetCameraAnchor ( );
        Vector3 v3_position     = new Vector3 ( -0.56f , 0.5f , 5.4f  );
        
        Hashtable hash = new Hashtable ();
        hash.Add ("position", v3_position   );
        hash.Add ("time" ,  f_time          );
        hash.Add ("islocal",true            );
        hash.Add ("easetype", iTween.EaseType.linear);
        iTween.MoveTo ( tf_CameAnchor.gameObject, hash );
        
        //rotate
        Vector3 v3_angle        = new Vector3 ( -22.36f, 165.79f, 5.5f);
        
        Hashtable hash1 = new Hashtable ();
        hash1.Add ("rotation",  v3_angle            );
        hash1.Add ("time" ,     f_time              );
        hash1.Add ("islocal",   true                );
        hash1.Add ("easetype", iTween.EaseType.linear);
        
        iTween.RotateTo ( tf_CameAnchor.gameObject, hash1 );
    }
 
    void RemoveExplosionEffect() {
        // Removes the "Explo_lianxu" child if it exists.
        string str_name     = "Explo_lianxu";
        Transform tf_tail   = transform.Find( str_name );
        if ( null != tf_tail) {
            Destroy ( tf_tail.gameObject );
        }
    }

    void OnPlayFristAttackSound()
    {
        // The flag makes the first-attack voice play only once per boss instance.
        if (m_bHaveOneAttack == false)
        {
            m_bHaveOneAttack = true;
            Sound.getInstance().Play("voice_shexianggou");
        }
    }

}
