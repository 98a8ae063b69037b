/*
 * Lazily created singleton holding the scene configuration. LoadConfig must run first: it reads
 * /dat/SceneConfig.xml through the Config helpers and deserializes it with XmlSerializer, and
 * SaveConfig writes the same object in binary form under the persistent data path. The getters
 * look up scenes by name or ID in the Style array, then views by type and name, then obstacle
 * sections by level; before LoadConfig the stored config is null and most getters throw.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using Schemas;

public class ConfigGenetic {
	static ConfigGenetic Instance;
	private ConfigGenetic() {}
	private static string filePath = UnityEngine.Application.persistentDataPath + "/dat/SceneConfig.bin";
	private SceneConfig sceneConfig;
	
	public static ConfigGenetic GetInstance() {
		if (Instance == null) {
			Instance = new ConfigGenetic();
		}
		return Instance;
	}

	public void LoadConfig()
	{
		XmlDocument _xmlDoc = Config.getLocalXmlDoc("/dat/SceneConfig.xml");
		string _xmlString = Config.ConvertXmlToString ( _xmlDoc );
		byte[] byteArray = Config.StringToUTF8ByteArray(_xmlString);
		MemoryStream stream = new MemoryStream(byteArray);
		XmlSerializer serializer = new XmlSerializer(typeof(SceneConfig));
		sceneConfig = serializer.Deserialize(stream) as SceneConfig;
	}

	public void SaveConfig()
	{
		string pDir = UnityEngine.Application.persistentDataPath+"/dat";
		if(!Directory.Exists(pDir)){
			// Creates the dat folder first, since FileMode.Create makes the file but not a missing
			// directory.
			Directory.CreateDirectory(pDir);
		}
		using (FileStream fs = new FileStream(filePath, FileMode.Create)) {
			IFormatter formatter = new BinaryFormatter();
			formatter.Serialize(fs, sceneConfig);
		}
	}
	
	public int GetSceneLength()
	{
		return sceneConfig.Style.Length;
	}
	
	public SceneConfigStyle[] GetScenes()
	{
		return sceneConfig.Style;
	}
	
	public string[] GetSceneNames()
	{
		string[] _sceneNames = new string[sceneConfig.Style.Length];
		for (int i = 0; i < _sceneNames.Length; i++) {
			_sceneNames[i] = sceneConfig.Style[i].SceneName;	
		}
		return _sceneNames;
	}
	
	public int[] GetSceneIDs()
	{
		int[] _sceneIDs = new int[sceneConfig.Style.Length];
		for (int i = 0; i < _sceneIDs.Length; i++) {
			_sceneIDs[i] = sceneConfig.Style[i].ID;	
		}
		return _sceneIDs;
	}
	
	public SceneConfigStyle GetScene(string sceneName) {
		// Array.Find returns the first match or null, so a missing scene makes callers such as
		// GetBossName and GetViews throw.
		return Array.Find(sceneConfig.Style, s => s.SceneName == sceneName);
	}
	public SceneConfigStyle GetScene(int id) {
		return Array.Find(sceneConfig.Style, s => s.ID == id);
	}
	public int GetSceneIndex(string sceneName)
	{
		int _length = sceneConfig.Style.Length;
		for (int i = 0; i < _length; i++) {
			if ( sceneConfig.Style[i].SceneName.Equals (sceneName) ) {
				return i;
			}
		}
		// -1 means no scene has that name; duplicate names resolve to the first.
		return -1;
	}
	public string GetBossName(string sceneName)
	{
		return GetScene (sceneName).BossName;
	}
	
	public string GetGuideObstacleName()
	{
		return sceneConfig.GuideObstacleName;
	}
	
	public string GetGuideViewName()
	{
		return sceneConfig.GuideViewName;
	}
	
	private SceneConfigStyleView[] GetViews(string sceneName, int type)
	{
		SceneConfigStyleView[] _views = GetScene (sceneName).View;
		// Keeps only the views of the requested type, in config order.
		return Array.FindAll ( _views , v=> v.Type == type);
	}

	private SceneConfigStyleView GetView(string sceneName, int type, string viewName)
	{
		SceneConfigStyleView[] _views = GetViews (sceneName, type);
		return Array.Find (_views, v => v.Name == viewName);
	}
	
	public string[] GetViewNames(string sceneName, int type)
	{
		SceneConfigStyleView[] _views = GetViews (sceneName, type);
		int _length = _views.Length;
		string[] _viewNames = new string[_length];
		for (int i = 0; i < _length; i++) {
			_viewNames[i] = _views[i].Name;	
		}
		return _viewNames;
	}

	private SceneConfigStyleViewObstacle GetStraightObstacles( string sceneName, int type, string viewName, int level)
	{
		SceneConfigStyleView _view = GetView (sceneName, type, viewName);
		// A null Obstacle array makes Array.Find throw ArgumentNullException, which is reported as
		// null; a missing view instead throws NullReferenceException here, which GetObstacleNames
		// catches.
		try {
			return Array.Find (_view.Obstacle, v => v.Level == level);
		} 
		catch (ArgumentNullException) 
		{
			return null;
		}
	}
	
	public string[] GetObstacleNames(string sceneName, int type, string viewName, int level)
	{
		// A missing scene, view or level match, or a null Section array, surfaces as
		// NullReferenceException and yields null instead of names.
		try {
			SceneConfigStyleViewObstacle _ob = GetStraightObstacles (sceneName, type, viewName, level);
			int _length = _ob.Section.Length;
			string[] _obstacleNames = new string[_length];
			for (int i = 0; i < _length; i++) {
				_obstacleNames [i] = _ob.Section [i].Name;	
			}
			return _obstacleNames;
		} 
		catch (NullReferenceException) 
		{
			return null;
		}
	}
}
