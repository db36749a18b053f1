using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the host on a fresh save folder and types lines into it, as a player would; each call
// returns what `show` prints after the lines.
public abstract class Play {
	readonly string save = Directory.CreateTempSubdirectory().FullName;
	protected readonly StringWriter log = new StringWriter();

	protected string Start(string scene, params string[] lines) {
		Console.SetOut(log);
		Host.Start(scene, save);
		return Type(lines);
	}

	protected static string Type(params string[] lines) {
		foreach (string line in lines) Host.Line(line);
		return Host.Show();
	}

	protected static Battler Enemy { get { return Singleton<BattleCuts>.Instance.enemy.GetComponent<Battler>(); } }
	protected static Battler Player { get { return Singleton<BattleCuts>.Instance.player.GetComponent<Battler>(); } }

	// Frames of 1/10 s until the condition holds, for at most the given seconds.
	protected static bool Within(float seconds, Func<bool> condition) {
		for (float t = 0; t < seconds; t += 0.1f) {
			if (condition()) return true;
			Host.Line("wait 0.1");
		}
		return condition();
	}
}
