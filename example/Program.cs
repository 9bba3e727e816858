// The example host: starts the feed server stand-in in-process, points WWW at it, loads the
// splash scene and reads commands, one a line (see the README).
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Program {
	/// <summary>
	/// Base URL of the in-process feed server, kept so that later Boot calls reuse the one listener
	/// instead of starting another.
	/// </summary>
	static string feed;

	public static void Main(string[] args) {
		Boot();
		string line;
		// The loop ends once Application.Quit has set Host.quit or when standard input runs out;
		// each line is one command.
		while (!Host.quit && (line = Console.ReadLine()) != null) {
			Command(line);
		}
	}

	/// <summary>Starts the feed server once, points WWW at it, resets the engine and loads the splash.</summary>
	public static void Boot() {
		if (feed == null) {
			feed = "http://127.0.0.1:" + FeedServer.Server.Start(0);
		}
		Host.server = feed;
		Host.Reset();
		// The interstitial flag is static on AdNetwork, so it is cleared here to keep a previous
		// boot's ad state from carrying over.
		AdNetwork.interstitialLoaded = false;
		Scenes.Register();
		Host.Start("Splash");
	}

	public static void Command(string line) {
		// Splitting into at most two parts keeps the rest of the line whole: "call Foo.Bar 3"
		// gives "call" and "Foo.Bar 3". A blank line gives no words and falls to the empty case.
		string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
		string arg = words.Length > 1 ? words[1].Trim() : null;
		switch (words.Length > 0 ? words[0] : "") {
			case "wait":
				// The invariant culture makes "1.5" parse the same way under any locale.
				Host.Run(float.Parse(arg, System.Globalization.CultureInfo.InvariantCulture));
				break;
			case "call":
				Call(arg);
				break;
			case "click":
				// Objects named arg that have no Button are skipped, and the first active one with
				// a Button wins.
				Button button = Host.Active().Where(o => o.name == arg).Select(o => o.GetComponent<Button>()).FirstOrDefault(b => b != null);
				if (button == null) {
					Console.WriteLine("no button " + arg);
					return;
				}
				button.onClick.Invoke();
				Host.Frame();
				break;
			case "key":
				Host.Key(KeyCode.Escape);
				break;
			case "tap":
				Host.Tap();
				break;
			case "trigger":
				// The argument holds two object names separated by one space, as in "trigger ball
				// Six".
				string[] names = arg.Split(' ');
				GameObject obj = GameObject.Find(names[0]), other = GameObject.Find(names[1]);
				if (obj == null || other == null) {
					Console.WriteLine("not found: " + (obj == null ? names[0] : names[1]));
					return;
				}
				Host.Trigger(obj, other);
				break;
			case "alert":
				if (!EtceteraAndroidManager.PressAlertButton(arg)) {
					Console.WriteLine("no alert on screen");
				}
				Host.Frame();
				break;
			case "offline":
				// Any argument other than "on", including none, turns offline mode off.
				Host.offline = arg == "on";
				break;
			case "show":
				Show();
				break;
			case "quit":
				Application.Quit();
				Host.Frame();
				break;
			case "":
				break;
			default:
				Console.WriteLine("unknown command: " + line);
				break;
		}
	}

	/// <summary>What a UI button or an animation event wired in the scene does: TYPE.METHOD [ARG] on the active component.</summary>
	static void Call(string arg) {
		// The first word is TYPE.METHOD, and the rest, if any, is one argument.
		string[] parts = arg.Split(' ', 2);
		string[] target = parts[0].Split('.');
		// The component is matched by its exact runtime type name, and the first match among the
		// active objects is used.
		MonoBehaviour component = Host.Active().SelectMany(o => o.GetComponents<MonoBehaviour>()).FirstOrDefault(c => c.GetType().Name == target[0]);
		MethodInfo method = component?.GetType().GetMethod(target[1], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		if (method == null) {
			Console.WriteLine("not found: " + parts[0]);
			return;
		}
		// Every parameter gets the same argument: it is parsed for int parameters, looked up by
		// object name for GameObject ones and passed as the string otherwise.
		object[] args = method.GetParameters().Select(p => p.ParameterType == typeof(int) ? int.Parse(parts[1]) : p.ParameterType == typeof(GameObject) ? (object)GameObject.Find(parts[1]) : parts[1]).ToArray();
		try {
			method.Invoke(component, args);
		} catch (TargetInvocationException e) {
			Host.Report(e.InnerException);
		}
		Host.Frame();
	}

	static void Show() {
		Console.WriteLine("scene: " + Application.loadedLevelName);
		foreach (GameObject root in Host.Roots()) {
			Show(root, root.name);
		}
	}

	static void Show(GameObject go, string path) {
		// An inactive object ends the walk, so its whole subtree is left out of the listing.
		if (!go.activeInHierarchy) {
			return;
		}
		Text text = go.GetComponent<Text>();
		if (text != null) {
			Console.WriteLine(path + " = " + text.text);
		}
		Image image = go.GetComponent<Image>();
		if (image != null) {
			Console.WriteLine(path + " [" + (image.sprite != null ? image.sprite.name : "none") + "]");
		}
		for (int i = 0; i < go.transform.childCount; i++) {
			GameObject child = go.transform.GetChild(i).gameObject;
			// Paths grow by "/" per level, for example "MatchSelection/bestScore_1".
			Show(child, path + "/" + child.name);
		}
	}
}
