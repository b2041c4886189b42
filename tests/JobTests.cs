using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class JobTests
{
	public JobTests () {
		Engine.Reset();
		Console.SetError(new StringWriter());
		Host.Register();
	}

	static void Frames (int n) { for (int i = 0; i < n; i++) Engine.Step(); }

	[Fact]
	public void L2_levelGlowBlinksEveryThreeQuarterSeconds () {
		Host.Load("LevelSelectionMapNew");
		var image = GameObject.Find("LevelGlow").GetComponent<Image>();
		Frames(45);
		Assert.True(image.enabled);
		Frames(1);
		Assert.False(image.enabled);
		Frames(45);
		Assert.True(image.enabled);
	}
}
