/*
 * Runs the boss stage: it builds the boss scene, picks which boss view to attach from the current
 * scene, and decides which obstacles each attack wave spawns. A static instance, BC, set in Awake,
 * is what other scripts use to reach it. Waves come from three sources: a cached stage table
 * chosen by run distance, a random two-lane pattern for the back boss, and a distance-weighted
 * random generator. Each source builds a BossObstacleInfo array and passes it to the boss item's
 * CreateAllObstacles. That method later calls CreateObstacleInvoke, which asks for the next wave
 * and so keeps the loop going.
 */
using UnityEngine;
using System.Collections.Generic;

public class BossControl : MonoBehaviour {

    public static BossControl BC;

    /// <summary>
    /// Loaded once from the "player_boss_stage_info" prefab and shared by every instance, so the
    /// table survives a scene rebuild.
    /// </summary>
    static BossObstacleStage.BossAllStage ObstacleStageInfo = null;

    /// <summary>
    /// Cleared by InitBossData on Awake and on each RemoveBossSence; while true, stage waves and
    /// obstacle warnings are skipped and IsPlayerCanContorl returns false.
    /// </summary>
    public bool m_bIsEnd { get; set; } // if true you can't contorl boss

    /// <summary>
    /// Cache for GetBossHandBone; cleared whenever the view is removed because the bone belongs to
    /// that view's boss item.
    /// </summary>
    Transform m_tfBossHand { get; set; }

    BossViewBase m_bossView { get; set; }

    /// <summary>
    /// Run distance that selects the stage band and the AI difficulty; InitBossData resets it to 0.
    /// </summary>
    public float m_fMoveDistance { get; set; }

    public BossNoviceControl m_bossNoviceControl;

    /// <summary>
    /// Set by CreateInvokeByStage and read one second later by CreateSomeObstacleByStage.
    /// </summary>
    BossObstacleStage.BossStageItem m_stageItem { get; set; } // must be init null 

    void Awake() {
        InitBossData ();
        // Published after InitBossData so any caller that reaches BC sees cleared flags.
        BC = this;
        // Objects on layer 4 stop colliding with each other.
        Physics.IgnoreLayerCollision ( 4,  4);
    }

    void Start() {
        CreateBossSence();
    }

    private static onLoaded jd = null;

    /// <summary>
    /// Loads the table through ResourceHelper on first use, keeps only the component's m_allStage
    /// data and destroys the temporary instance. The return value is whatever the callback has
    /// stored by the time it returns; after that the cached table is reused.
    /// </summary>
    public static BossObstacleStage.BossAllStage GetObstacleStageInfo() {
        if (ObstacleStageInfo == null) {
            string str_stageName = "player_boss_stage_info";
            string p_strPlayerPath = "prefab/" + str_stageName;
            ResourceHelper.Instantiate ( str_stageName, p_strPlayerPath, 
                                        delegate ( string name, Object res ) {

                GameObject o_newObj = Instantiate( res ) as GameObject;
                ObstacleStageInfo = o_newObj.transform.GetComponent<BossObstacleStage>().m_allStage;
                Destroy (o_newObj);

            }, true, false );
        }
        return ObstacleStageInfo;
    }

