/*
 * Attached by PetPanel to each pet model copy. It picks a voice clip from index and animates the
 * model's Pet child. OnCenterDo plays standby with its voice, queues stand and schedules
 * OnRangeAnimation, which repeats OnCenterDo or idles and reschedules until OnNotCenterDo cancels
 * it. A separate onStandby loop, started through starAni, plays random standby animations. Start
 * has to run before these calls, because pet is found there.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class PetValue : MonoBehaviour
{
    /// <summary>
    /// Pet index in PetManager.petList, set by PetPanel.addPet.
    /// </summary>
    public int index;
    public bool isSmallView;
    private string m_standby;
    private Transform pet;
    private Transform curPet;
    private int n;

    void Start()
    {
        pet = transform.Find("Pet");
        // Indexes 0 to 5 get a clip; any other index leaves m_standby null.
        switch (index)
        {
            case 0:
                m_standby = "voice_jiaoshouerzi";
                break;
            case 1:
                m_standby = "voice_shitou";
                break;
            case 2:
                m_standby = "voice_haimi";
                break;
            case 3:
                m_standby = "voice_tiantian";
                break;
            case 4:
                m_standby = "voice_sendie";
                break;
            case 5:
                m_standby = "voice_anjila";
                break;
            default:
                break;
        }
    }

    IEnumerator starAni()
    {
        yield return 0;
        StartCoroutine("onStandby");
    }

    IEnumerator onStandby()
    {
        string petName = "Pet" + index;
        // The integer Range waits 2 or 3 seconds.
        yield return new WaitForSeconds(UnityEngine.Random.Range(2, 4));
        n = UnityEngine.Random.Range(0, 2); // 0 ~ 1 随机值

        GameObject cp = GameObject.Find("CenterWindow/PetViewSprite/PetScrollView/PetGrid").GetComponent<UICenterOnChild>().centeredObject;
        curPet = cp.transform.Find("Pet");

        if (n == 0 && !curPet.animation.IsPlaying("standby"))
        {
            pet.animation.CrossFade("standby");
            if (petName == cp.name && !isSmallView)
            {
                Sound.getInstance().Play(m_standby);
            }//面板中间图片播放音效
            pet.animation.CrossFadeQueued("stand");
        }
        else
        {
            pet.animation.CrossFade("stand");
        }
        // Restarts itself, so the loop keeps running until the coroutine is stopped.
        StartCoroutine("onStandby");
    }

    public void OnCenterDo()
    {
        Sound.getInstance().StopAllSounds();

        pet.animation.CrossFade("standby");  //动画标签
        Sound.getInstance().Play(m_standby);
        pet.animation.CrossFadeQueued("stand");
        // The integer Range gives 5, 6 or 7 seconds.
        Invoke("OnRangeAnimation", UnityEngine.Random.Range(5, 8));
    }

    void OnRangeAnimation()
    {
        int r = UnityEngine.Random.Range(0, 2);
        if (r == 0)
        {
            OnCenterDo();
        }
        else
        {
            pet.animation.CrossFade("stand");
            Invoke("OnRangeAnimation", UnityEngine.Random.Range(3, 5));
        }
    }

    public void OnNotCenterDo()
    {
        if (IsInvoking("OnRangeAnimation"))
        {
            CancelInvoke("OnRangeAnimation");
        }
        pet.animation.CrossFade("stand");
    }
}
