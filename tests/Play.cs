using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;

// The engine is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the program afresh, with its own PlayerPrefs file, and reads what it prints.
/// </summary>
public abstract class Play : IDisposable
{
	readonly StringWriter log = new StringWriter();
	readonly TextWriter console = Console.Out;

	protected Play()
	{
		Console.SetOut(log);
		Scenes.Register();
		EngineLoop.Reset();
		PlayerPrefs.path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".prefs");
		Game.CurrentLevelNum = Game.TopLevelNum = 0;
		Game.GameMode = Game.Mode.Normal;
		Input.held.Clear();
		Input.mouse[0] = false;
	}

	public void Dispose()
	{
		Console.SetOut(console);
		File.Delete(PlayerPrefs.path);
	}

	protected string Log => log.ToString();

	// Loads the scenes and builds them; their Start runs on the next frame.
	protected static void Load(string scene, string additive = null)
	{
		SceneManager.LoadScene(scene);
		if (additive != null) SceneManager.LoadScene(additive, LoadSceneMode.Additive);
		EngineLoop.Frame(0.01f);
	}

	protected static void LoadLevel(Game.Mode mode = Game.Mode.Normal)
	{
		Game.GameMode = mode;
		Load("game_base", "level_0_airfield_scene");
	}

	protected static void Run(float seconds = 0) => EngineLoop.Run(seconds);

	protected static string Loaded => string.Join(",", Enumerable.Range(0, SceneManager.sceneCount).Select(i => SceneManager.GetSceneAt(i).name));

	protected static GameObject Obj(string name) => GameObject.Find(name);

	protected static T Find<T>() where T : Object => Object.FindObjectOfType<T>();

	// What the prefs file holds, read afresh.
	protected static int Saved(string key)
	{
		PlayerPrefs.path = PlayerPrefs.path;
		return PlayerPrefs.GetInt(key, -1);
	}

	// An object whose behaviour is set up before it wakes, as a scene's would be.
	protected static T Make<T>(string name, Action<T> setup = null, Vector3 at = default) where T : Component
	{
		var g = new GameObject(name);
		g.transform.position = at;
		g.SetActive(false);
		var c = g.AddComponent<T>();
		setup?.Invoke(c);
		g.SetActive(true);
		return c;
	}
}