    /// <summary>
    /// Gives the launch velocity that brings a thrown object from v3_attackPos to the boss's attack
    /// point. Flight time is the z gap divided by the closing speed. The vertical part solves a
    /// rise of one unit under Physics.gravity, and the x part closes the lane offset over the same
    /// time. Example: a z gap of 10 with speeds 15 and 10 gives t = 2; with gravity (0,-9.81,0) the
    /// vertical part is (1 + 19.62) / 2 = 10.31. An x gap of 2 adds 1 per second.
    /// </summary>
    public static Vector3 CalculaAttackBossSpeed( float f_moveSpeed, Vector3 v3_attackPos ) {
        Vector3 v3_speed = Vector3.zero;
        float f_bossSpeed = BC.GetBossItem().m_fMoveSpeed;
        float f_attackSpeed = f_moveSpeed;
        Vector3 v3_bossPos = BC.GetBossItem().GetAttackBossPoi();
        Vector3 v3_attackZ = new Vector3 ( 0, 0, v3_attackPos.z );
        Vector3 v3_bossZ = new Vector3 ( 0, 0, v3_bossPos.z );
        float f_distance = Vector3.Distance ( v3_attackZ, v3_bossZ );
        float f_time = f_distance / Mathf.Abs ( f_attackSpeed - f_bossSpeed );
        Vector3 v3_vertical = ( new Vector3 ( 0, 1, 0 ) - Physics.gravity * f_time * f_time * 0.5f ) / f_time;
        v3_speed += v3_vertical;
        Vector3 v3_horizontal = Vector3.zero;
        if ( v3_attackPos.x != v3_bossPos.x ) {
            Vector3 v3_offset = Vector3.zero;
            v3_offset.x = v3_bossPos.x - v3_attackPos.x;
            v3_horizontal = v3_offset / f_time;
        }
        v3_speed += v3_horizontal;
        return v3_speed;
    }

    /// <summary>
    /// Entry point for each new wave; other boss kinds schedule nothing.
    /// </summary>
    public void CreateObstacleInvoke() {
        if (GetBossView ().m_bossKindView == EnBossKind.BossAnJieFront) {
            CreateInvokeByStage ();
        } else if (GetBossView ().m_bossKindView == EnBossKind.BossAnJieBack) {
            CreateInvokeBossBack ();
        } 
    }

    /// <summary>
    /// The novice path uses the tutorial's fixed wave. Otherwise two distinct lanes are drawn from
    /// -1, 0 and 1: each pick is removed from the list so it cannot repeat. All entries get a born
    /// distance of 0.
    /// </summary>
    void CreateInvokeBossBack() {
        BossObstacleInfo[] groObstacleInfo = null;
        if (m_bossNoviceControl.IsNoviceBackBoss ()) {
            groObstacleInfo = m_bossNoviceControl.GetBackBossBostacleNovice();
        } else {
            int nMaxCreateNum = 2;
            groObstacleInfo = new BossObstacleInfo[nMaxCreateNum];

            List<int> o_posList = new List< int > ();
            o_posList.Add ( -1);
            o_posList.Add ( 0 );
            o_posList.Add ( 1 );

            for ( int i = 0 ; i < nMaxCreateNum ; i ++ ) {
                int nRandPosIndex = Random.Range ( 0, o_posList.Count );
                int nPosInfo = o_posList[nRandPosIndex];
                o_posList.RemoveAt( nRandPosIndex );

                BossObstacleKind o_kind = BossObstacleKind.DOG; //0.5 DOG    0.5 RED_DOG
                // Integer Range excludes 101, so values 0..100; 51..100 (50 of 101) give RED_DOG.
                int nKindInfo = Random.Range(0,101);
                if (nKindInfo >= 51) {
                    o_kind = BossObstacleKind.RED_DOG;
                }
                groObstacleInfo[i] = new BossObstacleInfo(o_kind, nPosInfo, 0);
            }
        }

        GetBossItem ().CreateAllObstacles ( groObstacleInfo );
    }

