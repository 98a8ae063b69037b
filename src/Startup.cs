/*
 * Runs the login-scene startup: it shows a loading panel, then compares a remote APK version with
 * Config.version_value and hands off to an updater when the remote one is higher. Otherwise it
 * reads the local asset bundle version, fetches the remote resource version, and downloads
 * numbered zip patches one after another, rewriting the local version file after each. Each path
 * that enters the game first initializes ResourceDependenciesHandler and then loads MainScene. A
 * failed request skips the update and goes straight there. OnGUI draws whatever SetText last
 * stored.
 */
using UnityEngine;
using System.Collections;
using System.IO;

public class Startup : MonoBehaviour
{
	/// <summary>
	/// Drawn by OnGUI every GUI pass and changed only through SetText.
	/// </summary>
	protected string text = string.Empty;
	/// <summary>
	/// Stays "0" until a version file is read, and CheckVersion takes "0" to mean the bundled
	/// AssetBundles.zip still needs unpacking.
	/// </summary>
	protected string localVersion = "0";
	/// <summary>
	/// Raw body of the remote version.txt, which update parses again as an int.
	/// </summary>
	protected string maxVersion = "0";
	protected float apkVersion = Config.version_value;

	private IEnumerator Start ()
	{	
		GameObject startpanel = Instantiate(Resources.Load("Panel/StartLoadingPanel")) as GameObject;
		startpanel.transform.name = "StartLoadingPanel";
		startpanel.transform.parent = GameObject.Find("UI Login/Camera/Container").transform;
		startpanel.transform.localScale = Vector3.one;

		// The editor skips the remote APK check entirely.
		if(Application.isEditor)
		{
			onNotUpdate ();
			yield break;
		}

		SetText ("正在检查更新版本...");
		yield return new WaitForEndOfFrame();
		StartLoadingPanel.instance.ShowLoadingProgress (0,1,"正在检查更新版本...");

	    //防止资源已同步，但APK并未重新生成，导致资源下载下来也无法重新启动游戏
		WWW www = new WWW (Config.res_url + "/apk_version.txt");
		yield return www;
		
		SetText("发现新版本:"+www.error+","+www.text);

		// If apk_version.txt can't be fetched, both the APK check and the resource update are
		// skipped.
		if(!string.IsNullOrEmpty(www.error))
		{
			ResourceDependenciesHandler.Init(delegate() {	
				StartLoadingPanel.instance.ShowLoadingProgress(1,1,"正在检查更新版本...");
				Application.LoadLevel("MainScene");
				return;
			});
		}
		else
		{	
			// The parse uses InvariantCulture, so "1.2" reads with a dot on any device locale. If
			// Config.version_value is 1.1, then 1.2 takes the updater branch. A non-numeric body
			// throws here.
			apkVersion = float.Parse(www.text, System.Globalization.CultureInfo.InvariantCulture);

			if(apkVersion > Config.version_value)
			{
				SetText("发现新版本:"+apkVersion);
				Debug.Log("发现新版本，更新APK:"+apkVersion);
				
				UpdaterBehaviour updater = new GameObject("Updater").AddComponent<UpdaterBehaviour>();
				
				// The file name comes from the parsed float, so 1.2 gives "client_v1.2.apk".
				updater.StartUpdate("Startup", Config.version_value, Config.version_value, apkVersion,Config.res_url , "client_v"+apkVersion+".apk");
			}
			else
			{
				onNotUpdate();
			}
		}		
	}

	/// <summary>
	/// The file text is trimmed and kept only if the file exists, otherwise localVersion stays "0".
	/// The remote resource check runs next either way.
	/// </summary>
	private void onNotUpdate()
	{
		string localVersionfileName = Application.persistentDataPath + "/AssetBundles - version.txt";
		if(File.Exists(localVersionfileName))
		{
			localVersion = File.ReadAllText(localVersionfileName).Trim();
		}
		StartCoroutine(UnzipThen());
	}

