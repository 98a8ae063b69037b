/*
 * Deserializes the shop XML into the static config through loadFromLocal, which must run before
 * getAll or findAttrById read it; findAttrById returns the first prop with a matching ID, or null
 * when none matches.
 */
using System;
using System.Xml.Serialization;
using Schemas;
using System.IO;

public class ShopConfig
{
    public static Schemas.ShopConfig config;
    public ShopConfig()
    {
    }
    public static void loadFromLocal()
    {
		System.Xml.XmlDocument doc = Config.getLocalXmlDoc("/dat/ShopConfig.xml");
		MemoryStream stream = new MemoryStream(Config.StringToUTF8ByteArray(Config.ConvertXmlToString(doc)));
		XmlSerializer serializer = new XmlSerializer(typeof(Schemas.ShopConfig));		
		config = serializer.Deserialize(stream) as Schemas.ShopConfig;
    }
	
	public static Schemas.ShopConfigProps[] getAll()
	{
		return config.props;
	}
	
	public static Schemas.ShopConfigProps findAttrById(int id)
	{	
		return Array.Find(config.props, post => post.ID == id);
	}
}
