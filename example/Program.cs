// The start: plays the engine's part. It loads "Intro", then reads commands, one a line:
//   <Method>        clicks: calls that public method on each active behaviour that has it
//   key <KeyCode>   presses a key for a frame
//   wait <seconds>  runs frames for that long
//   goto <Object>   moves the Player-tagged vehicle onto that object
//   look            prints the loaded scenes, timeScale and each active object with its Text
//                   (and an Image's fill)
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Program
{
	public static void Main()
	{
		Scenes.Register();
		SceneManager.LoadScene("Intro");
		EngineLoop.Run(0.1f);
		for (string line; (line = Console.ReadLine()) != null;)
		{
			var words = line.Trim().Split(' ', 2);
			if (words[0] == "") continue;
			Console.WriteLine("> " + line.Trim());
			switch (words[0])
			{
				case "wait":
					EngineLoop.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
					break;
				case "key":
					var key = Enum.Parse<KeyCode>(words[1]);
					Input.held.Add(key);
					Input.down.Add(key);
					EngineLoop.Run(0);
					Input.held.Remove(key);
					break;
				case "goto":
					Goto(words[1]);
					break;
				case "look":
					Look();
					break;
				default:
					Click(words[0]);
					break;
			}
		}
	}

	public static void Click(string method)
	{
		var clicked = Object.FindObjectsOfType<MonoBehaviour>().Where(b => b.isActiveAndEnabled)
			.Select(b => (b, m: b.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.Instance, Type.EmptyTypes)))
			.Where(t => t.m != null).ToArray();
		if (clicked.Length == 0) Console.WriteLine("Nothing here answers " + method);
		foreach (var (behaviour, m) in clicked)
		{
			try
			{
				m.Invoke(behaviour, null);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogError(e.InnerException);
			}
		}
		EngineLoop.Run(0);
	}

	public static void Goto(string target)
	{
		var vehicle = Object.FindObjectsOfType<Transform>().FirstOrDefault(t => t.tag == "Player");
		var place = GameObject.Find(target);
		if (!vehicle || !place)
		{
			Console.WriteLine("No Player vehicle or no " + target + " here");
			return;
		}
		vehicle.position = place.transform.position;
		// Long enough for a physics step to see it there.
		EngineLoop.Run(0.05f);
	}

	static void Look()
	{
		var scenes = Enumerable.Range(0, SceneManager.sceneCount).Select(i => SceneManager.GetSceneAt(i).name);
		Console.WriteLine("Scenes: " + string.Join(", ", scenes) + "; timeScale " + Time.timeScale);
		foreach (var shown in Object.FindObjectsOfType<Transform>())
		{
			var label = shown.GetComponent<Text>();
			var image = shown.GetComponent<Image>();
			Console.WriteLine("  " + shown.name + (label ? ": " + label.text : "") + (image ? " (filled " + image.fillAmount.ToString("0.00", CultureInfo.InvariantCulture) + ")" : ""));
		}
	}
}
