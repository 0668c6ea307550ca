using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
	readonly StringWriter output = new StringWriter();

	public GameTests()
	{
		Engine.Reset();
		PlayerPrefs.DeleteAll();
		Console.SetOut(output);
		Scenes.Register();
		Application.LoadLevel(0);
	}

	[Fact]
	public void CollectorRescalesTheOthersOnceTheTotalPassesPointEight()
	{
		var collector = new GameObject("Collector").AddComponent<Collector>();
		foreach (Colour colour in new[] { Colour.A, Colour.A, Colour.A, Colour.A, Colour.B, Colour.C })
		{
			collector.Collect(colour);
		}
		Assert.Equal(1, collector.GetTotal(), 4);
		Assert.Equal(0.64f, collector.GetPercentA(), 4);
		Assert.Equal(0.16f, collector.GetPercentB(), 4);
		Engine.Step(50);
		Assert.Equal(0.64 * (1 - Math.Pow(0.98, 50)), collector.GetA(), 3);
	}
}
