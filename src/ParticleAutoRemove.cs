/*
 * Each time the object is enabled, its ParticleSystem, if it has one, plays again and a 2.5 second
 * timer restarts. When the timer ends, the object and its transform name go to
 * SceneControl.UnLoadParticeResEffect.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[AddComponentMenu("Baba/Item/Props/PropsBase")]
public class ParticleAutoRemove : MonoBehaviour
{
    private void OnEnable()
    {
        ParticleSystem particle = gameObject.GetComponent<ParticleSystem>();
        if (particle)
        {
            particle.Play();
        }
        StopCoroutine("RemoveSelfAuto");
        StartCoroutine("RemoveSelfAuto");
    }

    IEnumerator RemoveSelfAuto()
    {
        yield return new WaitForSeconds(2.5f);
        SceneControl.Instance.UnLoadParticeResEffect(this.gameObject, this.transform.name);
    }
}
