// The start: does Unity's part for the world-map scene. It builds and starts the scene, runs frames, and
// reads commands from standard input, one a line, printing what each changes.
//   Example [--facebook] [--landscape] [gameinfo.xml]
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Program {
	/// <summary>
	/// Set once by Main; Find, Snapshot and Describe all search under it or stop at it, so no
	/// command can run before WorldMapScene.Start returns.
	/// </summary>
	static GameObject root;

	public static void Main(string[] args) {
		bool facebook = args.Contains("--facebook");
		// The data file is the first argument not starting with "--"; with none it is null and
		// Start falls back to gameinfo.xml.
		root = WorldMapScene.Start(facebook, args.Contains("--landscape"), args.FirstOrDefault(a => !a.StartsWith("--")));
		// Runs frames before the first command so the scene's start-up has already happened when
		// commands arrive.
		Engine.Frames(1f);
		Console.WriteLine("World map started for a " + (facebook ? "Facebook player" : "guest") + ".");
		string line;
		while((line = Console.ReadLine()) != null) {
			// Runs of spaces collapse and blank lines are skipped, so no single argument can hold
			// a space.
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if(words.Length == 0) {
				continue;
			}
			Console.WriteLine("> " + line);
			try {
				Run(words);
			}
			catch(Exception e) {
				// A missing word, such as "tap" given alone, lands here as an index error and the
				// loop goes on; one inner exception is unwrapped so a reflection wrapper shows its
				// cause.
				Console.WriteLine("error: " + (e.InnerException ?? e).Message);
			}
		}
	}

	/// <summary>
	/// Compares the descriptions of every object before and after the command plus 0.1 of frames
	/// and prints only lines that are new; show, scene and unknown words return early, running no
	/// frames and printing no changes. Hiding Loading, for example, prints "PP_SceneManager/Loading
	/// [hidden] at ..." but not its old line.
	/// </summary>
	static void Run(string[] words) {
		HashSet<string> before = Snapshot();
		switch(words[0]) {
			case "tap": Tap(words[1], words[2], words.Skip(3).ToArray()); break;
			case "key": Engine.Key(Enum.Parse<KeyCode>(words[1])); break;
			case "rotate":
				bool landscape = words[1] == "landscape";
				// Portrait is 640x960, and landscape has the same sides swapped.
				Engine.SetScreen(landscape ? ScreenOrientation.LandscapeLeft : ScreenOrientation.Portrait, landscape ? 960 : 640, landscape ? 640 : 960);
				break;
			// Invariant culture, so "0.5" parses the same whatever the machine's locale.
			case "wait": Engine.Frames(float.Parse(words[1], CultureInfo.InvariantCulture)); break;
			case "show": Show(words[1]); return;
			case "scene":
				Console.WriteLine("scene asked for: " + (Engine.requestedScene ?? "none") + "; loading overlay " + (Find("Loading").activeSelf ? "shown" : "hidden"));
				return;
			default:
				Console.WriteLine("commands: tap <object> <method> [args...], key <KeyCode>, rotate portrait|landscape, wait <seconds>, show <object>, scene");
				return;
		}
		Engine.Frames(0.1f);
		foreach(string change in Snapshot().Except(before)) {
			Console.WriteLine("  " + change);
		}
	}

	// A touch on a UI item: calls that public method of the object's scripts with the arguments.
	static void Tap(string objectName, string methodName, string[] args) {
		// GameObject.Find sees active objects only, so hidden objects cannot be tapped, unlike
		// show, which also searches hidden ones.
		GameObject go = GameObject.Find(objectName) ?? throw new ArgumentException("no active object " + objectName);
		// Includes inactive scripts, then keeps only those on the object itself, not on its
		// children.
		foreach(MonoBehaviour script in go.GetComponentsInChildren<MonoBehaviour>(true).Where(c => c.gameObject == go)) {
			// Matches by name and argument count only; "tap Popup_RankAndStage ShowPopup 3" finds
			// ShowPopup(int), not the parameterless one.
			MethodInfo method = script.GetType().GetMethods().FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length == args.Length);
			if(method != null) {
				// Each word is converted to its parameter's type, so "3" becomes the int 3.
				object[] values = method.GetParameters().Select((p, i) => Convert.ChangeType(args[i], p.ParameterType, CultureInfo.InvariantCulture)).ToArray();
				try {
					method.Invoke(script, values);
				}
				catch(TargetInvocationException e) {
					// An exception inside the method is logged rather than failing the command, so
					// the changes it made still print.
					Debug.LogException(e.InnerException);
				}
				// The first script with a match wins; the remaining scripts are not tried.
				return;
			}
		}
		throw new ArgumentException(objectName + " has no method " + methodName + " with " + args.Length + " arguments");
	}

	static void Show(string objectName) {
		GameObject go = Find(objectName);
		Console.WriteLine(Describe(go));
		// Skip(1) drops the object itself, which comes first, and children without text, sprite or
		// animator are left out.
		foreach(Transform child in go.GetComponentsInChildren<Transform>(true).Skip(1)) {
			if(Details(child.gameObject).Length > 0) {
				Console.WriteLine("  " + Describe(child.gameObject));
			}
		}
	}

	static GameObject Find(string objectName) {
		// Searches hidden objects too; for repeated names such as Img_Plus the first in hierarchy
		// order is returned.
		return root.GetComponentsInChildren<Transform>(true).Select(t => t.gameObject).FirstOrDefault(g => g.name == objectName)
			?? throw new ArgumentException("no object " + objectName);
	}

	static HashSet<string> Snapshot() {
		return new HashSet<string>(root.GetComponentsInChildren<Transform>(true).Select(t => Describe(t.gameObject)));
	}

	static string Describe(GameObject go) {
		string path = go.name;
		// The path stops below root, so a stage's lock reads "Panel_Stage/Stage_3/Lock".
		for(Transform t = go.transform.parent; t != null && t != root.transform; t = t.parent) {
			path = t.name + "/" + path;
		}
		return path + (go.activeSelf ? "" : " [hidden]") + " at " + go.transform.localPosition + " scale " + go.transform.localScale + Details(go);
	}

	static string Details(GameObject go) {
		string details = "";
		if(go.GetComponent<EasyFontTextMesh>() is EasyFontTextMesh label) {
			details += " text \"" + label.Text + "\"";
		}
		if(go.GetComponent<tk2dTextMesh>() is tk2dTextMesh text) {
			details += " text \"" + text.text + "\"";
		}
		if(go.GetComponent<tk2dBaseSprite>() is tk2dBaseSprite sprite) {
			details += " sprite " + (sprite.spriteName ?? "none");
			if(sprite.Collection != null) {
				details += " of a " + sprite.Collection.texture.width + "x" + sprite.Collection.texture.height + " picture";
			}
		}
		if(go.GetComponent<Animator>() is Animator animator) {
			details += " animator " + (animator.enabled ? "playing " : "stopped at ") + (animator.state ?? "none");
		}
		return details;
	}
}
