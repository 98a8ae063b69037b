/*
 * When playerBody enters, attaches an effect 5 units ahead of the player body. It then starts the
 * camera's highway follow, the player's highway event and a sound.
 */
using System;
using UnityEngine;

[AddComponentMenu("Zalrinor/Item/GameHighWay")]
public class GameHighWay : ItemBase
{
	private Vector2 offset;
	private Renderer renderSelf;

	protected override void Awake()
	{
		base.Awake();
        renderSelf = renderer;
	}

    protected override void OnTriggerEnter(Collider other)
    {
        if (!other.gameObject.name.Equals("playerBody"))
        {
            return;
        }
        GameObject eff = SceneControl.Instance.LoadParticeResEffect("prefab", "Effects-yisuguang2", null);
        Transform tran = eff.transform;
        // The effect's rotation is read before re-parenting and written back as local angles, so
        // it keeps its prefab orientation relative to the player body.
        Vector3 effRot = tran.localEulerAngles;
        tran.parent = PlayerControl.Pc.PlayerBody;
        tran.localPosition = Vector3.forward * 5f;
        tran.localEulerAngles = effRot;

        MainCameControl.Mc.HighwayFollowEvent();
        PlayerControl.Pc.HighWayEvent();
        Sound.getInstance().Play("voice_jiasuhuagui");
    }
}
