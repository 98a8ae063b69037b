/*
 * Collectible star or candy. Touching playerBody captures it, credits an effect and a sound, and
 * flies it from its screen position to the UI star counter along a three-point path. TrackEnd then
 * adds a star or candy energy and disables it. In the slide game it is credited at once with no
 * flight. AbsorbMonitor can pull it toward the player body. Disabling restores its cached local
 * position.
 */
using System;
using System.Collections;
using UnityEngine;

[AddComponentMenu("Zalrinor/Item/GameStar")]
public class GameStar : MonoBehaviour
{
    private int starNum_n = -1;
    private float getDis;
    private Material[] initMaterials;
    private Vector3 initScale;
    private Animator animator;
    private bool m_bIsDouble;

    /// <summary>
    /// Chooses the candy branch in the sound and in TrackEnd's crediting.
    /// </summary>
    protected bool isCandy_b;
    public Transform Tranself { get; set; }
    /// <summary>
    /// Local position cached in Start; it is used to restore the star on disable and as the z base
    /// for the mini prop (Pos.z + 40).
    /// </summary>
    public Vector3 Pos { get; set; }


    /// <summary>
    /// True from the touch until TrackEnd runs; the slide-game path never sets it.
    /// </summary>
    public bool IsCapture { get; private set; }
    private bool isOnStarGame_b { get; set; }

    void Awake()
    {
        animator = gameObject.GetComponent<Animator>();
        // The animator stays off until OnBecameVisible turns it on.
        animator.cullingMode = AnimatorCullingMode.BasedOnRenderers;
        animator.enabled = false;
    }

    protected virtual void Start()
    {
        Tranself = transform;
        Pos = Tranself.localPosition;
        initScale = Tranself.localScale;
        starNum_n = -1;
        if (Tranself.name.Equals("item_xingxing"))
        {
            // Only item_xingxing objects lose their effect_plane child.
            Destroy(Tranself.Find("effect_plane").gameObject);
        }
        // Cached so ChangeDoubleMaterials can switch back.
        initMaterials = gameObject.renderer.materials;
    }

    /// <summary>
    /// Reads the player's axis distance to this star. Below -6 it returns true without moving;
    /// above 10 it returns false; in between it starts a linear move at speed 60 toward the player
    /// body's position at this moment, which then calls AborsbComplete. For example, a distance of
    /// 4 starts the move and 12 returns false.
    /// </summary>
    public bool AbsorbMonitor()//吸附,目前暂使用靠近时,直接飞进来吸收
    {
        getDis = PlayerControl.Pc.GetAxisDis(Tranself);
        if (getDis < -6)
        {
            return true;
        }
        else if (getDis > 10)
        {
            return false;
        }
        Hashtable hash = new Hashtable();
        hash.Add("position", PlayerControl.Pc.PlayerBody.position);
        hash.Add("speed", 60);
        hash.Add("easetype", iTween.EaseType.linear);
        hash.Add("oncomplete", "AborsbComplete");
        iTween.MoveTo(gameObject, hash);
        return true;
    }

    /// <summary>
    /// Applies only to item_xingxing and does nothing if the state is unchanged. Double uses the
    /// shared double-star materials, scale 1.5 and the glow; otherwise the cached materials and a
    /// fixed scale of 1.
    /// </summary>
    public void ChangeDoubleMaterials(bool b_double)
    {
        if (Tranself.name.Equals("item_xingxing"))
        {
            if (b_double==m_bIsDouble)
            {
                return;
            }
            m_bIsDouble = b_double;
            if (b_double)
            {
                renderer.materials = Game.GetInstance().DoubleStarsMatGroup;
                transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
            }
            else
            {
                renderer.materials = initMaterials;
                transform.localScale = new Vector3(1f, 1f, 1f);
            }
            Transform tranGlow = transform.Find("texiao_glow");
            if (null != tranGlow)
            {
                tranGlow.gameObject.SetActive(b_double);
            }
        }
    }