    /// <summary>
    /// Picks one road pattern from the stage table and spawns it after one second.
    /// </summary>
    void CreateInvokeByStage() {

        if ( BC.m_bIsEnd ) { return; }
        if (GetBossItem () == null) { return; }

        // Cleared first, so if no pattern is chosen the delayed spawn creates nothing.
        m_stageItem = null;
        BossObstacleStage.BossAllStage o_stageInfo = GetObstacleStageInfo ();
        int nCfgIndex = 0;
        int nRoadIndex = -1;
        
        BossObstacleStage.BossStageInfo o_itemStage = null; 
        if ( m_bossNoviceControl.IsNoviceStage ()) {
            nCfgIndex = m_bossNoviceControl.GetForntBossStageIndex();
            o_itemStage = o_stageInfo.m_stageInfo [ nCfgIndex ];
            nRoadIndex = m_bossNoviceControl.GetFonrtBossRoadIndex();
            m_stageItem = o_itemStage.m_stageItem [ nRoadIndex ];
        } else {
            // The distance chooses the band: 50 gives 0, 250 gives 1, 500 gives 2.
            if ( m_fMoveDistance >= 0 && m_fMoveDistance <= 100 ) {
                nCfgIndex = 0;
            }else if ( m_fMoveDistance >= 101 && m_fMoveDistance <= 300 ) {
                nCfgIndex = 1;
            }else {
                nCfgIndex = 2;
            }
            o_itemStage = o_stageInfo.m_stageInfo [ nCfgIndex ];
            int nMaxRoadStageNum = o_itemStage.m_stageItem.Length;
            if ( nMaxRoadStageNum > 0 ) {
                // Integer Range excludes its max, so the index falls in 0..Length-2; with one
                // pattern, Range(0,0) yields 0.
                nRoadIndex =  Random.Range ( 0, nMaxRoadStageNum - 1);
            }
            
            if ( nRoadIndex >= 0 )
                m_stageItem= o_itemStage.m_stageItem [ nRoadIndex ];
        }
        Invoke ( "CreateSomeObstacleByStage" ,  1);
    }

    /// <summary>
    /// Turns each configured slot into a lane and a born distance. Slots run three per row: lane =
    /// index % 3 - 1, and each row is 2 units nearer than the one before. Example: index 4 gives
    /// lane 0 and distance 11 - 1*2 = 9; index 7 gives lane 0 and distance 7.
    /// </summary>
    void CreateSomeObstacleByStage() {
        if ( m_stageItem != null ) {
            int nMaxStageNum = m_stageItem.m_obstacleItem.Length;
            BossObstacleInfo[] groObstacleInfo = new BossObstacleInfo [ nMaxStageNum ];
            for ( int i = 0 ; i < nMaxStageNum ; i ++ ) {
                BossObstacleKind o_kind = m_stageItem.m_obstacleItem[i].m_enKind;
                int n_posIndex =  m_stageItem.m_obstacleItem[i].m_nPosIndex;
                int nRelativePos = n_posIndex % 3 - 1;
                int nBornPos = 11  - n_posIndex/3 * 2;
                groObstacleInfo[i] = new BossObstacleInfo(o_kind, nRelativePos, nBornPos );
            }
            GetBossItem ().CreateAllObstacles ( groObstacleInfo );
        }
    }

    /// <summary>
    /// Shortens the spawn delay as distance grows, from 1.1 s up to 100 down to 0.6 s past 600.
    /// Every branch yields a positive time, so the spawn is always scheduled.
    /// </summary>
    void CreateInvokeByAI() {
        
        if (GetBossItem () == null) { return; }
        
        float f_createTime = 0;

        if ( m_fMoveDistance >= 1 && m_fMoveDistance <= 100 ) {
            f_createTime = 1.1f;
        }else if ( m_fMoveDistance >= 101 && m_fMoveDistance <= 200 ) {
            f_createTime = 1.0f;
        }else if ( m_fMoveDistance >= 201 && m_fMoveDistance <= 400 ) {
            f_createTime = 0.9f;
        }else if ( m_fMoveDistance >= 401 && m_fMoveDistance <= 600 ) {
            f_createTime = 0.7f;
        }else {
            f_createTime = 0.6f;
        }
        if (f_createTime > 0) {
            Invoke ("CreateSomeObstacleByAI", f_createTime);
        }
    }

