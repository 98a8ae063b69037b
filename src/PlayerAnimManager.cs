/*
 * Extends AnimManagerBase for the player. On Awake it stores itself in the static Am, saves the
 * default animation names for seven player states, and writes them back through UpdateOneAnimName.
 * ChangeOneAnimDict passes a new name for one state. ResetAnimDict restores the saved names. Every
 * CrossFade also sends its state to PlayerControl.Pc.ChangeMountAnimation.
 */
using System.Collections.Generic;
using UnityEngine;

//人物动画状态控制
[AddComponentMenu("Baba/Player/PlayerAnimManager")]
public class PlayerAnimManager : AnimManagerBase
{
    //  玩家动画管理器
    public static PlayerAnimManager Am;
    //  动画参数初始化
    protected Dictionary<EnAnimState, string> dic_initName = new Dictionary<EnAnimState, string>();
    protected override void Awake()
    {
        base.Awake();
        Am = this;
        SaveInitAnimName();
        ResetAnimDict();
    }

    //  记录动画动作初始参数
    protected void SaveInitAnimName()
    {
        // The names are saved only while the saved dictionary is empty, so the first defaults are
        // kept. States missing from the base dictionary are skipped, and ResetAnimDict never
        // touches them.
        if (dic_initName.Count <= 0)
        {
            EnAnimState[] array = new EnAnimState[] {
            AnimManagerBase.EnAnimState.Die_1, 
            AnimManagerBase.EnAnimState.Stand,
            AnimManagerBase.EnAnimState.Jump,
            AnimManagerBase.EnAnimState.Run,
            AnimManagerBase.EnAnimState.Roll_1,
            AnimManagerBase.EnAnimState.MoveLeft,
            AnimManagerBase.EnAnimState.MoveRight};
            for (int i = 0, count = array.Length; i < count; i++)
            {
                EnAnimState itemState = array[i];
                if (GetAnimDictionary().ContainsKey(itemState))
                {
                    AnimInfo animInfo = GetAnimDictionary()[itemState];
                    dic_initName.Add(itemState, animInfo.animName);
                }
            }
        }
    }

    public override void CrossFade(EnAnimState en_state)
    {
        base.CrossFade(en_state);
        // The same state goes to ChangeMountAnimation right after the base cross-fade.
        PlayerControl.Pc.ChangeMountAnimation(en_state);
    }

    public void ResetAnimDict()
    {
        foreach (var item in dic_initName)
        {
            EnAnimState key = item.Key;
            string value = item.Value;
            UpdateOneAnimName(key, value);
        }
    }
    //  服饰影响动画状态修改
    public void ChangeOneAnimDict(EnAnimState en_key, string str_value)
    {
        UpdateOneAnimName(en_key, str_value);
    }
}
