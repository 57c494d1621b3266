// Plays the game through the host's commands, as a player types them, and reads what the scripts did.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Play {
	protected const string SingleRun = "load ThirdPerson-DirectEventMode-DoubleJoystick";
	readonly StringWriter output = new StringWriter();

	// Starts the program afresh; returns all it printed.
	protected string Run(params string[] commands) {
		Console.SetOut(output);
		Console.SetError(TextWriter.Null);
		Program.Start();
		Then(commands);
		return output.ToString();
	}

	// Returns what these commands printed.
	protected string Then(params string[] commands) {
		int start = output.GetStringBuilder().Length;
		foreach (var command in commands) Program.Do(command);
		return output.ToString().Substring(start);
	}

	protected static T Get<T>(string name) where T : Component => GameObject.Find(name).GetComponent<T>();
}
