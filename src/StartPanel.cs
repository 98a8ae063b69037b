/*
 * Draws a full-screen splash texture with immediate-mode GUI until CharacterListPanel.instance is
 * non-null, then destroys its own object, which ends the drawing.
 */
using UnityEngine;
using System.Collections;

public class StartPanel : MonoBehaviour 
{
    Texture tex_start;

	// Use this for initialization
    void Awake()
    {
        UITexture texStart = transform.Find("Texture").GetComponent<UITexture>();
        tex_start = texStart.mainTexture;
    }


    void Start()
    {
        StartCoroutine(APanelParser());
    }

    IEnumerator APanelParser()
    {
        while (CharacterListPanel.instance == null)
        {
            // Checks again once per frame.
            yield return 0;
        }
        Destroy(this.gameObject);
        
    }

    void OnGUI()
    {
        if (tex_start)
            UnityEngine.GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), tex_start, ScaleMode.ScaleAndCrop);
    }
    
}
