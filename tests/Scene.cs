/*
 * Helpers put the engine into a known state and observe it: Reset resets Host, sets the level
 * builder, seeds the random generator with 1 and empties console input; Init also loads the init
 * level and runs one frame; Output captures what a callback writes to the console.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// Each test starts from an empty engine, with the levels the start builds.
public static class Scene
{
	public static void Reset()
	{
		Host.Reset();
		Host.LevelBuilder = Program.BuildLevel;
		UnityEngine.Random.InitState(1);
		Console.SetIn(new StringReader(""));
	}

	public static AppMainManager Init()
	{
		Reset();
		Application.LoadLevel("_InitScene");
		Host.Frame();
		return AppMainManager.Instance;
	}

	public static void Frames(int Count)
	{
		for (int i = 0; i < Count; i++)
			Host.Frame();
	}

	public static string Output(Action Run)
	{
		TextWriter Console_Out = Console.Out;
		StringWriter Writer = new StringWriter();
		Console.SetOut(Writer);
		// The finally restores the previous writer even when Run throws, so later tests still
		// write to the real console.
		try { Run(); } finally { Console.SetOut(Console_Out); }
		return Writer.ToString();
	}

	public static string[] Sounds()
	{
		return AudioManager.Instance.SoundDataList.Select(d => d.Source.name).ToArray();
	}

	public static string TextOf(string Name)
	{
		return GameObject.Find(Name).GetComponent<Text>().text;
	}
}
