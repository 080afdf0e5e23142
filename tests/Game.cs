using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Plays the example's levels through its typed commands, in a folder of its own for player.dat.
public abstract class Game : IDisposable
{
	readonly string home = Environment.CurrentDirectory;
	readonly string folder = Directory.CreateTempSubdirectory().FullName;

	protected Game() { Environment.CurrentDirectory = folder; }

	public void Dispose()
	{
		Environment.CurrentDirectory = home;
		Directory.Delete(folder, true);
	}

	protected static void Play(params string[] commands)
	{
		foreach (string c in commands) Host.Command(c);
	}

	protected static GameObject Find(string name) { return Host.Find(name); }
	protected static T Get<T>(string name) { return Find(name).GetComponent<T>(); }
	protected static string Text(string name) { return Get<TextMesh>(name).text; }
	protected static Vector2 Offset(string name) { return Find(name).renderer.material.GetTextureOffset("_MainTex"); }
	protected static PlayerHand Hand { get { return Get<PlayerHand>("Hand"); } }
	protected static int Count(string name) { return Engine.Objects.Count(go => go.name == name); }

	// Steps such as "CPU_2>CPU" (a part from its bin into Computer1's slot; "!" marks it broken,
	// memory is turned to fit) and "lock" (a click on the CPU lock).
	protected static void Assemble(string steps, string computer = "Computer1")
	{
		foreach (string step in steps.Split(' ', StringSplitOptions.RemoveEmptyEntries))
		{
			if (step == "lock") { Play("at " + computer + "/CPULock", "click"); continue; }
			string[] s = step.TrimStart('!').Split('>');
			Play("at Bin_" + s[0], "click");
			if (step.StartsWith("!")) Get<PlayerHand>("Hand").currentPCPartInHand.isBroken = true;
			if (s[1].StartsWith("Memory")) Play("right");
			Play("at " + computer + "/" + s[1], "click");
		}
	}

	protected const string Right = "CPU_2>CPU lock HEAT_SINK_0>HeatSink MEMORY_4096>Memory_Drop_0 GRAPHICS_450>PCIe_0 PSU_450>PSU";

	protected static void StartDay(string level = "Day1")
	{
		Host.Load(level);
		Play("at OK", "click", "wait 1");
	}
}
