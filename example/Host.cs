// The example host program: it does the engine's part for the game's scripts on the stand-in engine
// of stubs/UnityEngine. It builds a level, reads commands typed on standard input, one a line, runs
// frames and prints what the screen would show.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Host
{
	public static void Main(string[] args)
	{
		Load(args.Length > 0 ? args[0] : "MainMenu");
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null) Command(line);
	}

	// Starts afresh at the named level and runs its first frame.
	public static void Load(string level)
	{
		Levels.Register();
		Engine.Reset();
		Engine.LoadLevel(level);
		Engine.Frame();
	}

	public static void Command(string line)
	{
		string[] w = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return;
		switch (w[0])
		{
			case "at":
				GameObject target = Find(w[1]);
				if (target == null) { Console.WriteLine("no object " + w[1]); return; }
				Vector3 p = target.transform.position;
				Input.mousePosition = new Vector3(p.x + (w.Length > 3 ? Number(w[2]) : 0), p.y + (w.Length > 3 ? Number(w[3]) : 0), 0);
				Engine.Frame();
				break;
			case "move":
				Input.mousePosition = new Vector3(Number(w[1]), Number(w[2]), 0);
				Engine.Frame();
				break;
			case "click":
			case "right":
				int button = w[0] == "click" ? 0 : 1;
				Input.PressMouseButton(button);
				Engine.Frame();
				Input.ReleaseMouseButton(button);
				Engine.Frame();
				break;
			case "key":
				Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), w[1]));
				Engine.Frame();
				break;
			case "wait":
				for (int i = (int)Math.Round(Number(w[1]) / Time.deltaTime); i > 0 && !Engine.quit; i--) Engine.Frame();
				break;
			case "show":
				string shown = w.Length > 1 ? Path(Find(w[1])) : null;
				if (w.Length > 1 && shown == null) { Console.WriteLine("no object " + w[1]); return; }
				foreach (GameObject go in Engine.Objects.Where(go => shown == null || Path(go) == shown || Path(go).StartsWith(shown + "/")))
					Console.WriteLine(Describe(go));
				break;
			default:
				Console.WriteLine("commands: at NAME [DX DY] | move X Y | click | right | key NAME | wait S | show [NAME]");
				break;
		}
	}

	// The oldest active object whose path is NAME, else the oldest whose path ends with /NAME.
	public static GameObject Find(string name)
	{
		return Engine.Objects.FirstOrDefault(go => Path(go) == name) ?? Engine.Objects.FirstOrDefault(go => Path(go).EndsWith("/" + name));
	}

	static string Path(GameObject go)
	{
		if (go == null) return null;
		Transform parent = go.transform.parent;
		return parent == null ? go.name : Path(parent.gameObject) + "/" + go.name;
	}

	static string Describe(GameObject go)
	{
		string s = Path(go) + " " + go.transform.position;
		TextMesh text = go.GetComponent<TextMesh>();
		if (text != null) s += " text=\"" + text.text.Replace("\r\n", "|") + "\"";
		Renderer r = go.renderer;
		if (r != null) s += " renderer=" + (r.enabled ? "on" : "off") + " color=" + r.material.color + " offset=" + r.material.GetTextureOffset("_MainTex");
		AudioSource a = go.GetComponent<AudioSource>();
		if (a != null) s += (a.isPlaying ? " playing" : " stopped") + (a.mute ? " muted" : "");
		return s;
	}

	static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }
}