    void AborsbComplete()
    {
        PlayerControl.Pc.IncreaseStarEffectCall(transform, false, false, false);
        if (isCandy_b)
        {
            StarMgr.GetInstance().PlayStarSound("voice_tangguo");
        }
        else
        {
            StarMgr.GetInstance().PlayStarSound("xingxing");
        }
        StarMoveTrack();
    }
	private void OnBecameVisible()
    {
        // Animation stays off while isOnStarGame_b is set, even when visible.
        if (!isOnStarGame_b && animator != null)
        {
            animator.enabled = true;
        }
    }
	private void OnBecameInvisible()
    {
        if (animator != null)
        {
            animator.enabled = false;
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (!other.gameObject.name.Equals("playerBody"))
        {
            return;
        }
        // In the slide game the star is credited and finished immediately, skipping the capture
        // flag and the flight.
        if (Game.GetInstance().funnyGameType == FunnyGame.SlideGame)
        {
            PlayerControl.Pc.IncreaseStarEffectCall(transform, false, false, false);
            StarMgr.GetInstance().PlayStarSound("xingxing");
            TrackEnd();
            return;
        }
        IsCapture = true;

        AborsbComplete();
        // Candy is never doubled; only stars add to the double-star count.
        if(Game.GetInstance().propsState == PropsState.DoubleStars && !isCandy_b)
        {
            DataManager.instance.DoubleStarNum();
        }
    }

    /// <summary>
    /// 设置星星运动轨迹
    /// 
    /// </summary>
    void StarMoveTrack()
    {
        // Without the main panel no flight starts and TrackEnd is not called, so the star stays
        // captured and visible.
        if (!MainScenePanel.Msp)
        {
            return;
        }
        // Converts the world position through the main camera to screen space, then into the NGUI
        // camera's world space, with z flattened to 0.
        Vector3 targetPos = MainCameControl.Mc.camera.WorldToScreenPoint(Tranself.position);
        targetPos = MainScenePanel.Msp.NguiCamera.ScreenToWorldPoint(targetPos);
        targetPos.z = 0;
        transform.localScale = initScale * 0.1f;
        Vector3[] pathPos = new Vector3[3];
        pathPos[0] = targetPos;
        pathPos[2] = MainScenePanel.Msp.StarPos;
        // The control point is the midpoint with y mirrored and x stretched by 1.5: from start
        // (0.2, 0.4) to end (-0.8, 0.9), the midpoint (-0.3, 0.65) becomes (-0.45, -0.65).
        pathPos[1] = (pathPos[0] + pathPos[2]) / 2;
        pathPos[1].y -= 2 * pathPos[1].y;
        pathPos[1].x *= 1.5f;
        transform.position = pathPos[0];
        // Moved to the UI layer so the NGUI camera draws it during the flight.
        gameObject.layer = MainScenePanel.Msp.UILayer;
        iTween.ScaleTo(gameObject, initScale * 0.2f, 0.4f);
        iTween.MoveTo(gameObject, iTween.Hash("path", pathPos, "time", 0.5f, "easetype", iTween.EaseType.linear, "oncomplete", "TrackEnd"));
    }

    /// <summary>
    /// For candy, energy rises by one. When it equals energyRange at MiniGameNum, the index
    /// advances, clamped to the last entry, and, if no boss exists, a mini prop spawns and energy
    /// resets. Stars go to the player's count instead. Deactivating afterwards triggers OnDisable,
    /// which restores the position.
    /// </summary>
    protected void TrackEnd()
    {
        IsCapture = false;
        gameObject.layer = 0;
        if (isCandy_b)
        {
            if (SceneControl.Instance.m_missionControl != null)
            {
                SceneControl.Instance.m_missionControl.SetMissionData(EnMissionType.GetCandy, 1);
            }
            Game.GetInstance().Energy++;
            if (Game.GetInstance().Energy == BonBon.energyRange[Game.GetInstance().MiniGameNum])
            {
                Game.GetInstance().MiniGameNum++;
                if (Game.GetInstance().MiniGameNum >= BonBon.energyRange.Length - 1)
                {
                    Game.GetInstance().MiniGameNum = BonBon.energyRange.Length - 1;
                }
                if(null == BossControl.BC)
                    SceneControl.Instance.GenMiniProp(Pos.z + 40);
                if (null == BossControl.BC)
                    Game.GetInstance().Energy = 0;
            }
            MainScenePanel.Msp.ShowCurCandy(Game.GetInstance().Energy, BonBon.energyRange[Game.GetInstance().MiniGameNum]);
        }
        else
        {
            PlayerControl.Pc.IncreaseStarEvent(false);
            MainScenePanel.Msp.ShowCurStar((int)Game.GetInstance().CurrantStar);
        }
        Tranself.localScale = initScale;
        gameObject.SetActive(false);
    }

    void OnDisable()
    {
        SetOrientation();
    }

    /// <summary>
    /// 星星回到初始方位
    /// </summary>
    public void SetOrientation()
    {
        // Tranself is null until Start has run, so a disable before that changes nothing.
        if (Tranself != null && Tranself.localPosition != Pos)
        {
            Tranself.localPosition = Pos;
        }
    }
}
