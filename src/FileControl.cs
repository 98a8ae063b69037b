using UnityEngine;
using System.IO;

public class FileControl {

	public FileControl()
	{
	}

	
	/// <summary>
	/// 写文件到指定路径
	/// </summary>
	/// <param name="path">路径</param>
	/// <param name="name">文件名</param>
	/// <param name="info">内容</param>
	public static void WriteFile(string path,string name,string info)
	{
		// Path and name are joined with a double slash.
		FileInfo file = new FileInfo (path + "//"+name);
		StreamWriter sw;
		// An existing file is appended to, never overwritten; a missing one is created.
		if (!file.Exists)
		{
			//创建新文件
			sw = file.CreateText();
		}
		else
		{
			//添加到文件
			sw = file.AppendText();
		}
		sw.Write (info);
		sw.Close ();
		sw.Dispose();
		}
	
	/// <summary>
	///  读取文件
	/// </summary>
	/// <param name="path"></param>
	/// <param name="name"></param>
	/// <returns></returns>
	public static string ReadFile(string path, string name)
	{
		StreamReader reader = null;
		
		// A failure to open the file, such as a missing file, is logged and returns null instead
		// of throwing.
		try
		{
			reader = File.OpenText(path + "//" + name);
		}
		catch(System.Exception ex)
		{
			Debug.Log(ex.Data);

			return null;
		}
		string tempstr  = reader.ReadToEnd();
		// The whole file content is written to the log.
		Debug.Log("data"+tempstr);
		reader.Close();
		reader.Dispose();		
		return tempstr;
	}
	
	/// <summary>
	///   删除文件
	/// </summary>
	/// <param name="path"></param>
	/// <param name="name"></param>
	public static void DeleteFile(string path,string name)
	{
		// File.Delete does not throw when the file does not exist.
		File.Delete(path + "//" + name);
	}
}