    /// <summary>
    /// Builds a random wave around the player's lane: it chooses how many obstacles to create,
    /// their lanes, born offsets from groPos, and their kinds.
    /// </summary>
    void CreateSomeObstacleByAI() {

        int nCreateNum = 0 ;                                                    //need spawn obstacle num
        int[] groPos = new int[3];                                              // obstacle  position relative
        int[] groPosNum = null;
        int realPos = 0;
        //*******get player position rel 
        float f_playerPos = PlayerControl.Pc.RelativeAxis;
        // Clamps the player's axis to a lane: -2 or below gives -1, 2 or above gives 1, and the
        // cast truncates the rest toward zero (1.7 gives 1, -1.5 gives -1, 0.9 gives 0).
        if ( f_playerPos <= -2) {
            realPos = -1;
        }else if ( f_playerPos >= 2 ) {
            realPos = 1;
        }else{
            realPos = (int)f_playerPos;
        }
        //*******init create num
        if (m_fMoveDistance < 200 ) {
            nCreateNum = 1;
            groPosNum = new int[nCreateNum];
            groPosNum[0] = realPos;
        }else if (( m_fMoveDistance >= 200 && m_fMoveDistance <= 400 ) || m_fMoveDistance >= 601 ) {
            // Integer Range gives 1..99. Values 1..45 give two lanes, 46..70 stack two in the
            // player's lane at offsets 0 and 2, and 75..99 fill all three lanes. Values 71..74
            // leave nCreateNum at 0, so an empty wave is sent.
            int nRandValue = Random.Range (1, 100);
            if ( nRandValue <= 45 ) {
                nCreateNum = 2 ;
                groPosNum = new int[nCreateNum];
                groPosNum[0] = realPos;

                int[] groPos2 = null;
                // realPos is always -1, 0 or 1 after the clamp, so one of these arrays is always
                // set.
                if (groPosNum[0] == 0) {
                    groPos2 = new int[]{-1, 1};
                }else if ( groPosNum[0] == -1 ) {
                    groPos2 = new int[]{0,1};
                }else if ( groPosNum[0] == 1 ) {
                    groPos2 = new int[]{-1,0};
                }

                // Range over the whole length picks either entry of groPos2 at random.
                int nIndex = Random.Range(0,groPos2.Length);
                groPosNum[1] = groPos2[nIndex];
            }else if ( nRandValue <= 70 ) {
                nCreateNum = 2;
                groPosNum = new int[nCreateNum];
                groPosNum[0] = realPos;
                groPosNum[1] = realPos;
                groPos = new int[]{0 ,2 };
            }else if ( nRandValue >= 75 ) {
                nCreateNum = 3;
                groPosNum = new int[nCreateNum];
                groPosNum[0] = -1;
                groPosNum[1] = 0;
                groPosNum[2] = 1;
            }
        }else if ( m_fMoveDistance > 400 && m_fMoveDistance <= 600 ) {
            nCreateNum = 3;
            groPosNum = new int[nCreateNum];
            groPosNum[0] = -1;
            groPosNum[1] = 0;
            groPosNum[2] = 1;
        }
        //***********init create Kind

        BossObstacleKind[] groObstacleKind = new BossObstacleKind[nCreateNum];
        // Range 1..99 again. For a single obstacle, 1..10 give BOOM, 11..40 give DOG and the rest
        // give PILLAR.
        int nRandKind = Random.Range ( 1, 100);

        if ( nCreateNum == 1) {
            if ( nRandKind <= 10 ) {
                groObstacleKind [0] = BossObstacleKind.BOOM;
            }else if ( nRandKind <= 40 ) {
                groObstacleKind[0] = BossObstacleKind.DOG;
            }else {
                groObstacleKind[0] = BossObstacleKind.PILLAR;
            }
        }else if ( nCreateNum == 2) {
            // In two-obstacle waves the first entry is always a PILLAR.
            groObstacleKind[0] = BossObstacleKind.PILLAR;
            if (nRandKind <= 20 ) {
                groObstacleKind [1] = BossObstacleKind.PILLAR;
            }else if ( nRandKind <= 45 ) {
                groObstacleKind [1] = BossObstacleKind.BOOM;
            }else {
                groObstacleKind [1] = BossObstacleKind.DOG;
            }
        }else if ( nCreateNum == 3) {
            // Cumulative thresholds for the six three-lane patterns; 99 is the highest roll, so
            // the last bucket covers 86..99.
            int[] groEveryProb = new int[]{15,40,55,75,85,100};
            if ( nRandKind <= groEveryProb[0] ) {
                groObstacleKind [0] = BossObstacleKind.BOOM;
                groObstacleKind [1] = BossObstacleKind.BOOM;
                groObstacleKind [2] = BossObstacleKind.BOOM;
            }else if ( nRandKind <= groEveryProb[1] ) {
                groObstacleKind [0] = BossObstacleKind.BOOM;
                groObstacleKind [1] = BossObstacleKind.BOOM;
                groObstacleKind [2] = BossObstacleKind.DOG;
            }else if ( nRandKind <= groEveryProb[2] ) {
                groObstacleKind [0] = BossObstacleKind.PILLAR;
                groObstacleKind [1] = BossObstacleKind.BOOM;
                groObstacleKind [2] = BossObstacleKind.BOOM;
            }else if ( nRandKind <= groEveryProb[3] ) {
                groObstacleKind [0] = BossObstacleKind.PILLAR;
                groObstacleKind [1] = BossObstacleKind.BOOM;
                groObstacleKind [2] = BossObstacleKind.DOG;
            }else if ( nRandKind <= groEveryProb[4] ) {
                groObstacleKind [0] = BossObstacleKind.PILLAR;
                groObstacleKind [1] = BossObstacleKind.PILLAR;
                groObstacleKind [2] = BossObstacleKind.BOOM;
            }else if ( nRandKind <= groEveryProb[5] ) {
                groObstacleKind [0] = BossObstacleKind.PILLAR;
                groObstacleKind [1] = BossObstacleKind.PILLAR;
                groObstacleKind [2] = BossObstacleKind.DOG;
            }
        }

        //***********create Info

        BossObstacleInfo[] groObstacleInfo = new BossObstacleInfo[nCreateNum];
        for ( int i = 0 ; i < nCreateNum ; i ++ ) {
            // groPos keeps its zeroed default of three slots unless the stacked case replaced it
            // with {0, 2}.
            groObstacleInfo[i] = new BossObstacleInfo(groObstacleKind[i], groPosNum[i], groPos[i]); 
        }
        GetBossItem ().CreateAllObstacles ( groObstacleInfo );
    }

