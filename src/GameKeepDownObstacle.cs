/*
 * Entering playerBody passes Obj and this item to the player's keep-down handler. A gunBullet
 * counts an attack, spawns a hit effect at the bullet's height, re-targets the bullet effect and
 * hides the obstacle. Each playerBody exit counts one crossed obstacle.
 */
using System;
using UnityEngine;

[AddComponentMenu("Zalrinor/Item/GameKeepDownObstacle")]
public class GameKeepDownObstacle : ItemBase
{
    protected override void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name.Equals("playerBody"))
        {
            PlayerControl.Pc.GameKeepDownObstacleEvent(Obj,this);
        }else if (other.gameObject.name.Equals("gunBullet"))
        {
            string effRes = "texiao_gongji_2";
            DataManager.instance.AttackObstacleNum();

            GameObject eff = SceneControl.Instance.LoadParticeResEffect("prefab", effRes, null);
            Vector3 effPos = transform.position;
            effPos.y = other.gameObject.transform.position.y + 0.3f;
            eff.transform.position = effPos;
            if(PlayerControl.Pc.m_bulletControl)
            {
                PlayerControl.Pc.m_bulletControl.OnChangeEffectLenght(transform.position);
            }
            // Hides this object if it has its own MeshRenderer, otherwise its parent.
            MeshRenderer mr = transform.GetComponent<MeshRenderer>();
            if (mr != null)
            {
                gameObject.SetActive(false);
            }
            else
            {
                transform.parent.gameObject.SetActive(false);
            }
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.name.Equals("playerBody"))
        {
            // Every exit raises three separate tallies by one, so a player who leaves twice is
            // counted twice.
            DataManager.instance.CrossObscleNum();
            DayQuestData.GetInstance().crossObscleOnce++;
            AchievementData.GetInstance().crossObsNum++;
        }
    }
}
