using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the example with prefs of its own and plays typed commands in its scenes.
/// </summary>
public abstract class Play
{
	protected readonly string prefsFile = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".prefs");
	readonly StringWriter output = new StringWriter();

	protected Play()
	{
		Console.SetOut(output);
		Program.Start(prefsFile);
	}

	/// <summary>
	/// Plays the commands and returns the last status line.
	/// </summary>
	protected string Do(params string[] commands)
	{
		foreach (string command in commands)
		{
			Program.Command(command);
		}
		return output.ToString().TrimEnd().Split('\n').Last();
	}

	protected int Count(string text) => output.ToString().Split(text).Length - 1;

	protected static GameObject Find(string name) => Engine.Objects.First(o => o.name == name);

	protected static bool Bool(string name, string parameter) => Find(name).GetComponent<Animator>().GetBool(parameter);
}