    /// <summary>
    /// Resets per-fight state; called from Awake and after the view is removed.
    /// </summary>
    void InitBossData( ) {
        m_fMoveDistance = 0;
        m_bossView = null;
        m_tfBossHand = null;
        m_bIsEnd = false;
    }

    public static void InitBc() {
        BC = null;
    }

    //******************* static    function
    // **key**    can't be kick flash
    public static bool IsPlayerCanContorl() {
        // whene   bossStrory return false
        bool bPlayerCanContorl = true;
        if ( BC && BC.GetBossView()) {
            if ( BC.GetBossView().m_bIsStory ) { bPlayerCanContorl = false; }
            else if ( BC.m_bIsEnd ) { bPlayerCanContorl = false; }
            else if ( BC.m_bossNoviceControl.GetIsNovice() && Game.GetInstance().guideDirection == EnGuideDirection.None ) {
                bPlayerCanContorl = false;
            }
        }

        return bPlayerCanContorl;
    }

    /// <summary>
    /// During a normal run with at least two unlock flags set, the sections whose count times 200
    /// is 2000, 4000, 7000 or 10000 (sections 10, 20, 35, 50) are marked to skip obstacle loading.
    /// </summary>
    public static bool IsNotLoadObstacles ( int n_sectionCount ) {
        if ( PlayerControl.Pc == null ) { return false; }
        int[] groInfo = new int[]{2000, 4000, 7000,10000};
        bool bNotLoad = false;

        if ( PlayerControl.Pc.m_bIsPlayingBoss == false ) {
            int nCount = 0;
            for ( int i = 0 , n = DataManager.instance.dataAI.unLock.Length ; i < n ; i ++ ) {
                if ( DataManager.instance.dataAI.unLock[i] ) {
                    nCount ++;
                }
            }

            if ( nCount >= 2 ) {
                for ( int i = 0 , n  = groInfo.Length ; i < n ; i ++ ) {
                    if ( n_sectionCount * 200 == groInfo[i] ) {
                        bNotLoad = true;
                        break;
                    }
                }
            }
        }
        return bNotLoad;
    }

