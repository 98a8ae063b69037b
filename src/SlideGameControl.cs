/*
 * Runs the slide mini-game on the player. Start loads the road and star prefabs above the player,
 * places the rigid body on the first point of path 0 and plays a drop-in jump; after that, Update
 * walks the body along the current path at a fixed speed. Jump tweens the body onto another path,
 * and JumpEnd resumes walking on the path chosen by nextRoadIndex_n, or stays idle when that index
 * is negative. SlideGameEnd runs only once; it flashes the screen, restores the player's height
 * and rotation, unloads both prefabs and removes this component.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("Zalrinor/Player/SlideGameControl")]
public class SlideGameControl : MonoBehaviour
{
    /// <summary>
    /// Local height of the player rigid before the game, restored at the end.
    /// </summary>
    private float preHeight_f = 0;
    /// <summary>
    /// Both prefabs are placed this far above the player's origin.
    /// </summary>
    private float upHeight_f = 100;

    /// <summary>
    /// Travel speed along a path, in world units per second.
    /// </summary>
    private float speed_f = 18;

    private GameObject scene_obj = null;
    private GameObject stars_obj = null;

    private Transform showChar_tran = null;

    private PosInfo[] path_infos = null;
    private PosInfo[][] allPath_infos = null;

    /// <summary>
    /// isFinish_b stops path walking, isCallFinish_b makes SlideGameEnd act only once, and
    /// isStartMove_b gates walking in Update; OnEnable clears all three.
    /// </summary>
    private bool isFinish_b = false;
    private bool isCallFinish_b = false;
    private bool isStartMove_b = false;

    public void SetIsMoving(bool isMove_b)
    {
        isStartMove_b = isMove_b;
    }

    /// <summary>
    /// Index into allPath_infos of the path to walk after the current jump.
    /// </summary>
    private int pathIndex_n = 0;

    private SlideItemConfig stars_script = null;

    void Start()
    {
        //---初始化数据
        //---地形
        scene_obj = SceneControl.Instance.LoadResObject("prefab", "SlideGameRoad1");
        scene_obj.transform.parent = PlayerControl.Pc.Player;
        scene_obj.transform.localPosition = Vector3.up * upHeight_f;
        scene_obj.transform.localEulerAngles = Vector3.up * 90;

        //---星星
        stars_obj = SceneControl.Instance.LoadResObject("prefab", "slidegame001");
        stars_obj.transform.parent = PlayerControl.Pc.Player;
        stars_obj.transform.localPosition = Vector3.up * upHeight_f;
        stars_obj.transform.localEulerAngles = Vector3.zero;


        //---地形配置处理
        allPath_infos = scene_obj.GetComponent<SlideGameConfig>().getAllPosInfos();
        path_infos = allPath_infos[pathIndex_n];

        //---位置校正
        preHeight_f = PlayerControl.Pc.PlayerRigid.localPosition.y;
        // Snaps the body onto the first point of path 0, since pathIndex_n is still 0 here.
        PlayerControl.Pc.PlayerRigid.position = path_infos[0].pos_tran.position;


        //--- star symbol
        stars_script = stars_obj.GetComponent<SlideItemConfig>();
        stars_script.InitAllStars();


        //---显示滑行人物
        int childCount = PlayerControl.Pc.PlayerBody.childCount;
        Transform transTemp;
        for (int i = 0; i < childCount; ++i)
        {
            transTemp = PlayerControl.Pc.PlayerBody.GetChild(i);
            // A child whose name contains player_goose must exist; startJump uses it without a
            // check.
            if (transTemp.name.Contains("player_goose"))
            {
                showChar_tran = transTemp;
                break;
            }
        }

        // Walking is enabled only when this coroutine's tween completes in startJumpEnd, so
        // nothing moves before then.
        StartCoroutine("startJump");

        //锁住动画
        PlayerControl.Pc.IsLockSlideAmin_b = true;

    }

    /// <summary>
    /// Hides the goose body for one frame plus 0.2 seconds, then raises the rigid by 7 units and
    /// drops it back to its old local height over 0.4 seconds.
    /// </summary>
    IEnumerator startJump()
    {
        showChar_tran.gameObject.SetActive(false);
        yield return 0;
        yield return new WaitForSeconds(0.2f);
        showChar_tran.gameObject.SetActive(true);
        yield return 0;


        Vector3 org_vec3 = PlayerControl.Pc.PlayerRigid.localPosition;
        float orgHeight_f = org_vec3.y;
        org_vec3.y += 7;

        PlayerControl.Pc.PlayerRigid.localPosition = org_vec3;

        iTween.MoveTo(
                    PlayerControl.Pc.PlayerRigid.gameObject,
                    iTween.Hash(
                        "y", orgHeight_f,
                        "time", 0.4f,
                        "easetype", iTween.EaseType.easeInQuad,
                        "islocal", true,
                        "oncomplete", "startJumpEnd",
                        "oncompletetarget", gameObject
                    )
                );
    }

    /// <summary>
    /// When the novice flag is set, the guide pauses by setting Time.timeScale to 0. Walking is
    /// already on, but it scales by deltaTime, so the body stays still until time resumes.
    /// </summary>
    void startJumpEnd()
    {
        isStartMove_b = true;
        
        if (DataManager.instance.GetSmallGameNovice(FunnyGame.SlideGame))
        {
            Time.timeScale = 0;
            GuidePanel.GetInstance().isSmallGame = true;
            GuidePanel.GetInstance().SmallGameType = FunnyGame.SlideGame;
            GuidePanel.GetInstance().showFlyTips();
        }

        PlayerControl.Pc.IsLockSlideAmin_b = false;
    }

    void OnEnable()
    {
        isFinish_b = false;
        isCallFinish_b = false;
        isStartMove_b = false;

    }

    void Update()
    {
        if (isStartMove_b)
        {
            updatePos();
        }

        // Stars are updated every frame, including while walking is off or a jump is running.
        stars_script.updateItemIsEnable();
    }

    /// <summary>
    /// Cancels running tweens, tweens the body through path_trans at speed 40, and calls JumpEnd on
    /// completion; clearing path_infos keeps updatePos idle during the flight.
    /// </summary>
    public void Jump(Transform[] path_trans, int nextRoadIndex_n, int rorate_n = 0)
    {
        PlayerControl.Pc.ClearAllItweens(PlayerControl.Pc.PlayerRigid.gameObject);

        PlayerControl.Pc.IsLockSlideAmin_b = true;
        pathIndex_n = nextRoadIndex_n;
        iTween.MoveTo(
                    PlayerControl.Pc.PlayerRigid.gameObject,
                    iTween.Hash(
                        "path", path_trans,
                        "speed", 40,
                        "easetype", iTween.EaseType.linear,
                        "oncomplete", "JumpEnd",
                        "oncompletetarget", gameObject
                    )
                );

        // Turns of magnitude 5 or less are skipped; the amount passed is rorate_n / 180, so 90
        // passes 0.5 around Y over 3 seconds.
        if (Mathf.Abs(rorate_n) > 5)
        {
            iTween.RotateBy(PlayerControl.Pc.PlayerRigid.gameObject, Vector3.up * rorate_n / 180.0f, 3.0f);
        }

        path_infos = null;

        // Makes the first walking frame after landing keep the current rotation.
        isJustJump_b = true;
        resetUpdateInfo();

        PlayerControl.Pc.IsJumpLock_b = true;
    }

    public void JumpEnd()
    {
        PlayerControl.Pc.IsJumpLock_b = false;
        // With a negative next index, path_infos stays null and walking does not resume.
        if (pathIndex_n < 0)
        {
            return;
        }

        PlayerControl.Pc.ClearAllItweens(PlayerControl.Pc.PlayerRigid.gameObject);
        path_infos = allPath_infos[pathIndex_n];
        isFinish_b = false;

        // Starts the walk already advanced by the landing gap minus half a frame's travel: a gap
        // of 1.0, deltaTime 0.02 and speed 18 give 1.0 - 0.18 = 0.82, clamped at 0.
        moveDis_f = Vector3.Distance(path_infos[0].pos_tran.position, PlayerControl.Pc.PlayerRigid.position) - Time.deltaTime * speed_f * 0.5f;
        if (moveDis_f < 0)
        {
            moveDis_f = 0;
        }

        PlayerControl.Pc.IsLockSlideAmin_b = false;
    }

    /// <summary>
    /// Walking state: startIndex_n is the first point of the current segment, moveDis_f the
    /// distance covered along it, pointDis_f its length, and isNotSmooth_b chooses linear over arc
    /// interpolation.
    /// </summary>
    private int startIndex_n = 0;
    private float moveDis_f = 0;
    private float pointDis_f = 0;
    private bool isNotSmooth_b = false;

    private bool isJustJump_b = false;

    void updatePos()
    {
        if (path_infos != null && !isFinish_b)
        {
            // After a reset, pointDis_f is 0, so segment 0 is measured here on demand.
            if (startIndex_n == 0 && pointDis_f < 0.01f)
            {
                pointDis_f = getPointDis(startIndex_n, ref isNotSmooth_b);
            }

            moveDis_f += speed_f * Time.deltaTime;

            // Carries leftover distance into the following segments. With 4 points (segments 0 to
            // 2), passing the end of segment 2 makes startIndex_n 3 and finishes the path.
            while (moveDis_f > pointDis_f)
            {
                moveDis_f -= pointDis_f;
                ++startIndex_n;
                if (startIndex_n >= path_infos.Length - 1)
                {
                    resetUpdateInfo();
                    isFinish_b = true;
                    return;
                }
                pointDis_f = getPointDis(startIndex_n, ref isNotSmooth_b);
            }


            Vector3 pos, head;

            // Linear blend of both the point and its head marker by moveDis_f / pointDis_f.
            if (isNotSmooth_b)
            {
                Vector3 lineVector = path_infos[startIndex_n + 1].pos_tran.position - path_infos[startIndex_n].pos_tran.position;
                lineVector = lineVector / pointDis_f * moveDis_f;
                pos = path_infos[startIndex_n].pos_tran.position + lineVector;

                lineVector = path_infos[startIndex_n + 1].head_tran.position - path_infos[startIndex_n].head_tran.position;
                lineVector = lineVector / pointDis_f * moveDis_f;
                head = path_infos[startIndex_n].head_tran.position + lineVector;
            }
            else
            {
                // Slerps the offsets from the previous point, so the position swings on an arc
                // around point startIndex_n - 1 while its distance blends between the two offsets'
                // lengths; the head marker follows the same rule.
                Vector3 offset = path_infos[startIndex_n - 1].pos_tran.position;
                pos = offset + Vector3.Slerp(
                        path_infos[startIndex_n].pos_tran.position - offset,
                        path_infos[startIndex_n + 1].pos_tran.position - offset,
                        moveDis_f / pointDis_f
                    );

                offset = path_infos[startIndex_n - 1].head_tran.position;
                head = offset + Vector3.Slerp(
                        path_infos[startIndex_n].head_tran.position - offset,
                        path_infos[startIndex_n + 1].head_tran.position - offset,
                        moveDis_f / pointDis_f
                    );
            }

            if (isJustJump_b)
            {
                isJustJump_b = false;
            }
            else
            {
                // Looks from the body's old position toward the new one, with head minus pos as
                // up. Lerp with t = deltaTime * 20 closes about a third of the gap at 60 fps and
                // snaps fully once deltaTime reaches 0.05.
                Quaternion rotate = PlayerControl.Pc.PlayerRigid.rotation;
                rotate.SetLookRotation(pos - PlayerControl.Pc.PlayerRigid.position, head - pos);

                PlayerControl.Pc.PlayerRigid.rotation = Quaternion.Lerp(PlayerControl.Pc.PlayerRigid.rotation, rotate, Time.deltaTime * 20);
            }

            PlayerControl.Pc.PlayerRigid.position = pos;
        }
    }

    /// <summary>
    /// 重置更改变化信息
    /// </summary>
    void resetUpdateInfo()
    {
        startIndex_n = 0;
        moveDis_f = 0;
        pointDis_f = 0;
        isNotSmooth_b = false;
    }

    /// <summary>
    /// Returns the length of segment index_n. Segment 0 has no previous point for the arc, so it is
    /// always linear. A segment more than four times the previous one is also linear: lengths 2
    /// then 10 give a ratio of 5. Callers pass startIndex_n, which the ratio reads.
    /// </summary>
    float getPointDis(int index_n, ref bool isNotSmooth_b_p)
    {
        isNotSmooth_b_p = false;
        if (index_n <= 0)
        {
            isNotSmooth_b_p = true;
        }
        else
        {
            float radio = Vector3.Distance(path_infos[startIndex_n + 1].pos_tran.position, path_infos[startIndex_n].pos_tran.position);
            radio /= Vector3.Distance(path_infos[startIndex_n].pos_tran.position, path_infos[startIndex_n - 1].pos_tran.position);
            if (radio > 4)
            {
                isNotSmooth_b_p = true;
            }
        }

        return Vector3.Distance(path_infos[index_n].pos_tran.position, path_infos[index_n + 1].pos_tran.position);
    }

    /// <summary>
    /// Repeated calls from end triggers return here after the first.
    /// </summary>
    public void SlideGameEnd()
    {
        if (isCallFinish_b)
        {
            return;
        }

        isCallFinish_b = true;

        PlayerControl.Pc.IsLockSlideAmin_b = true;
        StartCoroutine("TrueSlideGameEnd");
    }

    /// <summary>
    /// Waits 1.8 seconds of scaled time after starting the flash, then restores the player.
    /// </summary>
    IEnumerator TrueSlideGameEnd()
    {

        MainScenePanel.Msp.OnBeginBossFlashScreen(false, false);
        yield return new WaitForSeconds(1.8f);


        PlayerControl.Pc.IsLockSlideAmin_b = false;

        // Stops updatePos before the body is moved back.
        isFinish_b = true;

        PlayerControl.Pc.PlayerRigid.localPosition = Vector3.up * preHeight_f;
        PlayerControl.Pc.PlayerRigid.localEulerAngles = Vector3.zero;

        SceneControl.Instance.UnLoadResObject(scene_obj, scene_obj.name);
        SceneControl.Instance.UnLoadResObject(stars_obj, stars_obj.name);


        PlayerControl.Pc.AfterSlideGame();

        // Removes only this component; the GameObject remains.
        Destroy(this);
    }

}
