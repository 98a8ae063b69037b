/*
 * Replaces the scene's far lightmaps with EXR textures loaded through ResourceHelper from
 * <path>/<city>/lightmap/LightmapFar-N, with both path parts lowercased. Both methods try N = 0,
 * 1, 2… and stop at the first missing file, so only a gap-free run of files starting at 0 is used.
 * SettingLightMaps tries at most 7 files and SetLightMapsByIndex at most 30.
 */
using System;
using UnityEngine;
using System.Xml.Serialization;
using System.Collections.Generic;
using Schemas;

public class LightMapManager
{
    private static LightMapManager _instance;
    private LightMapManager()
	{}
    public static void SettingLightMaps(string path, string cityName)
    {
        // Clearing first drops the old lightmaps even if nothing loads; with no file for N = 0 the
        // result is an empty array.
        LightmapSettings.lightmaps = null;
        List<LightmapData> newLightmaps = new List<LightmapData>();
        path = path.ToLower() + "/" + cityName.ToLower() + "/lightmap/LightmapFar-";
        for (int i = 0; i < 7; i++)
        {
            string p = path + i;
            Texture2D lightmapColor = ResourceHelper.Load(p.ToString(), "exr") as Texture2D;
            if (lightmapColor != null)
            {
                LightmapData data = new LightmapData();
                data.lightmapFar = lightmapColor;
                newLightmaps.Add(data);
            }
            else
            {
                break;
            }
        }
        LightmapSettings.lightmaps = newLightmaps.ToArray();
    }
    public static void SetLightMapsByIndex(string str_path, string str_name, int[] g_nIndex)
    {
        LightmapSettings.lightmaps = null;
        List<LightmapData> newLightmaps = new List<LightmapData>();
        string _path = str_path.ToLower() + "/" + str_name.ToLower() + "/lightmap/LightmapFar-";
        int nLength = g_nIndex.Length;
        // An empty index array returns right after the clear above, which leaves lightmaps null
        // rather than an empty array.
        if ( nLength <= 0 )
        {
            return ;
        }
        for (int i = 0; i < 30; i++)
        {
            string p = _path + i;
            Texture2D lightmapColor = ResourceHelper.Load(p.ToString(), "exr") as Texture2D;
            if (lightmapColor == null)
            {
                break;
            }
            LightmapData data = new LightmapData();
            data.lightmapFar = lightmapColor;
            newLightmaps.Add(data);
        }
        LightmapSettings.lightmaps = newLightmaps.ToArray();
        
    }
}