    /// <summary>
    /// Rebuilds the boss fight: clears the player's props, restarts the road, sets the player's
    /// height to 0.5, then removes any previous view before attaching a new one. Scene index 0 or 2
    /// gets the front view; any other index gets the back view.
    /// </summary>
    public  void CreateBossSence () {
        PlayerControl.Pc.RemovePropsStateImmediately ();
        SceneControl.Instance.OnReStarBossRoad();
        Vector3 o_playerPos =  PlayerControl.Pc.PlayerRigid.position;
        o_playerPos.y = 0.5f;
        PlayerControl.Pc.PlayerRigid.position = o_playerPos;
        RemoveBossSence();
        string str_sceneName = SceneControl.Instance.CurSceneName;
        int nSceneIndex = ConfigGenetic.GetInstance().GetSceneIndex( str_sceneName );
        // RemoveBossSence ran first, so only the new view is attached to this object.
        if ( nSceneIndex == 0 || nSceneIndex == 2 ) {       // suibian huo city
            m_bossView = gameObject.AddComponent<BossViewAnJieFornt>();
        }else {                                             // forset 
            m_bossView = gameObject.AddComponent<BossViewAnJieBack>();
        }

        // A fresh novice controller is made for each rebuild and told the new view's boss kind.
        m_bossNoviceControl = new BossNoviceControl ();
        m_bossNoviceControl.SetBossKind( m_bossView.m_bossKindView );

        // don't controle player speed
        Game.GetInstance().moveSpeedState.isLockForward_b = false;
        // RemoveBossSence cleared this lock, and it is set again only here at the end of the
        // setup.
        Game.GetInstance().moveSpeedState.isBossBlockLock_b = true;
    }

    public void RemoveBossSence() {


        Game.GetInstance().moveSpeedState.isBossBlockLock_b = false;

        // A missing view makes this a no-op apart from releasing the block lock.
        if ( null != m_bossView ) {
            m_bossView.RemoveBoss();
            Destroy( m_bossView );
            m_bossView = null;
            m_tfBossHand = null;
            InitBossData ( );
        }
    }

    public void ReviveOnBossFight() {
        CreateBossSence();
    }

    public BossViewBase GetBossView() {
        return m_bossView;
    }

    /// <summary>
    /// Requires a view; callers reach this only after CreateBossSence has attached one.
    /// </summary>
    public BossItemBase GetBossItem() {
        return m_bossView.GetBossItem();
    }

    /// <summary>
    /// Walks the bone path one child name at a time from the boss item's transform, stopping at the
    /// first missing name. A failed lookup stores null, so the next call searches again.
    /// </summary>
    public Transform GetBossHandBone() {
        if ( m_tfBossHand == null ) {
            Transform tf_final = null;
            string[] groName = new string[]{"Bip002","Bip001 Pelvis001","Bip001 Spine002","Bip001 Spine003","Bip001 Neck001","Bip001 L Clavicle001",
                                            "Bip001 L UpperArm001","Bip001 L Forearm001","Bip001 L Hand001","Bip001 L Finger012"};
            int nSize = groName.Length;
            for ( int i = 0 ; i < nSize ; i ++ ) {
                if ( tf_final == null ) {
                    tf_final = m_bossView.GetBossItem().transform.Find( groName[i]);
                }else {
                    Transform tf_inner = tf_final.Find( groName[i]);
                    tf_final = tf_inner;
                }

                if ( tf_final == null) {
                    Debug.Log ( "GetBossHandBone is error");
                    break;
                }
            }

            m_tfBossHand = tf_final;
        }



        return m_tfBossHand;
    }

}
