using UnityEngine;

/// <summary>
/// Plays the Unity player: points the stand-in engine at Assets/, builds the start scene, registers MainScene,
/// runs frames (first argument, default 600) until the program quits, and prints the log (Debug writes to stdout).
/// </summary>
static class Program
{
	static void Main(string[] args)
	{
		EngineLoop.Reset(EngineLoop.FindRepoAssets());
		EngineLoop.RegisterScene("MainScene", HostScenes.BuildMainScene);
		System.Console.WriteLine("update server: " + Config.res_url);
		HostScenes.BuildStartScene();
		EngineLoop.Run(args.Length > 0 ? int.Parse(args[0]) : 600);
		System.Console.WriteLine("loaded level: " + Application.loadedLevelName);
		System.Console.WriteLine("save: " + GameDataManager.getInstance().GetPathFileName() + (GameDataManager.getInstance().IsJson ? " (loaded)" : " (none yet)"));
		System.Console.WriteLine("top panel: " + (UIManager.getInstance() == null ? "-" : UIManager.getInstance().GetTopUiName()));
	}
}
