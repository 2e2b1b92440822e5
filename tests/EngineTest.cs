using UnityEngine;
using Xunit;

// The engine stand-in is global state: tests run one at a time, each from a clean engine.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class EngineTest
{
	protected EngineTest() => Engine.Reset();

	protected static void Run(float seconds)
	{
		for (float t = 0; t < seconds; t += 1 / 60f)
			Engine.Frame(1 / 60f);
	}

	protected static void Press(KeyCode key)
	{
		Input.keysDown.Add(key);
		Engine.Frame(1 / 60f);
	}
}
