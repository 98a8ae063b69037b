/*
 * Deserializes the LightMap schema from the local /dat/LightMap.xml once and serves its UV entries
 * by key. Init must run before GetUVs, which reads config directly, and Init fills Keys with each
 * Uv entry's Key in file order.
 */
using System;
using System.IO;
using UnityEngine;
using System.Xml.Serialization;
using System.Collections.Generic;
using Schemas;
public class LightMapUvMgr
{
    private LightMapUvMgr()
	{}

    public static List<string> Keys { get; private set; }
    public static Schemas.LightMap config { get; private set; }
	
    
    public static void Init()
    {
        // A later call returns here, so Keys is not filled twice.
        if (config != null)
        {
            return;
        }
        System.Xml.XmlDocument doc = Config.getLocalXmlDoc("/dat/LightMap.xml");
        string strXml = Config.ConvertXmlToString(doc);
        Byte[] buff = Config.StringToUTF8ByteArray( strXml);
        
        MemoryStream stream = new MemoryStream(buff);
        XmlSerializer serializer = new XmlSerializer(typeof(Schemas.LightMap));
        config = (serializer.Deserialize(stream) as Schemas.LightMap);
        if (config.Uv == null)
        {
            return;
        }
        int l = config.Uv.Length;
        if (Keys == null)
        {
            Keys = new List<string>();
        }
        for (int i = 0; i < l; i++)
        {
            Keys.Add(config.Uv[i].Key);
        }
    }
    
    public static Schemas.LightMapUVV2[] GetUVs(string key)
    {
        // Array.Find returns the first Uv entry whose Key matches, so with duplicate keys the
        // later entries are never returned.
        return Array.Find(config.Uv, k => k.Key == key).V2;
    }
}
