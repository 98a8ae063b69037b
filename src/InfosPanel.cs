/*
 * Short-lived info banner. Activating it slides InfosSprite in, holds it for three seconds, slides
 * it back out, and then destroys the whole panel object. The static instance points at the most
 * recently awakened panel, and SetInfosPanalSpriteName sets the banner's sprite.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("Zalrinor/UI/Panel/InfosPanel")]
public class InfosPanel : PanelBase 
{
	public static InfosPanel instance;

	void Awake()
	{
		instance = this;
	}

	void Start()
	{
	}

	void Update()
	{
	}

	public override void activePanel() 
	{
		base.activePanel();

		InitInfos();
	}
	
	public override void deactivePanel() 
	{
		base.deactivePanel();

		DeinitInfos();
	}

	private void InitInfos()
	{
		StartCoroutine(InfosEffect());
	}

	private IEnumerator InfosEffect()
	{
		TweenPosition pos = transform.Find("InfosSprite").GetComponent<TweenPosition>();
		// If InfosSprite has no tween, one is added that comes in from x=-960 in 0.3 seconds,
		// matching the 0.3 second wait before Destroy.
		if(!pos)
		{
			pos = transform.Find("InfosSprite").gameObject.AddComponent<TweenPosition>();
			pos.from = new Vector3(-960, 0, 0);
			pos.to = Vector3.zero;
			pos.duration = 0.3f;
		}
		pos.PlayForward();
		yield return new WaitForSeconds(3);
		pos.PlayReverse();
		yield return new WaitForSeconds(0.3f);
		Destroy(gameObject);
	}

	public void SetInfosPanalSpriteName(string spriteName) 
	{
		setChildSpriteName(transform, "InfosSprite", spriteName);
	}

	private void DeinitInfos()
	{
	}
}
