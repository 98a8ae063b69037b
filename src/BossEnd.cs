/*
 * Ends the boss run when the collider named "playerBody" enters this trigger. The back boss is
 * slowed by half and plays a beaten animation, and two seconds later the screen flash, a camera
 * reset and the win counters follow.
 */
using UnityEngine;

//require the trigger is Under dilei hight 
//begin to end player boss run


public class BossEnd : MonoBehaviour {
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        
    }

    void OnTriggerEnter( Collider other ) {
        if ( other.gameObject.name.Equals ( "playerBody" ) ) {
            OnBeginExitBoss ();
        }
    }

    public void OnBeginExitBoss()
    {
        // Deactivating this object first keeps the trigger from firing a second time.
        gameObject.SetActive(false);
        if (BossControl.BC.GetBossView().m_bossKindView == EnBossKind.BossAnJieBack)
        {
            BossControl.BC.GetBossItem().m_fMoveSpeed *= 0.5f;
            BossControl.BC.GetBossItem().m_animManager.CrossFadeQueue(AnimManagerBase.EnAnimState.Beaten_1, AnimManagerBase.EnAnimState.StandBy_2, 1.0f);
        }
        Invoke("OnExitBoss", 2);
    }

    void OnExitBoss()
    {
        MainScenePanel.Msp.OnBeginBossFlashScreen(false, true);
        MainCameControl.Mc.ResetCamAnchor(0.0f, 0.0f, 0.5f);

        DataManager.instance.dataAI.beatAnJieNum++;
        DataManager.instance.dataAI.m_mainTaskData.winBossNum++;

        string str_sceneName = SceneControl.Instance.CurSceneName;
        // Scene IDs 0, 1 and 2 each raise their own daily win counter; any other ID raises none of
        // them.
        Schemas.SceneConfigStyle o_info = ConfigGenetic.GetInstance().GetScene(str_sceneName);
        if (o_info.ID == 0)
        {
            DayQuestData.GetInstance().outWinBoss += 1;
        }
        else if (o_info.ID == 1)
        {
            DayQuestData.GetInstance().forestWinBoss += 1;
        }
        else if (o_info.ID == 2)
        {
            DayQuestData.GetInstance().cityWinBoss += 1;
        } 
    } 
}
