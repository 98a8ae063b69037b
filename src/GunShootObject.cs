/*
 * A gunBullet hitting this object counts an attack and plays the gun sound, unless the object's
 * name contains chalu. It then spawns a hit effect at this object's x and z, 0.3 above the
 * bullet's height, and re-targets the bullet effect when one exists.
 */
using System;
using UnityEngine;

public class GunShootObject : MonoBehaviour
{
    void OnTriggerEnter(Collider other)
    {
        // 枪击
        if (other.gameObject.name.Equals("gunBullet")
            && !transform.name.Contains("chalu"))
        {
            DataManager.instance.AttackObstacleNum();
            Sound.getInstance().Play("voice_gun");
            OnTouchGunDo(other.gameObject.transform, true);
        }
    }

    void OnTouchGunDo(Transform other, bool b_isGun = false)
    {
        string effRes = "texiao_gongji_2";

        GameObject eff = SceneControl.Instance.LoadParticeResEffect("prefab", effRes, null);
        Vector3 effPos = transform.position;
        effPos.y = other.gameObject.transform.position.y + 0.3f;
        eff.transform.position = effPos;
        
        if (b_isGun)
        {
            if (PlayerControl.Pc.m_bulletControl)
            {
                PlayerControl.Pc.m_bulletControl.OnChangeEffectLenght(transform.position);
            }   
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
