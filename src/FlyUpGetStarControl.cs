/*
 * Runs a timed fly-up star collection. Start lifts this transform to startHeight_f and builds a
 * star scene from one of six shared info lists, picked in rotation. It also stacks three
 * background pieces under the player. While no guide tip is open and the run has not stopped, each
 * Update advances the stars, raises the height by flySpeed_f per second and scrolls the
 * backgrounds down, moving the lowest piece to the top. When the climb passes flyDistance_f plus
 * waitDistance_f, FlyUpEnd flashes the screen. After 1.2 seconds it restores the original height,
 * unloads the backgrounds, pops the stars and removes this component.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FlyUpGetStarControl : MonoBehaviour
{
    /// <summary>
    /// Static, so it is shared by every instance; at 4.5 units per second the 67-unit climb (62 +
    /// 5) takes about 14.9 seconds.
    /// </summary>
    public static float flySpeed_f = 4.5f;

    private float startHeight_f = 100f;
    private float flyDistance_f = 62f;
    /// <summary>
    /// Extra climb after flyDistance_f before the end fires; it also offsets the star scene to 105
    /// units (5 + 100) above the player.
    /// </summary>
    private float waitDistance_f = 5f;
    private float totalHeight_f = 0f;
    private float bgZ_f = 2f;
    /// <summary>
    /// Unscaled length of one background piece; the real spacing between pieces is this times
    /// bgScale_f.
    /// </summary>
    private float bgLength_f = 16f;
    private float bgDownSpeed_f = 5f;

    private GameObject scene_obj { set; get; }
    private float orgHeight_f { set; get; }
    private Transform self_tran { set; get; }

    private StarGameConfig stars_script;
    private float bgScale_f = 1f;

    private Transform[] bg_trans;

    /// <summary>
    /// Set by FlyUpEnd so Update stops advancing and FlyUpEnd is not triggered a second time.
    /// </summary>
    public bool m_bIsSotp { get; private set; }
    /// <summary>
    /// Static counter that cycles 1 to 6 across runs, so each fly-up uses the next info list: after
    /// 6 it wraps to 1, which selects m_gStarInfo[0].
    /// </summary>
    public static int m_nLastStarGameIndex = 0;
    /// <summary>
    /// Six lists, indexed by m_nLastStarGameIndex minus one.
    /// </summary>
    public static List<SceneChildInfo>[] m_gStarInfo = new List<SceneChildInfo>[6];

    void Awake()
    {
        m_bIsSotp = false;
    }

    void Start()
    {
        initBaseInfo();
        initFlyUpScene();
    }

    void initBaseInfo()
    {
        self_tran = transform;
        // Floor for the height restored at the end: a starting local y of 0.2 is stored as 0.5.
        var minOrgHeihgt = .5f;
        orgHeight_f = self_tran.localPosition.y;
        if (orgHeight_f < minOrgHeihgt)
        {
            orgHeight_f = minOrgHeihgt;
        }
        // Must come after orgHeight_f is read, because it overwrites the local y that was just
        // saved.
        SetHeight(startHeight_f);

        totalHeight_f = 0;

        scene_obj = null;
    }

    void initFlyUpScene()
    {
        ++m_nLastStarGameIndex;
        if (m_nLastStarGameIndex > 6)
        {
            m_nLastStarGameIndex = 1;
        }
        // The name carries the rotation index, for example stargame003 for the third list.
        scene_obj = new GameObject("stargame00" + (m_nLastStarGameIndex));
        stars_script = scene_obj.AddComponent<StarGameConfig>();
        stars_script.SetChildInfo(m_gStarInfo[m_nLastStarGameIndex - 1]);
        scene_obj.transform.parent = PlayerControl.Pc.Player;
        scene_obj.transform.localPosition = Vector3.up * (waitDistance_f + startHeight_f);
        scene_obj.transform.localEulerAngles = Vector3.zero;

        var camera_transfrom = PlayerControl.Pc.GetCameraLockAnchor();

        // Background scale follows the screen aspect: at 1920 by 1080 it is 1.778 × 1.4 ≈ 2.49.
        bgScale_f = Screen.width * 1f / Screen.height * 1.4f;
        bg_trans = new Transform[3];
        for (int i = 0; i < bg_trans.Length; ++i)
        {
            bg_trans[i] = SceneControl.Instance.LoadResObject("prefab", "GetStarScene").transform;
            bg_trans[i].parent = PlayerControl.Pc.Player;
            // Pieces are stacked end to end from startHeight_f; at scale 2.49 they sit at y 100,
            // about 139.8 and about 179.6.
            bg_trans[i].localPosition = new Vector3(0, startHeight_f + i * bgLength_f * bgScale_f, bgZ_f);
            bg_trans[i].localEulerAngles = new Vector3(0, -180, 0);
            bg_trans[i].localScale = Vector3.one * bgScale_f;
        }
        // Stars are loaded up to 63 units, one past the fly distance.
        stars_script.MaxLoadHeight_f = flyDistance_f + 1;

        StartCoroutine("showGameTips");
    }

    /// <summary>
    /// Waits one frame, stops the run music, then waits one scaled second. If the novice flag for
    /// this mini game is set, it freezes time and opens the guide tip.
    /// </summary>
    public IEnumerator showGameTips()
    {
        yield return 0;
        Music.GetInstance().Stop(Music.MusicType.Run);
        yield return new WaitForSeconds(1f);
        if (DataManager.instance.GetSmallGameNovice(FunnyGame.AbsorbStarsGame))
        {
            Time.timeScale = 0f;
            GuidePanel.GetInstance().isSmallGame = true;
            GuidePanel.GetInstance().SmallGameType = FunnyGame.AbsorbStarsGame;
            GuidePanel.GetInstance().showSmallTips();
        }
    }

    void Update()
    {

        // While the guide marks a small game type, the climb is paused entirely.
        if (GuidePanel.GetInstance().SmallGameType != FunnyGame.None)
        {
            return;
        }
        if (m_bIsSotp)
        {
            return;
        }
        stars_script.UpdateStar();
        totalHeight_f += flySpeed_f * Time.deltaTime;
        // The climb continues until totalHeight_f exceeds 67; the object's height is always
        // startHeight_f plus the climb.
        if (totalHeight_f <= flyDistance_f + waitDistance_f)
        {
            SetHeight(totalHeight_f + startHeight_f);
            UpdateBgHeight();
        }
        else
        {
            FlyUpEnd();
        }
    }

    void SetHeight(float height_f)
    {
        var pos = self_tran.localPosition;
        pos.y = height_f;
        self_tran.localPosition = pos;
    }

    /// <summary>
    /// The backgrounds move down at a fixed 5 units per second, independent of flySpeed_f.
    /// </summary>
    void UpdateBgHeight()
    {
        var downHight = Time.deltaTime * bgDownSpeed_f;
        Vector3 bgPos;
        for (int i = 0; i < bg_trans.Length; ++i)
        {
            bgPos = bg_trans[i].localPosition;
            bgPos.y -= downHight;
            bg_trans[i].localPosition = bgPos;
        }

        // When the middle piece's y plus half a scaled length drops below the player rigid body's
        // local height, the array rotates. The old bottom piece becomes the top and is placed one
        // scaled length above the new middle piece, which keeps the three pieces contiguous.
        if (bg_trans[1].localPosition.y + bgScale_f * bgLength_f * 0.5f <
            PlayerControl.Pc.PlayerRigid.localPosition.y)
        {
            var temp = bg_trans[0];
            bg_trans[0] = bg_trans[1];
            bg_trans[1] = bg_trans[2];
            bg_trans[2] = temp;

            bgPos = bg_trans[2].localPosition;
            bgPos.y = bg_trans[1].localPosition.y + bgScale_f * bgLength_f;
            bg_trans[2].localPosition = bgPos;
        }
    }

    /// <summary>
    /// 上升结束事件
    /// </summary>
    public void FlyUpEnd()
    {
        // Set before the coroutine starts so the next Update returns early instead of ending the
        // run again.
        m_bIsSotp = true;
        StartCoroutine("TrueFlyUpEnd");
    }

    IEnumerator TrueFlyUpEnd()
    {
        // The flash starts first; the 1.2-second wait below gives it time to play before the scene
        // is torn down.
        MainScenePanel.Msp.OnBeginBossFlashScreen(false, false);

        yield return new WaitForSeconds(1.2f);
        PlayerControl.Pc.AfterExitFlyUp();
        SetHeight(orgHeight_f);
        foreach (var item in bg_trans)
        {
            SceneControl.Instance.UnLoadResObject(item.gameObject, item.name);
        }
        if (scene_obj)
        {
            scene_obj.GetComponent<StarGameConfig>().PopAllStar();
        }
        PropPanel.SetPanelStage(true);
        // Removes only this component; the game object and its transform stay.
        Destroy(this);
    }
}
