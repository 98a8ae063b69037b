/*
 * A mount that remaps the player's animation states to block clips through ChangePlayerAnimDict.
 * It also plays its own clips by turning an animation state into a clip name. ChangeAnimation
 * replaces whatever is playing, while addFinishAnimation queues a clip after the current ones.
 */
using UnityEngine;

[AddComponentMenu("Baba/Item/Props/PropsMountAbsorbs")]
public class PropsMountAbsorbs : PropsMountBase {

    //更改player的动画字典
    override protected void ChangePlayerAnimDict() {
        // Stand and Run both map to block_4, so standing and running look the same while mounted.
        PlayerAnimManager.Am.ChangeOneAnimDict(AnimManagerBase.EnAnimState.Stand, "block_4");
        PlayerAnimManager.Am.ChangeOneAnimDict(AnimManagerBase.EnAnimState.Roll_1, "block_5");
        PlayerAnimManager.Am.ChangeOneAnimDict(AnimManagerBase.EnAnimState.Jump, "block_6");
        PlayerAnimManager.Am.ChangeOneAnimDict(AnimManagerBase.EnAnimState.Run, "block_4");
        PlayerAnimManager.Am.ChangeOneAnimDict(AnimManagerBase.EnAnimState.MoveLeft, "block_8");
        PlayerAnimManager.Am.ChangeOneAnimDict(AnimManagerBase.EnAnimState.MoveRight, "block_9");
    }
    //主角切换动画
    public void ChangeAnimation(AnimManagerBase.EnAnimState en_state) {
        string str_name = getAnimationName(en_state);
        // Unmapped states and clips missing from the Animation component are ignored. Stop halts
        // every clip first, so the cross-fade starts from rest.
        if (str_name != null && null != animation[str_name]) {
            animation.Stop();
            animation.CrossFade(str_name);
        }
    }
    //添加队列数据
    public void addFinishAnimation(AnimManagerBase.EnAnimState en_state_add) {
        string str_name = getAnimationName(en_state_add);
        if (str_name != null && null != animation[str_name]) {
            // The queued clip starts after the clips now playing finish.
            animation.CrossFadeQueued(str_name);
        }
    }
    //获取动画的名称
    private string getAnimationName(AnimManagerBase.EnAnimState en_state) {
        // States not listed, such as Run, return null and play nothing.
        string str_name = null;
        switch (en_state) {
            case AnimManagerBase.EnAnimState.Stand:
                str_name = "block_1";
                break;
            case AnimManagerBase.EnAnimState.Jump:
                str_name = "jump";
                break;
            case AnimManagerBase.EnAnimState.Roll_1:
                str_name = "roll";
                break;
            case AnimManagerBase.EnAnimState.MoveLeft:
                str_name = "moveleft";
                break;
            case AnimManagerBase.EnAnimState.MoveRight:
                str_name = "moveright";
                break;
            case AnimManagerBase.EnAnimState.Block_8:
                str_name = "block_8";
                break;
            case AnimManagerBase.EnAnimState.Block_9:
                str_name = "block_9";
                break;
            default:
                break;
        }
        return str_name;
    }
}
