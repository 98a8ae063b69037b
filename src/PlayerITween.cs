/*
 * Builds iTween MoveTo argument tables for the player's moves and starts each through
 * RunMoveToItween. Each method takes one of the player's objects from PlayerControl.Pc (the rigid
 * body, the body or the player root) and fills a Hashtable with a target position or path, a time
 * or speed, and, in most cases, linear easing. When a completion method name is given, the table
 * also names go_callBackTarget, the PlayerControl object stored at construction, as the receiver
 * of the oncomplete message. SpeedUp starts no move; it changes the speed of an iTween already
 * running on the player root.
 */
using UnityEngine;
using System.Collections;

public class PlayerITween {
    /// <summary>
    /// Receives every oncomplete message this class asks for, so callback names must be methods on
    /// the PlayerControl object.
    /// </summary>
    private GameObject go_callBackTarget;
	public PlayerITween () {
        // PlayerControl.Pc must already be set when this object is created.
        go_callBackTarget = PlayerControl.Pc.gameObject;
	}
	
	public void RunMoveToItween(GameObject go_target, Hashtable args) {
        // Single funnel for the moves; iTween reads keys such as "x", "y", "position", "path",
        // "time" and "speed" from args.
        iTween.MoveTo(go_target, args);
	}
    /**
         *	物体上升到一个高度，物体的local位置变化
         *            f_height 目标高度
         *              islocal_b 是否是局部个的变化，声明了 player的轰炸帽对象的移动
         */
    public void JumpYItween(float f_height, string str_onCompleteValue = null, float time_f = 1f, GameObject target_obj = null, bool islocal_b = true) {
        Hashtable hashtable = new Hashtable();
        // Only "y" is given, so the move changes height and leaves x and z where they are.
        hashtable.Add("y", f_height);
        hashtable.Add("time", time_f);
        hashtable.Add("easetype", iTween.EaseType.linear);
        if (islocal_b) {
            hashtable.Add("islocal", true);
        }
        if (str_onCompleteValue != null) {
            // oncomplete is always paired with oncompletetarget, so the named method is looked up
            // on the PlayerControl object rather than on the moving one.
            hashtable.Add("oncomplete", str_onCompleteValue);
            hashtable.Add("oncompletetarget", go_callBackTarget);
        }
        // Defaults to the rigid body; a non-null target_obj replaces it, and Unity's bool check
        // also treats a destroyed object as absent.
        GameObject go_obj = PlayerControl.Pc.PlayerRigid.gameObject;
        if (target_obj) {
            go_obj = target_obj;
        }
        RunMoveToItween(go_obj, hashtable);
    }
    /**
        *	物体从高空落下
        *            f_axis 目标高度
        */
    public void FallFromFly(float f_axis) {
        Hashtable hashtable = new Hashtable();
        hashtable.Add("x", f_axis);
        // A speed rather than a time makes the duration grow with distance: moving 2.5 units at
        // speed 5 takes 0.5 s. Only local x is set.
        hashtable.Add("speed", 5);
        hashtable.Add("easetype", iTween.EaseType.linear);
        hashtable.Add("islocal", true);

        GameObject playerBody_go = PlayerControl.Pc.PlayerBody.gameObject;
        RunMoveToItween(playerBody_go, hashtable);
    }
    /**
     *	物体向上飞起
     *            
     */
    public void GoUpFly(float f_height, string str_onCompleteValue = null, float time_f = 1f, float moveForwad_f = 0f) {
        Hashtable hashtable = new Hashtable();//必须这样定义
        //定位到物体的当前位置
        Vector3[] path = new Vector3[2];//可以添加的数量是无限制的
        // Both points start at the rigid body's current world position; only the end point is
        // changed below.
        for (int i = 0; i < 2; i++) {
            path[i].x = PlayerControl.Pc.PlayerRigid.position.x;
            path[i].y = PlayerControl.Pc.PlayerRigid.position.y;
            path[i].z = PlayerControl.Pc.PlayerRigid.position.z;
        }
        //然后再根据需要适当修改该直线的终止点
        path[1].y += f_height;
        // Zero, negative or tiny values skip the forward offset and give a straight rise. Example:
        // position (0,1,10), f_height 3, Forword, moveForwad_f 2 gives the path (0,1,10) to
        // (0,4,12).
        if (moveForwad_f > 0.001) {
            switch (Game.GetInstance().moveAxis) {
                //向前翻滚超出
                case MoveAxis.Forword:
                    path[1].z += moveForwad_f;
                    break;
                case MoveAxis.Back:
                    path[1].z -= moveForwad_f;
                    break;
                case MoveAxis.Left:
                    path[1].x -= moveForwad_f;
                    break;
                case MoveAxis.Right:
                    path[1].x += moveForwad_f;
                    break;
                // Any other axis leaves the end point raised but not moved forward.
                default:
                    break;
            }
        }

        hashtable.Add("path", path);//数组取名需要跟前面定义的数组一样
        hashtable.Add("time", time_f);//使用时间
        hashtable.Add("easetype", iTween.EaseType.linear);//使用什么样的运动规律，比如先慢后快等等

        if (str_onCompleteValue != null) {
            hashtable.Add("oncomplete", str_onCompleteValue);//命名的方法将在动作结束的时候被调用
            hashtable.Add("oncompletetarget", go_callBackTarget);
        }

        GameObject target_go = PlayerControl.Pc.PlayerRigid.gameObject;
        RunMoveToItween(target_go, hashtable);
    }
    /**
        *	个方向跳起 在path的右边,先慢后快的拉物资移动
           path 移动的路这个是全局坐标。
           f_speed 三次从Run到Jump再到Stand的运动必须一样的速度
        */
    public void JumpWithSpringPath(Vector3[] path, float f_speed, string str_onCompleteValue = null) {
        Hashtable hashtable = new Hashtable();//必须这样定义
        // Moves the player root along a world-space path at constant speed, so a longer path takes
        // longer.
        GameObject target_go = PlayerControl.Pc.Player.gameObject;
        
        hashtable.Add("path", path);//数组取名需要跟前面定义的数组一样
        hashtable.Add("speed", f_speed);//使用时间
        hashtable.Add("easetype", iTween.EaseType.linear);//使用什么样的运动规律，比如先慢后快等等
        if (str_onCompleteValue != null) {
            hashtable.Add("oncomplete", str_onCompleteValue);//命名的方法将在动作结束的时候被调用
            hashtable.Add("oncompletetarget", go_callBackTarget);
        }

        RunMoveToItween(target_go, hashtable);
    }
    /**
     * 启动跳过石头的动画,这是在坑的坡面上跳过石头玩
     */
    public void StandJumpWithPath(Vector3[] path, float time_f, string str_onCompleteValue = null) {
        Hashtable hashtable = new Hashtable();//必须这样定义
        // Unlike JumpWithSpringPath, this moves the rigid body and uses a fixed time whatever the
        // path length.
        GameObject target_go = PlayerControl.Pc.PlayerRigid.gameObject;

        hashtable.Add("path", path);//数组取名需要跟前面定义的数组一样
        hashtable.Add("time", time_f);//使用时间
        hashtable.Add("easetype", iTween.EaseType.linear);//使用什么样的运动规律，比如先慢后快等等
        if (str_onCompleteValue != null) {
            hashtable.Add("oncomplete", str_onCompleteValue);//命名的方法将在动作结束的时候被调用
            hashtable.Add("oncompletetarget", go_callBackTarget);
        }

        RunMoveToItween(target_go, hashtable);
    }
    /**
         *	个方向跳起 在path的右边
             path 移动的路这个是全局坐标。
             str_onCompleteValue 回调的函数名称
             str_onUpdateValue 帧更新的函数的名称，参数为一帧走过的路程。（这种方法由于该iTween的这个接口并未完成，所以选择换另一种方法更新每帧翻滚时密度的调整）
             str_onUpdateDistance 更新一帧的路程的参数名称
         */
    public void TurnWithRoadPath(Transform [] path, string str_onCompleteValue = null, string str_onUpdateValue = null, string str_onUpdateDistance = null) {
        Hashtable hashtable = new Hashtable();//必须这样定义
        
        GameObject target_go = PlayerControl.Pc.Player.gameObject;

        hashtable.Add("path", path);//数组取名需要跟前面定义的数组一样
        // The speed is read once, when the tween starts; SpeedUp pushes later changes into the
        // running tween.
        hashtable.Add("speed", Game.GetInstance().moveSpeedState.getSpeed());//普通一帧跑三次。这个参数的速度是一直变化的
        hashtable.Add("easetype", iTween.EaseType.linear);//使用什么样的运动规律，比如先慢后快等等
        // Turns the player to face along the path as it moves.
        hashtable.Add("orienttopath", true);
        if (str_onCompleteValue != null) {
            hashtable.Add("oncomplete", str_onCompleteValue);//命名的方法将在动作结束的时候被调用
            hashtable.Add("oncompletetarget", go_callBackTarget);
        }
        RunMoveToItween(target_go, hashtable);
    }
    /**
         *	更改player上的iTween的speed参数实现改变player的速度
             */
    public void SpeedUp() {
        GameObject target_go = PlayerControl.Pc.Player.gameObject;

        // Needs an iTween already on the player root, for example one started by TurnWithRoadPath.
        iTween player_iTween = target_go.GetComponent<iTween>();
        player_iTween.UpdateSpeed(Game.GetInstance().moveSpeedState.getSpeed());
    }
    /**
        * 开始死亡的过程，让人物往近的方向方向平移一次，然后往后倒掉
        */
    public void DeathMovePosition(Vector3 v3_startPos, Vector3 v3_endPos, string str_onCompleteValue = null, float scale_f = 0) {
        GameObject playerBody = PlayerControl.Pc.PlayerBody.gameObject;
        Hashtable hashtable_world = new Hashtable();
        // Values under 0.01, including the default 0, mean a scale of 1.
        if (scale_f < 0.01) {
            scale_f = 1f;
        }
        float time_f = 1f * scale_f;
        hashtable_world.Add("position", v3_startPos);
        hashtable_world.Add("time", time_f);
        // First leg moves the body in world space to v3_startPos over time_f seconds.
        RunMoveToItween(playerBody, hashtable_world);

        Hashtable hashtable_local = new Hashtable();//必须这样定义
        //目标位置
        hashtable_local.Add("position", v3_endPos);
        // Delaying by time_f starts the second leg when the first ends. Example: scale_f 0.5 gives
        // 0.5 s to the start point, then 1 s to the end point, 1.5 s in all, and the callback
        // fires after the second leg only.
        hashtable_local.Add("delay", time_f);
        //整个转身的时间
        hashtable_local.Add("time", 1f);
        hashtable_local.Add("easetype", iTween.EaseType.easeOutSine);
        if (str_onCompleteValue != null) {
            hashtable_local.Add("oncomplete", str_onCompleteValue);//命名的方法将在动作结束的时候被调用
            hashtable_local.Add("oncompletetarget", go_callBackTarget);
        }
        //启动移动玩家模型
        RunMoveToItween(playerBody, hashtable_local);

    }
    /**
     * 沿着x轴移动
     * f_axis 目标的x位置
     */
    public void MoveXItween(float f_axis, string str_onCompleteValue = null) {
        GameObject playerBody_go = PlayerControl.Pc.PlayerBody.gameObject;
        Hashtable hashtable = new Hashtable();
        hashtable.Add("x", f_axis);
        // Local x move at speed 8; the duration follows from the distance.
        hashtable.Add("speed", 8);
        hashtable.Add("easetype", iTween.EaseType.linear);
        hashtable.Add("islocal", true);
        if (str_onCompleteValue != null) {
            hashtable.Add("oncomplete", str_onCompleteValue);
            hashtable.Add("oncompletetarget", go_callBackTarget);
        }
        RunMoveToItween(playerBody_go, hashtable);
    }
    /**
     * 沿着x轴和y轴移动　
     * x_f 目标的x位置, y_f 目标的y位置
     */
    public void MoveXYItween(float x_f, float y_f, float upRate_f = 1f, string str_onCompleteValue = null) {
        GameObject playerBody_go = PlayerControl.Pc.PlayerBody.gameObject;
        Hashtable hashtable = new Hashtable();
        hashtable.Add("x", x_f);
        hashtable.Add("y", y_f);
        // Base speed 10 scaled by upRate_f, so 1.5 gives 15.
        hashtable.Add("speed", 10 * upRate_f );
        hashtable.Add("easetype", iTween.EaseType.linear);
        hashtable.Add("islocal", true);
        if (str_onCompleteValue != null) {
            hashtable.Add("oncomplete", str_onCompleteValue);
            hashtable.Add("oncompletetarget", go_callBackTarget);
        }
        RunMoveToItween(playerBody_go, hashtable);
    }
    /**
     * 负责手指点击跳跃
     */
    public void JumpByFinger(Vector3[] path, string str_onCompleteValue = null) {
        Hashtable hashtable = new Hashtable();//必须这样定义
        GameObject target_go = PlayerControl.Pc.Player.gameObject;
        GameObject playerBody_go = PlayerControl.Pc.PlayerRigid.gameObject;

        hashtable.Add("path", path);//数组取名需要跟前面定义的数组一样
        float playSpeed_f = Game.GetInstance().moveSpeedState.getSpeed();
        // The time shrinks with the square of the speed: speed 10 gives 0.764 s and speed 20 gives
        // 0.464 s. At about 29.4 or above the formula reaches zero or less, and 0.45 s is used
        // instead.
        float time_f = -0.001f * playSpeed_f * playSpeed_f + 0.864f;
        if (time_f <= 0f) {
            time_f = 0.45f;
        }
        hashtable.Add("time", time_f);//使用时间
        hashtable.Add("easetype", iTween.EaseType.linear);//使用什么样的运动规律，比如先慢后快等等
        if (str_onCompleteValue != null) {
            hashtable.Add("oncomplete", str_onCompleteValue);//命名的方法将在动作结束的时候被调用
            hashtable.Add("oncompletetarget", go_callBackTarget);
        }
        RunMoveToItween(target_go, hashtable);
    }
}
