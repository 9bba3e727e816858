using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Boots the example host on a fresh save folder and runs its commands, capturing what it prints.</summary>
public abstract class GameTest : IDisposable {
	readonly TextWriter stdout = Console.Out;
	readonly StringWriter output = new StringWriter();

	protected GameTest() {
		Host.dataPath = Path.Combine(Path.GetTempPath(), "cricket-test-" + Guid.NewGuid());
		Console.SetOut(output);
		Program.Boot();
		Run("wait 4");
	}

	public void Dispose() {
		Console.SetOut(stdout);
		Host.Reset();
		Directory.Delete(Host.dataPath, true);
		Assert.Empty(Host.errors);
	}

	/// <summary>Runs the commands and returns what they printed.</summary>
	protected string Run(params string[] lines) {
		int start = output.GetStringBuilder().Length;
		foreach (string line in lines) {
			Program.Command(line);
		}
		return output.ToString().Substring(start);
	}

	protected static string Scene { get { return Application.loadedLevelName; } }
	protected static string TextOf(string path) { return Find(path).GetComponent<Text>().text; }
	protected static string SpriteOf(string path) { return Find(path).GetComponent<Image>().sprite.name; }

	protected static T[] All<T>() where T : Component {
		return Host.Active().Select(o => o.GetComponent<T>()).Where(c => c != null).ToArray();
	}

	/// <summary>An active object by its path of names from a root.</summary>
	protected static GameObject Find(string path) {
		string[] names = path.Split('/');
		Transform t = GameObject.Find(names[0]).transform;
		foreach (string name in names.Skip(1)) {
			t = Enumerable.Range(0, t.childCount).Select(t.GetChild).First(c => c.name == name && c.gameObject.activeInHierarchy);
		}
		return t.gameObject;
	}

	/// <summary>The server that WWW talks to answers nothing: a closed port on this machine.</summary>
	protected static void ServerUnreachable() {
		var probe = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
		probe.Start();
		Host.server = "http://127.0.0.1:" + ((System.Net.IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
	}
}
