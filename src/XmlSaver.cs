using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

/// <summary>
/// Writes and reads an object as UTF-8 XML text with XmlSerializer (GameDataManager's gamedb.dat).
/// </summary>
public class XmlSaver
{
	/// <summary>
	/// 对象序列化为xml字符串
	/// </summary>
	public string SerializeObject(object pObject, Type ty)
	{
		XmlSerializer xs = new XmlSerializer(ty);
		MemoryStream memoryStream = new MemoryStream();
		XmlTextWriter xmlTextWriter = new XmlTextWriter(memoryStream, new UTF8Encoding(false));
		xs.Serialize(xmlTextWriter, pObject);
		xmlTextWriter.Flush();
		return UTF8ByteArrayToString(memoryStream.ToArray());
	}

	/// <summary>
	/// xml字符串反序列化为对象
	/// </summary>
	public object DeserializeObject(string pXmlizedString, Type ty)
	{
		XmlSerializer xs = new XmlSerializer(ty);
		MemoryStream memoryStream = new MemoryStream(Config.StringToUTF8ByteArray(pXmlizedString));
		return xs.Deserialize(memoryStream);
	}

	/// <summary>
	/// 写入文件, replacing what the file held.
	/// </summary>
	public void CreateXML(string fileName, string thisData)
	{
		StreamWriter writer = new StreamWriter(fileName, false, new UTF8Encoding(false));
		writer.Write(thisData);
		writer.Close();
	}

	/// <summary>
	/// 读取文件
	/// </summary>
	public string LoadXML(string fileName)
	{
		StreamReader reader = File.OpenText(fileName);
		string data = reader.ReadToEnd();
		reader.Close();
		return data;
	}

	/// <summary>
	/// 判断文件是否存在
	/// </summary>
	public bool hasFile(string fileName)
	{
		return File.Exists(fileName);
	}

	private string UTF8ByteArrayToString(byte[] characters)
	{
		UTF8Encoding encoding = new UTF8Encoding();
		return encoding.GetString(characters);
	}
}
