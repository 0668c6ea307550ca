// The host's list of scenes, built in code from the game's own components, with their fields set as Unity's
// scene files would set them. Clips and art are blank placeholders with names. 0 is the menu; 1 and 2 are one level.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Builds each scene from code by adding the game's components to named objects and filling their
/// fields, public ones directly and non-public ones through Set, the way a saved scene would.
/// </summary>
public static class Scenes
{
	public static void Register()
	{
		// Array position matches the level number. Positions 1 and 2 share one builder, so both
		// levels have the same layout and differ only in the exit's target, which LevelScene reads
		// from Application.loadedLevel.
		Engine.scenes = new System.Action[] { MenuScene, LevelScene, LevelScene };
	}

	static void MenuScene()
	{
		CameraRig();
		var menu = Make("Menu", 0, 0).AddComponent<Menu>();
		menu.bg = Make("Background", 0, 0).AddComponent<MeshRenderer>();
		Set(menu, "skin", new GUISkin());
		var music = menu.gameObject.AddComponent<MenuMusic>();
		// The chord and the notes get separate AudioSources on the menu object, so they can sound
		// together.
		Set(music, "chord", menu.gameObject.AddComponent<AudioSource>());
		Set(music, "notes", menu.gameObject.AddComponent<AudioSource>());
		Set(music, "chordClips", Clips("chord a", "chord b", "chord c"));
		Set(music, "a", Clips("note a1", "note a2"));
		Set(music, "b", Clips("note b1", "note b2"));
		Set(music, "c", Clips("note c1", "note c2"));
	}

	static void LevelScene()
	{
		int terrain = LayerMask.NameToLayer("Terrain");
		var sounds = new SoundList
		{
			a = Clips("a1", "a2"), b = Clips("b1", "b2"), c = Clips("c1", "c2"), n = Clips("n1", "n2"),
			aPickups = Clips("pickup a"), bPickups = Clips("pickup b"), cPickups = Clips("pickup c")
		};
		CameraRig();

		// The tagged, moving object is the child "Spectrite", not "Player", so
		// FindWithTag("Player") returns the child. It starts at y 1.5, the same as floatHeight.
		var player = Make("Spectrite", 0, 1.5f, Make("Player", 0, 0).transform);
		var look = Make("Look", 0, 1.5f, player.transform).AddComponent<MeshRenderer>();
		player.tag = "Player";
		Box(player, 1, 1, false);
		var body = player.AddComponent<Rigidbody2D>();
		body.drag = 1;
		var collector = player.AddComponent<Collector>();
		var mover = player.AddComponent<CharacterMover>();
		mover.body = body;
		mover.floatHeight = 1.5f;
		mover.groundedMoveSpeed = 5;
		mover.airForce = 10;
		// A layer mask has one bit per layer, so layer n gives bit n, and only Terrain objects
		// count as ground.
		mover.groundLayers = 1 << terrain;
		mover.maxJumpCookTime = 1;
		mover.jumpBoost = 300;
		mover.minY = -20;
		var spectrite = player.AddComponent<SpectriteColourManager>();
		spectrite.render = look;
		spectrite.collector = collector;

		// Centred at (20, -5) and 60 by 10, the ground spans x -10 to 50 with its top at y 0.
		var ground = Make("Ground", 20, -5);
		ground.layer = terrain;
		Box(ground, 60, 10, false);
		ground.AddComponent<SpriteRenderer>();
		// The PlatformColourEngine is looked up only after InertPlatform is added. If none is
		// there by then, the assignment throws.
		ground.AddComponent<InertPlatform>().GetComponent<PlatformColourEngine>().sounds = sounds;

		var background = Make("Background", 20, 0).AddComponent<BackgroundDriver>();
		background.render = background.gameObject.AddComponent<MeshRenderer>();
		background.doStartFade = true;
		background.endX = 30;

		var orb = Make("Orb", 0, 0).AddComponent<OrbManager>();
		orb.glow = Make("Glow", 0, 0, orb).AddComponent<MeshRenderer>();
		orb.orb = Make("Core", 0, 0, orb).AddComponent<MeshRenderer>();
		orb.backGlow = Make("Back Glow", 0, 0, orb).AddComponent<MeshRenderer>();
		// The orb object goes to Engine.Prefab and is also passed to every flower.
		Engine.Prefab(orb.gameObject);

		// Each detector is placed two units before its flower, at x 4, 8 and 12 for flowers at 6,
		// 10 and 14.
		Detect(Flower(Colour.A, 6, 1, orb.gameObject, sounds), 4);
		Detect(Flower(Colour.B, 10, 1, orb.gameObject, sounds), 8);
		Detect(Flower(Colour.C, 14, 1, orb.gameObject, sounds), 12);
		// This fourth flower sits at (-4, 5) with no detector; only the overrider above it refers
		// to it.
		Make("Overrider", -4, 8).AddComponent<CollectableOverrider>().controlled = Flower(Colour.A, -4, 5, orb.gameObject, sounds);

		// Each platform gets a working band for one property only. Its other two bands stay as the
		// blank ones Platform creates.
		Platform("Bouncy", 18, sounds).bouncy = Band();
		Platform("Rotate", 22, sounds).rotate = Band();
		var growth = Platform("Growth", 26, sounds);
		growth.growth = Band();
		growth.growthTarget = new Vector2(2, 2);

		var plant = Make("Plant", 34, 1).AddComponent<CosmeticPlantManager>();
		Box(plant.gameObject, 1, 2, true);
		plant.gameObject.AddComponent<MeshRenderer>();
		var set = new AnimationsSet { idle = new AnimationClip { name = "idle" }, shudder = new AnimationClip { name = "shudder" }, grow = new AnimationClip { name = "grow" } };
		Animate(plant.gameObject, set.idle, set.shudder, set.grow);
		plant.animSets = new[] { set };
		// The plant's detector is at x 32, two units before the plant.
		Detect(plant, 32);

		var music = Make("Music", 0, 0).AddComponent<IngameMusic>();
		music.aMus = Source(music, "track a");
		music.bMus = Source(music, "track b");
		music.cMus = Source(music, "track c");
		music.emptiness = Source(music, "emptiness");

		var exit = Make("Exit", 38, 2);
		Box(exit, 1, 4, true);
		var load = exit.AddComponent<LoadLevel>();
		// Level 1 exits to 2 and level 2 exits to 0, the menu.
		Set(load, "nextLevelNumber", Application.loadedLevel == 1 ? 2 : 0);
		// Curve from 1 at time 0 to 20 at time 1.
		load.expandRate = new AnimationCurve(new Keyframe(0, 1), new Keyframe(1, 20));
		Make("Portal", 38, 2, load).AddComponent<MeshRenderer>();
	}

