/*
 * Deserializes an XmlDocument into T by writing it to a string, encoding that as UTF-8 and reading
 * it with XmlSerializer; the cast throws if the result is not a T.
 */
using UnityEngine;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

public class XmlBase
{
	public static T Deserialize<T>(XmlDocument doc)
	{
        MemoryStream md = new MemoryStream(Config.StringToUTF8ByteArray(Config.ConvertXmlToString(doc)));
        XmlSerializer reader = new XmlSerializer(typeof(T));
        T table = (T)reader.Deserialize(md);
        return table;
	}
}
