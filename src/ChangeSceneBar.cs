/*
 * Shows a sliding banner with a map's name and icon when the scene changes. Start tweens MapSprite
 * from the origin to x=300 as its resting position. goIn loads that map's textures and plays the
 * tween backwards to slide the banner back. Two seconds later, goOut plays the tween forward
 * again.
 */
using UnityEngine;

public class ChangeSceneBar : MonoBehaviour
{
	private static ChangeSceneBar _instance;
	
	private UITexture mapFont;
	private UITexture mapIco;
	private TweenPosition tweenPos;
	
	void Awake()
	{
		mapFont = transform.Find("MapSprite/MapFont").GetComponent<UITexture>();
		mapIco = transform.Find("MapSprite/MapIco").GetComponent<UITexture>();

		tweenPos = transform.Find("MapSprite").GetComponent<TweenPosition>();
		_instance = this;
	}

	void Start()
	{
		tweenPos.to = new Vector3(300,0,0);
		tweenPos.from = Vector3.zero;

		tweenPos.PlayForward();
	}

	public static ChangeSceneBar getInstance{
		get{return _instance;}
	}
	
	private void updateMapMsg(int mapID)
	{
		Texture2D tex2d;

    	string path = "ui/map/mapFont" + mapID;
    	// Textures are looked up as ui/map/mapFont<id> and ui/map/mapIco<id>, e.g. id 3 gives
    	// ui/map/mapFont3. If the name texture is missing, the icon is not tried, and a missing
    	// texture leaves the old one in place.
    	if(ResourceHelper.Load(path, "png") != null) {
    		tex2d = ResourceHelper.Load(path, "png") as Texture2D;
    		mapFont.mainTexture = tex2d;
    	} else {
    		return;
    	}
        
        path = "ui/map/mapIco" + mapID;
    	if(ResourceHelper.Load(path, "png") != null) {
    		tex2d = ResourceHelper.Load(path, "png") as Texture2D;
    		mapIco.mainTexture = tex2d;
    	} else {
    		return;
    	}
	}

	public void goIn(int mapID)
	{
		updateMapMsg(mapID);
		
		tweenPos.PlayReverse();
		Invoke("goOut", 2.0f);
	}
	
	private void goOut()
	{
		tweenPos.PlayForward();
	}
	
}