	/// <summary>
	/// The flower's Animation holds grow, bloom_m, orbfloat and wilt. bloom_m calls Bloom half a
	/// second in, and orbfloat loops.
	/// </summary>
	static Collectable Flower(Colour colour, float x, float y, GameObject orb, SoundList sounds)
	{
		var flower = Make("Flower " + colour, x, y).AddComponent<Collectable>();
		Box(flower.gameObject, 1, 1, true);
		var bloom = new AnimationClip { name = "bloom_m" };
		bloom.AddEvent(new AnimationEvent { time = 0.5f, functionName = "Bloom" });
		var orbfloat = new AnimationClip { name = "orbfloat", wrapMode = WrapMode.Loop };
		Set(flower, "body", Animate(flower.gameObject, new AnimationClip { name = "grow" }, bloom, orbfloat, new AnimationClip { name = "wilt" }));
		Set(flower, "colour", colour);
		Set(flower, "orb", orb);
		flower.sounds = sounds;
		flower.transformChain = new Transform[3];
		Component link = flower;
		for (int i = 0; i < 3; i++)
		{
			// Each link is parented to the one before. For a flower at (6, 1), the links sit at y
			// 1.5, 2.0 and 2.5, and the last one becomes plantBulb.
			link = flower.transformChain[i] = Make("Link", x, y + 0.5f * (i + 1), link).transform;
		}
		Set(flower, "plantBulb", link);
		return flower;
	}

	static void Detect(RemoteTriggered master, float x)
	{
		var detector = Make("Detector", x, 2);
		Box(detector, 1, 4, true);
		// Detectors are triggers 1 wide and 4 tall centred at y 2, so they span y 0 to 4.
		Set(detector.AddComponent<Detector>(), "master", master);
	}

	static PlatformParamaters Platform(string name, float x, SoundList sounds)
	{
		var platform = Make(name, x, 2);
		// Platforms start on the Inactive layer, outside groundLayers.
		platform.layer = LayerMask.NameToLayer("Inactive");
		Box(platform, 1, 3, false);
		platform.AddComponent<SpriteRenderer>();
		var parameters = platform.AddComponent<PlatformParamaters>();
		platform.GetComponent<PlatformColourEngine>().sounds = sounds;
		parameters.bouncy = new ColourThreholds();
		parameters.rotate = new ColourThreholds();
		// All three bands are created here, so none is left null even when Band replaces only one.
		parameters.growth = new ColourThreholds();
		return parameters;
	}

	static ColourThreholds Band()
	{
		// Thresholds rise as visible 0.05, solid 0.1, active 0.15, full 0.2.
		return new ColourThreholds { visible = 0.05f, solid = 0.1f, active = 0.15f, full = 0.2f };
	}

	static void CameraRig()
	{
		// The "MainCamera" tag is what Camera.main looks up.
		Make("Main Camera", 0, 0, Make("Camera Rig", 0, 0).transform).AddComponent<Camera>().gameObject.tag = "MainCamera";
	}

	static GameObject Make(string name, float x, float y, Component parent = null)
	{
		var made = new GameObject(name);
		// The parent is set before the position, so x and y are world coordinates whatever the
		// parent is.
		made.transform.parent = parent?.transform;
		made.transform.position = new Vector3(x, y, 0);
		return made;
	}

	static void Box(GameObject on, float width, float height, bool isTrigger)
	{
		var box = on.AddComponent<BoxCollider2D>();
		box.size = new Vector2(width, height);
		box.isTrigger = isTrigger;
	}

	static Animation Animate(GameObject on, params AnimationClip[] clips)
	{
		var animation = on.AddComponent<Animation>();
		foreach (AnimationClip clip in clips)
		{
			// Clips are registered under their own names, so Play and IsPlaying can refer to them
			// by name.
			animation.AddClip(clip, clip.name);
		}
		return animation;
	}

	static AudioSource Source(Component on, string clip)
	{
		var source = on.gameObject.AddComponent<AudioSource>();
		source.clip = new AudioClip { name = clip };
		return source;
	}

	static List<AudioClip> Clips(params string[] names)
	{
		// Every call creates new clip objects, so no two lists share a clip.
		return names.Select(n => new AudioClip { name = n }).ToList();
	}

	static void Set(object target, string field, object value)
	{
		// Only non-public instance fields are found. A misspelled or public field makes GetField
		// return null, and SetValue then throws.
		target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
	}
}
