/*
 * Holds the resource dependency table, entries each with a url and a semicolon-separated require
 * string, in one static ResourceDependencies object. InitByEditor reads it straight from the
 * StreamingAssets file under Application.dataPath and GenerateFile writes it back there; Init
 * loads it through ResourceHelper.LoadXmlDoc and XmlBase instead. GetResourceDependencies answers
 * lookups by url and caches the split results. Lookups need Init or InitByEditor to have filled
 * the table first.
 */
using System;
using System.Text;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Collections.Generic;
using UnityEngine;
using Schemas;

public class ResourceDependenciesHandler
{
	public delegate void Inited();

	private static ResourceDependencies attribute;

    private static string fileName = string.Empty;

	public static void InitByEditor()
	{
		// fileName is set only here, so GenerateFile writes to this path only after InitByEditor
		// has run; otherwise it is given an empty path.
		fileName = Application.dataPath + "/StreamingAssets/dat/ResourceDependencies.xml";
        if(File.Exists(fileName))
        {
            attribute = Deserialize( fileName );
        }

        // If the file is missing, or deserializing yields no ResourceDependencies, an empty table
        // is used so later writes have an object to fill.
        if(attribute == null)
        {
            attribute = new ResourceDependencies();
        }
	}
	
	//依赖关系文件
	public static void Init( Inited callback = null)
	{
		Resources.UnloadUnusedAssets();
		
        System.GC.Collect();
        string url = @"/dat/ResourceDependencies.xml";
        // The table is replaced only inside this callback, which runs later from a coroutine when
        // asset bundles are enabled, so lookups should wait for callback.
        ResourceHelper.LoadXmlDoc(url, (doc) => {
			Debug.Log("SSSS:" + doc.InnerText);
            attribute = XmlBase.Deserialize<ResourceDependencies>(doc);
            Debug.Log("ccc:" + attribute.Entry.Length);

			if(callback != null)
			{
				callback();
			}
		} );
	}
	
	public static void GenerateFile()
	{
		ResourceDependenciesHandler.Serialize(fileName);
	}
	
	/// <summary>
	/// Throws NullReferenceException if neither init method has filled the table.
	/// </summary>
	public static ResourceDependenciesEntry[] Entrys
	{
		get
		{
			return attribute.Entry;
		}
		set
        {
            attribute.Entry = value;
		}
	}

    private static ResourceDependencies Deserialize(string fileName)
    {
        XmlDocument xmlDoc = new XmlDocument();
        xmlDoc.XmlResolver = null;
        xmlDoc.Load(fileName);

        // The document goes to a string and back to UTF-8 bytes for XmlSerializer, the same route
        // XmlBase.Deserialize takes.
        MemoryStream md = new MemoryStream(Config.StringToUTF8ByteArray(Config.ConvertXmlToString(xmlDoc)));
        XmlSerializer reader = new XmlSerializer(typeof(ResourceDependencies));
        return reader.Deserialize(md) as ResourceDependencies;
    }

    private static void Serialize(string fileName)
	{
        string path = System.IO.Path.GetDirectoryName(fileName);

        if (!System.IO.Directory.Exists(path))
        {
            System.IO.Directory.CreateDirectory(path);
        }

        // FileMode.Create truncates any existing file, and FileShare.Read lets others read it
        // during the write.
        System.IO.Stream fs = new System.IO.FileStream(fileName, System.IO.FileMode.Create, System.IO.FileAccess.Write, System.IO.FileShare.Read);
        System.Text.Encoding utf8WithoutBom = new System.Text.UTF8Encoding(false); //设置为不带BOM
        XmlWriterSettings settings = new XmlWriterSettings();
        settings.Indent = true;
        settings.Encoding = utf8WithoutBom;
        XmlWriter xmlWriter = XmlWriter.Create(fs, settings);

        // Use the Serialize method to write the ResourceDependencies to the XML stream.
        XmlSerializerNamespaces ns = new XmlSerializerNamespaces();
        // Mapping the empty prefix to the empty namespace keeps the serializer from adding its
        // default namespace declarations to the root.
        ns.Add(string.Empty, string.Empty);
        ns.Add("xsi", "http://www.w3.org/2001/XMLSchema");

        System.Xml.Serialization.XmlSerializer formatter2 = new System.Xml.Serialization.XmlSerializer(typeof(ResourceDependencies));
        formatter2.Serialize(xmlWriter, attribute, ns);

        xmlWriter.Close();
        fs.Close();
	}
	
	public static ResourceDependenciesEntry FindResourceEntry( string url )
	{
        // Compares lower-cased urls, so "UI/Main" matches an entry stored as "ui/main"; returns
        // null when none matches.
        return Array.Find<ResourceDependenciesEntry>(attribute.Entry, entry => entry.url.ToLower() == url.ToLower());
	}

    /// <summary>
    /// Cache of split require lists, keyed by the url exactly as passed, so differently cased urls
    /// are cached separately.
    /// </summary>
    static Dictionary<string, string[]> entrys = new Dictionary<string, string[]>();
    public static string[] GetResourceDependencies(string url)
    {
        string[] urls = null;
        if (!entrys.TryGetValue(url, out urls))
        {
            ResourceDependenciesEntry entry = FindResourceEntry(url);
            if (entry != null && !string.IsNullOrEmpty(entry.require))
            {
                // A require of "a;b" yields ["a", "b"]. Only found entries with a non-empty
                // require are cached; misses return null and are searched again next time.
                urls = entry.require.Split(';');
                entrys.Add(url, urls);
                return urls;
            }
        }
        else
        {
            return urls;
        }
        return null;
    }
}
