/*
 * A lazily created singleton component on its own GameObject that re-binds shaders:
 * ShowCurvedShader sets every material's shader to what Shader.Find returns for the same name,
 * across all renderers in the scene or only those under a given root. Clear destroys the
 * GameObject and resets the singleton, so the next GetMgr builds a new one.
 */
using UnityEngine;

public class ShaderMgr : MonoBehaviour {
    private ShaderMgr()
    {

    }
    private static ShaderMgr instance = null;
    public static ShaderMgr GetMgr()
    {
        if (instance == null)
        {
            GameObject goMgr = new GameObject("ShaderMgr");
            instance = goMgr.AddComponent<ShaderMgr>();
        }
        return instance;
    }

    public void ShowCurvedShader(GameObject root=null)
    {
        Renderer[] render = null;
        if (root == null)
        {
            render = GameObject.FindObjectsOfType<Renderer>();
        }
        else
        {
            render = root.transform.GetComponentsInChildren<Renderer>();
        }
        if (render == null)
            return;
        int renderCnt = render.Length;
        for (int index = 0; index < renderCnt; ++index)
        {
            // Reading materials gives the renderer its own material instances, so the shader
            // change does not touch shared materials.
            Material[] materails = render[index].materials;
            int materCnt = materails.Length;
            for (int mInd=0;mInd<materCnt;++mInd)
            {
                materails[mInd].shader = Shader.Find(materails[mInd].shader.name);
            }
        }
    }

    public static void Clear()
    {
        if (instance == null)
            return;
        GameObject.Destroy(instance.gameObject);
        instance = null;
    }
}