	/// <summary>
	/// Unpacks the bundled AssetBundles.zip when no local version is known. It then reads the
	/// version from the file that came out of the archive and continues with UnzipThen.
	/// </summary>
	IEnumerator CheckVersion()
	{

	    SetText("正在检查资源...");
	    yield return new WaitForSeconds(2);
		StartLoadingPanel.instance.ShowLoadingProgress (0,1,"正在检查资源...");

		//检查本地资源版本号
		string directory = Application.persistentDataPath;
	
		Debug.Log("PERSISTEN:"+directory);

		string localVersionfileName = directory + "/AssetBundles - version.txt";
		
		bool exit = File.Exists(localVersionfileName);
		
		if(exit)
		{
	        SetText("AssetBundles - version.txt<存在>");
			yield return new WaitForSeconds(2);

			StreamReader fileStreamReader = File.OpenText(directory + "/AssetBundles - version.txt");
			localVersion = fileStreamReader.ReadLine();
			fileStreamReader.Close();
			fileStreamReader.Dispose();
		}

		// Points into the APK's assets folder and is used only by the non-Android branch.
		string filePath = "jar:file://" + Application.dataPath + "!/assets/";
		
		if (localVersion == "0")
		{
			if(Application.platform == RuntimePlatform.Android){
			    //资源文件
				string result = "正在解压资源...";
				SetText(result+"0%");
				AndroidZipper.UnzipAtAssets("AssetBundles.zip", directory, delegate(float progress, int decompressionSize, int totalSize) {
					
					SetText(result+progress*100 + "%");

					StartLoadingPanel.instance.ShowLoadingProgress((int)(progress*100),100,"正在解压资源...");


					// Progress must reach exactly 1 before the unpacked version file is read.
					if(progress == 1){

						StreamReader fsr = File.OpenText(directory + "/AssetBundles - version.txt");
						localVersion = fsr.ReadLine();
						fsr.Close();
						fsr.Dispose();

						StartCoroutine(UnzipThen());
					}
				});
			} else {

				SetText("正在解压资源...\n大概需要花费2分钟，请耐心等待...");
				
				string url = filePath + "AssetBundles.zip";
				yield return StartCoroutine(AssetBundleManager.downloadAndUnzip(url, delegate(float progress, int downloadedSize, int totalSize) {

					StartLoadingPanel.instance.ShowLoadingProgress((int)(progress*100),100,"正在解压资源...");


					if(progress == 1){
						StreamReader fsr = File.OpenText(directory + "/AssetBundles - version.txt");
						localVersion = fsr.ReadLine();
						fsr.Close();
						fsr.Dispose();
						
						StartCoroutine(UnzipThen());
					}
				}));
			}
		} else {
			StartCoroutine(UnzipThen());
		}
	}


	/// <summary>
	/// Downloads &lt;version&gt;.zip, writes that version number once the download completes, then
	/// requests the next one until max_version. For example, local 3 and remote 5 runs update(4),
	/// then update(5), then enters the game. Because the file is written after each patch, a later
	/// start resumes after the last completed one.
	/// </summary>
	void update(int version) 
	{

		int max_version = int.Parse(maxVersion);

		string url = Config.res_url+"/"+version+".zip";
		
		
		Debug.Log("UPDATE RES TO:"+version);

		StartCoroutine(AssetBundleManager.downloadAndUnzip(url, delegate(float progress, int downloadedSize, int totalSize) {	
			StartLoadingPanel.instance.ShowLoadingProgress((int)(progress*100),100,"正在下载资源...");

			if(progress == 1){
				
				string directory = Application.persistentDataPath;
				string path = directory + "/AssetBundles - version.txt";
				Debug.Log("WRITE VERSION:"+path);
				// CreateText replaces any previous version file.
				FileInfo file = new FileInfo(path);
				StreamWriter fileStreamWriter = file.CreateText();
				fileStreamWriter.WriteLine (version.ToString());
				fileStreamWriter.Close();
				fileStreamWriter.Dispose();
				
				if(version < max_version)
				{
					update(version+1);
				}
				else
				{   
					//加载资源索引表
					ResourceDependenciesHandler.Init(delegate() {

						StartLoadingPanel.instance.ShowLoadingProgress(100,100,"进入游戏...");
						Application.LoadLevel("MainScene");
						return;
					});
				}
			}
		}));
	}


	IEnumerator UnzipThen()
	{
		Debug.Log("load resources.xml");
		
		Debug.Log("isEditor:"+Application.isEditor);
		StartLoadingPanel.instance.ShowLoadingProgress(10,100,"UnzipThen...");

		// In the editor, the resource index is initialized without checking the server first.
		if(Application.isEditor)
		{
			ResourceDependenciesHandler.Init(delegate() {


				Debug.Log ("Inited finish");
				Debug.Log ("Inited finish222");
				Application.LoadLevel("MainScene");
				Debug.Log ("Inited finish3333");
				return;
			});
			yield return true;
		}
		
		SetText("开始解压ZIP资源,版本号："+localVersion);
		
        yield return new WaitForSeconds(1);

		//检测线上的最新版本
		WWW www = new WWW (Config.res_url + "/version.txt");
		yield return www;
		
		if(!string.IsNullOrEmpty(www.error))
		{
			//加载资源索引表
			ResourceDependenciesHandler.Init(delegate() {

				StartLoadingPanel.instance.ShowLoadingProgress(100,100,"进入游戏...");
				Application.LoadLevel("MainScene");
				return;
			});
		}
		else
		{
			maxVersion = www.text;		

			int max_version;
			int cur_version;
			// Both values must parse as integers and the remote one must be higher, otherwise the
			// game starts without downloading. Default integer parsing also accepts a trailing
			// newline in the remote text.
			if(int.TryParse(maxVersion, out max_version) && int.TryParse(localVersion, out cur_version) && max_version > cur_version)
			{
				update(cur_version+1);
			}
			else
			{
				//加载资源索引表
				ResourceDependenciesHandler.Init(delegate() {

					StartLoadingPanel.instance.ShowLoadingProgress(100,100,"进入游戏...");
					Application.LoadLevel("MainScene");					
					return;
				});
			}
		}		
	}
	
	private void SetText(string text)
	{
		this.text = text;
	}

	void OnGUI()
	{
		// This sets the font size on the shared skin, which affects every GUI label.
		GUI.skin.label.fontSize = 50;
		GUILayout.Label (text, GUILayout.Width(Screen.width));	
	}
}
