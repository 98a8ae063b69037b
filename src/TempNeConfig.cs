/*
 * Deserializes the TempNe XML into the static config; loadFromLocal must run before getAll, which
 * returns the TempNeAttr array as it was deserialized.
 */
using System.Xml.Serialization;
using Schemas;
using System.IO;

public class TempNeConfig
{
    public static Schemas.TempNeConfig config;
    public TempNeConfig()
    {
    }
    public static void loadFromLocal()
    {
		System.Xml.XmlDocument doc = Config.getLocalXmlDoc("/dat/TempNeConfig.xml");
		MemoryStream stream = new MemoryStream(Config.StringToUTF8ByteArray(Config.ConvertXmlToString(doc)));
		XmlSerializer serializer = new XmlSerializer(typeof(Schemas.TempNeConfig));		
		config = serializer.Deserialize(stream) as Schemas.TempNeConfig;
    }
    
	public static Schemas.TempNeConfigTempNeAttr[] getAll()
	{
		return config.TempNeAttr;
	}
}
