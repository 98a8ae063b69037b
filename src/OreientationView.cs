/*
 * Keeps the view children of this object as one group that is shown or hidden together. A child
 * named "NewMapArrow" is held apart and toggled on its own. On start each view child is registered
 * with SceneControl for light map indexing, then the group is sorted and hidden. The static
 * SetLightMapUv writes second UV sets from LightMapUvMgr onto meshes.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using FreeTDollClp;

// 方向_观赏
[AddComponentMenu("Baba/OreientationObstacle/OreientationView")]
public class OreientationView : MonoBehaviour, IOptimize
{
    private GameObject newMapArrow;
    private bool m_bIsActive = false;
    private List<GameObject> viewList = new List<GameObject>();

    // 观赏
    void Start()
    {
        InitOrientations();
    }

    public void InitOrientations()
    {
        Transform transformView = this.transform;
        int count = transformView.childCount;
        for (int i = 0; i < count; ++i)
        {
            GameObject child = transformView.GetChild(i).gameObject;
            if (child.name.Equals("NewMapArrow"))
            {
                newMapArrow = child;
                child.SetActive(false);
            }
            else
            {
                viewList.Add(child);
                if (SceneControl.Instance != null)
                {
                    // Registration is skipped when no SceneControl instance exists yet, but the
                    // child still joins the group.
                    SceneControl.Instance.AddLightMapIndex(child.renderer);
                }
            }
        }
        viewList.TrimExcess();
        viewList.Sort(Sort.SortForwardSelf);
        SetActive(false);
    }
    //设置灯光图的UV信息
    public static void SetLightMapUv(Transform parent)
    {
        MeshFilter[] meshfilters =  parent.GetComponentsInChildren<MeshFilter>() ;
        if (meshfilters == null || meshfilters.Length < 1)
        {
            return;
        }
        int len = meshfilters.Length;
        for(int i=0;i< len;++i)
        {
            MeshFilter mf = meshfilters[i];
            int lightmapindex =  mf.renderer.lightmapIndex;
            // Only lightmapped renderers are changed, and only when LightMapUvMgr has an entry for
            // the object's name. The lookup key is the GameObject name, not the mesh name.
            if (lightmapindex == -1 || lightmapindex == 255)
                continue;
            if (!LightMapUvMgr.Keys.Contains(mf.name))
                continue;
            Schemas.LightMapUVV2[] uvs = LightMapUvMgr.GetUVs(mf.name);
            int count = uvs.Length;
            Vector2[] uv2s = new Vector2[count];
            for(int j=0;j<count;++j)
            {
                Vector2 temp = new Vector2();
                temp.x = uvs[j].x;
                temp.y = uvs[j].y;
                uv2s[j] = temp;
            }
            try
            {
				// Writing sharedMesh changes every object that uses that mesh. With no shared
				// mesh, mf.mesh gives this filter a mesh of its own.
				if ( mf.sharedMesh == null ) {
					Debug.Log ( "TRACE:\t没有共享网格：" + mf.name + "\t物体名称：" + mf.gameObject.name );
					mf.mesh.uv2 = uv2s;
				} else {
					mf.sharedMesh.uv2 = uv2s;
				}
            }catch(System.Exception ex)
            {
                Debug.LogError("TRACE：\t加载UV信息发生错误" + ex.Message + "meshName:"+mf.name+ " gameobjectName:" + mf.gameObject.name);
            }
        }
        meshfilters = null ;
    }

    public void SetActive(bool active)
    {
        // Only the view children are toggled; the arrow keeps its own state.
        int count = viewList.Count;
        for (int i = 0; i < count; ++i)
        {
            viewList[i].SetActive(active);
        }
        this.m_bIsActive = active;
    }

    public bool GetActive()
    {
        
        return this.m_bIsActive;
    }

    public void SetAllStarDouble()
    {
    }

    public void SetNewMapArrow(bool active)
    {
        if (this.newMapArrow == null)
        {
            return;
        }

        this.newMapArrow.SetActive(active);
    }

    public void OnDestroy()
    {
        viewList.Clear();
        this.newMapArrow = null;
    }
}
