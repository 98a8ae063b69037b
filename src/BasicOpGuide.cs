/*
 * Runs a scripted tutorial run. The first GetBog call creates a singleton host object. It builds a
 * scenery section and a guide obstacle section at z -40, loads the player, and turns the guide
 * section's children whose names contain "op" into ordered triggers. Each frame, Update moves the
 * player and checks only the first pending trigger; when the player is close, it freezes time and
 * calls the operation chosen from that trigger's name. The end trigger fades out, destroys the
 * built sections, clears the first-run flag and restarts the normal game.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BasicOpGuide:MonoBehaviour {

    private static BasicOpGuide bog = null;
    private IOperation op;
    private List<OpInfo> opList = new List<OpInfo>();
    private List<GameObject> clearList = new List<GameObject>();

    /// <summary>
    /// Builds the guide lazily; Clear sets bog back to null, so a later call builds a fresh guide.
    /// </summary>
    public static BasicOpGuide GetBog() {
        if(bog == null) {
            GameObject go = new GameObject("BasicOpGuide");
            bog = go.AddComponent<BasicOpGuide>();
            // op must be assigned before InstanceGuideSections, because InitOplist binds each
            // trigger's callback to op's methods.
            bog.op = new OpGuide();
            InstanceGuideSections();
        }
        return bog;
    }

    private static void InstanceGuideSections() {
        LightMapManager.SettingLightMaps("task", "out");
        string obsName = ConfigGenetic.GetInstance().GetGuideObstacleName();
        string viewName = ConfigGenetic.GetInstance().GetGuideViewName();
        GameObject straightGO = GameSceneControl.GetInstance().OnCreateGameScene("task/out", viewName);
        straightGO.transform.position = new Vector3(0, 0, -40);
        straightGO.GetComponentInChildren<SectionStraigtLogic>().gameObject.SetActive(false);
        GameObject sectionGO = GameSceneControl.GetInstance().OnCreateGameScene("task/guide", obsName);
        sectionGO.transform.position = new Vector3(0, 0, -40);
        OreientationObstacle obstacle = SceneControl.Instance.AddScript<OreientationObstacle>(sectionGO);
        // Activating the obstacle waits one frame inside the SetActive coroutine rather than
        // happening here.
        bog.StartCoroutine(bog.SetActive(obstacle));
        // Both built sections are tracked so Clear can destroy them when the guide ends.
        bog.clearList.Add(straightGO);
        bog.clearList.Add(sectionGO);
        SectionInfo<IOptimize> info = new SectionInfo<IOptimize>(PartType.Obstacle, SectionType.Straight, sectionGO, obstacle);
        SceneControl.Instance.curObstacle = info;
        bog.InitOplist(sectionGO.transform);
        bog.StartCoroutine(bog.ModifyPlayer());
    }

    private IEnumerator ModifyPlayer() {
        UIManager.getInstance().activePanel("MainScenePanel", true);
        SceneControl.Instance.LoadPlayer(null);
        // Waits one frame after LoadPlayer before turning the player and disabling PlayerControl.
        // While it is disabled, this component's Update drives the player's movement and height.
        yield return 0;
        PlayerControl.Pc.Player.eulerAngles = new Vector3(0, 180, 0);
        PlayerControl.Pc.enabled = false;
        SecLoadingPnl.GetSlp().Play(false, SecLoadingPnl.GetSlp().OnFinish);
    }

    private IEnumerator SetActive(OreientationObstacle orei) {
        yield return 0;
        MainScenePanel.Msp.ShowPauseBtn(false);
        orei.SetActive(true);
    }

    void Update() {
        // Nothing runs until a player exists and its IsUpdate flag is set; OpEnd clears that flag
        // to stop the guide.
        if(!PlayerControl.Pc) {
            return;
        }
        if(!PlayerControl.Pc.IsUpdate) {
            return;
        }
        PlayerControl.Pc.PlayerMoveAndCalculateSomething();
        PlayerControl.Pc.heightControl.UpdateHeight();
        OpListMonitor();
        op.OpStateMonitor();
    }

    public void OpListMonitor() {
        if(opList == null || opList.Count == 0) {
            return;
        }
        // Only the head of the list is tested, so triggers fire strictly in sorted order. Example:
        // trigger z 50, player z 48 gives 2, which is not above Dis 3, so it fires.
        if(opList[0].Tg.position.z - PlayerControl.Pc.Player.position.z > opList[0].Dis) {
            return;
        }
        // Pauses game time, runs the trigger's operation with its message, then drops the trigger
        // so it fires once.
        Time.timeScale = 0;
        opList[0].Opr(opList[0].Msg);
        opList.RemoveAt(0);
    }

    public void InitOplist(Transform tran) {
        string[] msgs = {
            "向“左”滑动屏幕，操控哪鹅躲开障碍物",
            "向“右”滑动屏幕，操控哪鹅躲开障碍物",
            "再次向“右”滑动屏幕，操控哪鹅躲开障碍物",
            "再次向“左”滑动屏幕，操控哪鹅躲开障碍物",
            "遇到低矮障碍物，可以向“上”滑动，跳过障碍",
            "下方有空隙的障碍物，通过向“下”滑动，可以翻滚过去",
            "向“上”滑动，再次跳跃",
            "向“下”滑动，再次翻滚",
            "哪鹅快跑时，会得到“星爸”的协助，赋予哪鹅不同的能力",
            string.Empty
        };
        // Only direct children whose names contain "op" become triggers.
        int childCount = tran.childCount;
        List<Transform> tlist = new List<Transform>();
        for(int i = 0; i < childCount; i++) {
            Transform t = tran.GetChild(i);
            if(t.name.Contains("op")) {
                tlist.Add(t);
            }
        }
        tlist.Sort(SortEndWith);
        for(int i = 0, j = tlist.Count; i < j; i++) {
            // The i-th sorted trigger gets the i-th message, a trigger distance of 3 units, and a
            // callback chosen by SetOp.
            OpInfo oi = new OpInfo(null, msgs[i], tlist[i], 3);
            SetOp(oi);
            opList.Add(oi);
        }
    }

    public int SortEndWith(Transform t1, Transform t2) {
        // The last character must be a digit or int.Parse throws. Only that one digit counts, so
        // "op_l_3" sorts as 3 and "op_l_12" as 2.
        int num1 = int.Parse(t1.name.Substring(t1.name.Length - 1, 1));
        int num2 = int.Parse(t2.name.Substring(t2.name.Length - 1, 1));
        int result = num1 - num2;
        if(result > 0) {
            return 1;
        } else if(result < 0) {
            return -1;
        } else {
            return 0;
        }
    }

    public void SetOp(OpInfo info) {
        string name = info.Tg.name;
        // The first matching tag wins; a name with none of these tags leaves Opr unset.
        if(name.Contains("_l_")) {
            info.Opr = op.OpLeft;
        } else if(name.Contains("_r_")) {
            info.Opr = op.OpRight;
        } else if(name.Contains("_d_")) {
            info.Opr = op.OpDown;
        } else if(name.Contains("_u_")) {
            info.Opr = op.OpUp;
        } else if(name.Contains("_p_")) {
            info.Opr = op.OpPropAbsorb;
        } else if(name.Contains("_e_")) {
            info.Opr = OpEnd;
        }
    }

    public OpState OpEnd(string msg) {
        // Clearing IsUpdate makes Update return early, so no further triggers are checked while
        // the loading panel plays and then calls Clear.
        PlayerControl.Pc.IsUpdate = false;
        SecLoadingPnl.GetSlp().Play(true, Clear, .5f);
        return OpState.None;
    }

    private void Clear() {
        opList.Clear();
        opList = null;
        // Destroys each tracked section, then drops the lists and the singleton reference.
        for(int i = clearList.Count, j = 0; j < i; j++) {
            Destroy(clearList[j]);
        }
        clearList.Clear();
        clearList = null;
        bog = null;
        // Records that the first run is done before handing control back to the game.
        DataManager.instance.SetIsFristRun(false);
        StartCoroutine(BackToGame());
        MainScenePanel.Msp.ShowItem(PropsState.AbsorbStars, 0);
    }

    private IEnumerator BackToGame() {
        DataManager.instance.SaveData();
        PlayerControl.Pc.RemoveAllProps();
        yield return 0;
        // Unregisters Clear from the loading panel before restarting the game, then restores game
        // state, props state and player control.
        SecLoadingPnl.GetSlp().Remove(Clear);
        SceneControl.Instance.Gstate = SceneControl.GameState.Start;
        Game.GetInstance().propsState = PropsState.None;
        PlayerControl.Pc.enabled = true;
        SceneControl.Instance.StartGame();
        SecLoadingPnl.GetSlp().Play(false, SecLoadingPnl.GetSlp().OnFinish, .5f);
        MainScenePanel.Msp.ShowPauseBtn(true);
        ResourceHelper.ClearnAllCachedResources();
        // Removes the host object once the normal game has started.
        Destroy(this.gameObject);
    }
}
