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
		// The order matters. The engine and preferences are cleared before the menu loads, and
		// output is redirected first so sounds made while loading are captured.
		Engine.Reset();
		PlayerPrefs.DeleteAll();
		Console.SetOut(output);
		Scenes.Register();
		Application.LoadLevel(0);
	}

	/// <summary>
	/// Resolves to the tagged "Spectrite" child that the level builder creates.
	/// </summary>
	static GameObject Player => GameObject.FindWithTag("Player");
	static Collector Collector => Player.GetComponent<Collector>();

	static T Find<T>(string name) where T : Component
	{
		// First throws if no object has that name, and GetComponent may still return null.
		return Engine.objects.First(o => o.name == name).GetComponent<T>();
	}

	static Color Tint(string name, string property)
	{
		// The lookup throws if the property was never set on that renderer's material.
		return (Color)Find<Renderer>(name).material.values[property];
	}

	static void Click(string text)
	{
		Engine.click = text;
		Engine.Step(1);
	}

	static void StepUntil(Func<bool> done, params string[] keys)
	{
		// Checks the condition before every frame and gives up after 1500 frames. The final assert
		// then fails if it still does not hold.
		for (int i = 0; i < 1500 && !done(); i++)
		{
			Engine.Step(1, keys);
		}
		Assert.True(done());
	}

	static void Walk(float x)
	{
		// Players are 1 wide, so reaching x covers up to x + 0.5. Walk(3.1f) reaches 3.6, which
		// overlaps the detector at 4 (3.5 to 4.5).
		StepUntil(() => Player.transform.position.x >= x, "right");
	}

	string[] Sounds()
	{
		// Takes the text between "sound " (6 characters) and " volume", so "sound pickup a volume
		// 1.00" gives "pickup a".
		return output.ToString().Split('\n').Where(l => l.StartsWith("sound ")).Select(l => l.Substring(6, l.IndexOf(" volume") - 6)).ToArray();
	}

	static GameObject Ball(float x, float y, float speed)
	{
		var ball = new GameObject("Ball");
		ball.transform.position = new Vector3(x, y, 0);
		ball.AddComponent<BoxCollider2D>().size = new Vector2(0.5f, 0.5f);
		var body = ball.AddComponent<Rigidbody2D>();
		// With no gravity, the ball keeps its horizontal speed until it hits something.
		body.gravityScale = 0;
		body.velocity = new Vector2(speed, 0);
		return ball;
	}

	[Fact]
	public void MenuNewZeroesTheSavedColoursAndCreditsReturnToTheButtons()
	{
		PlayerPrefs.SetFloat("a", 0.6f);
		Click("Credits");
		Assert.Equal(new[] { "New", "Credits" }, Engine.texts);
		Assert.Equal(0.2f, Tint("Background", "_Color").b, 3);
		Engine.Step(1);
		Assert.Equal(new[] { "Alex Morgan", "Jordan Reyes", "Sam Porter", "Back" }, Engine.texts);
		Click("Back");
		Engine.Step(1);
		Assert.Equal(new[] { "New", "Credits" }, Engine.texts);
		Click("New");
		Assert.Equal(1, Application.loadedLevel);
		// The 0.6 saved before the menu click reads back as 0 after New.
		Assert.Equal(0, PlayerPrefs.GetFloat("a"));
	}

	[Fact]
	public void MenuMusicPlaysAChordThenEverySecondOrTwoANoteOfItsList()
	{
		Engine.Step(150);
		string chord = Assert.Single(Sounds());
		Engine.Step(50);
		Assert.Equal(2, Sounds().Length);
		Engine.Step(55);
		Assert.True(Sounds().Length >= 3);
		// Notes must match the chord's last letter, so after "chord b" every note must start with
		// "note b".
		Assert.All(Sounds().Skip(1), note => Assert.StartsWith("note " + chord.Last(), note));
	}

	[Fact]
	public void PlayerHoversWalksAndJumps()
	{
		Click("New");
		Engine.Step(50, "right");
		Assert.InRange(Player.transform.position.x, 3, 5);
		Assert.Equal(Player.transform.position.x, Find<Transform>("Look").position.x);
		Assert.Equal(1.5f, Player.transform.position.y, 2);
		Engine.Step(20, "jump");
		Assert.True(Player.transform.position.y > 2.5f);
		for (int i = 0; i < 300; i++)
		{
			Engine.Step(1);
			Assert.True(Player.transform.position.y > -3);
		}
		Assert.InRange(Player.transform.position.y, 1.3f, 1.7f);
	}

	[Fact]
	public void DetectorActivatesTheFlowerWhichBloomsItsOrbAndIsCollected()
	{
		Click("New");
		Engine.Step(2);
		// Before any detector is reached, exactly one OrbManager exists, showing one of the three
		// pure colours.
		var overridden = Assert.Single(Engine.All<OrbManager>());
		Assert.Contains(overridden.coreColour, new[] { Color.blue, Color.red, Color.green });
		Walk(3.1f);
		var flower = Find<Animation>("Flower A");
		Assert.True(flower.IsPlaying("grow"));
		var orb = Engine.All<OrbManager>().Last();
		Assert.Equal(Color.blue, orb.coreColour);
		Engine.Step(110);
		Assert.True(flower.IsPlaying("orbfloat"));
		Assert.Equal(Color.blue, orb.targetColour);
		Assert.NotNull(flower.GetComponent<Collectable>().transformChain[2].rigidbody2D);
		// At 5.1 the player reaches 5.6, entering the flower at 6 (5.5 to 6.5).
		Walk(5.1f);
		Assert.Contains("pickup a", Sounds());
		Assert.Equal(1, Collector.GetPercentA());
		Assert.False(orb.orb.enabled);
		Assert.False(flower.collider2D);
		Engine.Step(20);
		Assert.Equal(Color.Lerp(Color.blue, Color.clear, 0.8f), orb.targetColour);
	}

	[Fact]
	public void ContinueReadsTheSavedTotalsAndEachFlowerAddsToThem()
	{
		PlayerPrefs.SetInt("CurrentLevel", 2);
		PlayerPrefs.SetFloat("a", 0.3f);
		Click("Continue");
		Assert.Equal(2, Application.loadedLevel);
		Engine.Step(1);
		// A saved "a" of 0.3 reads back as an aggregate A of 0.1, one third of it.
		Assert.Equal(0.1f, Collector.GetAggregateA(), 3);
		Walk(13.2f);
		Assert.Equal(0.6f, Collector.GetTotal(), 3);
		Assert.Equal(0.5f / 3, Collector.GetAggregateA(), 3);
		float c = Collector.GetC();
		Engine.Step(1);
		// Each frame, C moves the fraction fixedDeltaTime of the remaining gap toward 0.2.
		Assert.Equal(c + (0.2f - c) * Time.fixedDeltaTime, Collector.GetC(), 5);
	}

	[Fact]
	public void PlatformsTurnSolidTintSwingAndGrowWithTheirColour()
	{
		Click("New");
		// At 13.2 the player has passed all three flowers (the last spans 13.5 to 14.5). The 150
		// frames then let the platforms reach their colours.
		Walk(13.2f);
		Engine.Step(150);
		int terrain = LayerMask.NameToLayer("Terrain");
		Assert.All(new[] { "Bouncy", "Rotate", "Growth" }, p => Assert.Equal(terrain, Find<Transform>(p).gameObject.layer));
		Assert.Equal(Color.blue, Tint("Bouncy", "_Color"));
		Assert.Equal(Color.red, Tint("Rotate", "_Rim"));
		Assert.False(Find<Rigidbody2D>("Rotate").isKinematic);
		Assert.True(Find<Transform>("Growth").localScale.x > 1.5f);
		Walk(17.1f);
		// Touching the bouncy platform (17.5 to 18.5) ends with four sounds at volumes 1, 0, 0 and
		// 0.
		Assert.Equal(new[] { "1.00", "0.00", "0.00", "0.00" }, output.ToString().Split('\n').Where(l => l.StartsWith("sound ")).TakeLast(4).Select(l => l.Split(' ').Last()));
	}

	[Fact]
	public void GroundBackgroundAndPlayerTakeTheColours()
	{
		Click("New");
		Walk(5.1f);
		Engine.Step(50);
		Assert.Equal(new Color(0, 0, 0.2f / 3), Tint("Ground", "_Color"));
		// Background alpha follows x / 30, matching endX 30 in the scene.
		Assert.Equal(Player.transform.position.x / 30, Tint("Background", "_Color").a, 3);
		Assert.Equal(1 - Collector.GetA(), Tint("Look", "_Rim").r, 3);
	}

	[Fact]
	public void CosmeticPlantTakesTheColoursAndGrowsWithEnough()
	{
		Click("New");
		Walk(31.1f);
		Assert.True(Find<Animation>("Plant").IsPlaying("grow"));
		Walk(33.1f);
		Assert.True(Find<Animation>("Plant").IsPlaying("grow"));
		Assert.Equal(new Color(0.2f / 3, 0.2f / 3, 0.2f / 3), Tint("Plant", "_Color"));
	}

	[Fact]
	public void IngameMusicFollowsTheLevelsAndFadesIn()
	{
		Click("New");
		Walk(5.1f);
		Engine.Step(50);
		var music = Find<IngameMusic>("Music");
		// Music volume scales by 0.3 times the seconds since load, divided by 15.
		float scale = 0.3f * Time.timeSinceLevelLoad / 15;
		Assert.Equal(Collector.GetA() * scale, music.aMus.volume, 4);
		Assert.Equal(0, music.bMus.volume);
		Assert.Equal((1 - Collector.GetA()) * scale, music.emptiness.volume, 4);
	}

	[Fact]
	public void ExitSavesTheColoursAndLoadsTheNextLevelThenTheMenu()
	{
		Click("New");
		Walk(37.1f);
		// The first exit saves c as 0.2; the second exit in level 2 raises it to 0.4.
		Assert.Equal(0.2f, PlayerPrefs.GetFloat("c"), 3);
		Assert.False(Find<Renderer>("Look").enabled);
		Engine.Step(55);
		Assert.Equal(2, Application.loadedLevel);
		Assert.Equal(2, PlayerPrefs.GetInt("CurrentLevel"));
		Engine.Step(55);
		// One Exit after the load shows that the previous level's objects are gone.
		Assert.Single(Engine.objects, o => o.name == "Exit");
		Walk(37.1f);
		Assert.Equal(0.4f, PlayerPrefs.GetFloat("c"), 3);
		Engine.Step(55);
		Assert.Equal(0, Application.loadedLevel);
		Assert.Contains("Continue", Engine.texts);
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
		// A approaches its 0.64 share by 2% of the gap per frame. After 50 frames, 0.98^50 ≈
		// 0.364, so A ≈ 0.64 × 0.636 ≈ 0.407.
		Assert.Equal(0.64 * (1 - Math.Pow(0.98, 50)), collector.GetA(), 3);
	}

	[Theory]
	[InlineData(0.05f, 0, 0, 0, false)]
	[InlineData(0.15f, 0.5f, 0, 0, false)]
	[InlineData(0.25f, 1, 0.5f, 0, true)]
	[InlineData(0.35f, 1, 1, 0.5f, true)]
	public void ThresholdBandsConvertALevelToRimFillAndOverlay(float level, float rim, float fill, float overlay, bool walkable)
	{
		// With these bands, 0.15 is halfway from visible to solid, giving a rim of 0.5. 0.25 fills
		// halfway and is walkable, and 0.35 gives an overlay of 0.5.
		var bands = new ColourThreholds { visible = 0.1f, solid = 0.2f, active = 0.3f, full = 0.4f };
		Vector3 converted = bands.GetConvertedColours(level);
		Assert.Equal(rim, converted.x, 4);
		Assert.Equal(fill, converted.y, 4);
		Assert.Equal(overlay, converted.z, 4);
		Assert.Equal(walkable, bands.Walkable(level));
		Assert.Equal(overlay, bands.ActiveLevel(level), 4);
	}

	[Theory]
	[InlineData(2, 12)]
	[InlineData(5, 15)]
	[InlineData(20, 120)]
	public void BounceBoostsWhatLandsUpToTheCapUnlessAlreadyPastIt(float speed, float boosted)
	{
		Click("New");
		Engine.Step(1);
		Collector.Collect(Colour.A);
		Collector.Collect(Colour.A);
		Engine.Step(60);
		// The ball starts at x 17.5 and moves right into the bouncy platform at 18. Slower balls
		// gain 10, while one at 20 leaves at 120.
		var ball = Ball(17.5f, 3, speed);
		Engine.Step(1);
		Assert.Equal(boosted, ball.GetComponent<Rigidbody2D>().velocity.magnitude, 3);
	}

	[Fact]
	public void FallingBelowMinYRespawnsAtTheLastFlower()
	{
		Click("New");
		StepUntil(() => Collector.GetTotal() > 0, "right");
		Vector3 flower = Player.transform.position;
		// Waiting for y below -10 and then above 0 spans the fall below minY and the return.
		StepUntil(() => Player.transform.position.y < -10, "left");
		StepUntil(() => Player.transform.position.y > 0);
		Assert.Equal(flower.x, Player.transform.position.x, 3);
	}

	[Fact]
	public void SomethingOtherThanThePlayerEnteringADetectorOrFlowerChangesNothing()
	{
		Click("New");
		// A 3-wide ball at x 5 spans 3.5 to 6.5, overlapping both the first detector and Flower A.
		Ball(5, 1, 0).GetComponent<BoxCollider2D>().size = new Vector2(3, 1);
		Engine.Step(5);
		Assert.Single(Engine.All<OrbManager>());
		Assert.True(Find<Collectable>("Flower A").collider2D);
		Assert.Equal(0, Collector.GetTotal());
	}

	[Fact]
	public void ASecondImpactWithinPointThreeSecondsPlaysNoNotes()
	{
		Click("New");
		Engine.Step(20);
		foreach (int wait in new[] { 1, 1, 15 })
		{
			// Teleporting from between the platforms onto the Rotate platform makes an impact each
			// pass. The waits of 1, 1 and 15 frames vary the gap between impacts.
			Player.transform.position = new Vector3(20, 1.5f, 0);
			Engine.Step(wait);
			Player.transform.position = new Vector3(22, 1.5f, 0);
			Engine.Step(1);
		}
		// Two-character names such as "a1" or "n2" are the impact notes, as opposed to pickups or
		// tracks.
		Assert.Equal(8, Sounds().Count(s => s.Length == 2));
	}

	[Fact]
	public void CosmeticPlantShuddersWhenPassedWithLittleColour()
	{
		Click("New");
		// Starting at 31 skips every flower, so the plant is reached with no colour collected.
		Player.transform.position = new Vector3(31, 1.5f, 0);
		Walk(31.1f);
		Assert.False(Find<Animation>("Plant").IsPlaying("grow"));
		Walk(33.1f);
		Assert.True(Find<Animation>("Plant").IsPlaying("shudder"));
	}
}
