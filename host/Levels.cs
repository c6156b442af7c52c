// What the engine's editor-made scenes held: each level builds the objects that its scripts look up
// or need, with the fields that the editor set. Art is a blank placeholder; engine scenes are not written.
using System;
using System.Linq;
using UnityEngine;

public static class Levels
{
	public static void Register()
	{
		Engine.Register(0, MainMenu);
		Engine.Register(1, Skeet);
		// No round script for DTL is among the sources: gameSetup alone, so Escape leads back.
		Engine.Register(2, () => { Fps(); GameScript().AddComponent<gameSetup>(); });
		Engine.Register(3, () => Range(typeof(arcade)));
		Engine.Register(4, Crows);
		Engine.Register(5, () => Range(typeof(practice)));
	}

	// Blank placeholder art, named as the field it fills, so `click arrow` presses the arrow button.
	static Texture Art(string name) => new Texture { name = name };

	static void Fps()
	{
		var go = new GameObject("fps");
		go.AddComponent<GUIText>();
		go.AddComponent<fps>();
	}

	static void MainMenu()
	{
		Fps();
		var background = new GameObject("backGround").AddComponent<GUITexture>();
		background.transform.localPosition = new Vector3(0, 1, 0);
		var go = new GameObject("Menu");
		var menu = go.AddComponent<mainMenu>();
		// The score server's address is a setting; its stand-in serves stubs/ on this machine.
		go.AddComponent<ServerHiScore>().url = Environment.GetEnvironmentVariable("SCORE_URL") ?? "http://localhost:8000/hiscores.txt";
		menu.mySkin = new GUISkin();
		menu.backGround = background;
		menu.bonusImage = Enumerable.Range(0, 4).Select(i => Art("bonusImage" + i)).ToArray();
		menu.lockedImage = Art("lockedImage");
		menu.bigFontLb = menu.bigFontBn = menu.smallFontLb = menu.smallFontBn = new Font();
		menu.arrow = Art("arrow");
		menu.arrowLeft = Art("arrowLeft");
		menu.dtlImage = Art("dtlImage");
		menu.skeetImage = Art("skeetImage");
		menu.boarderImg = Art("boarderImg");
	}

	static void Skeet()
	{
		Fps();
		Ground();
		var stands = new GameObject("SkeetPositions");
		for (int i = 1; i <= 8; i++)
		{
			// Stands 1 to 7 on a half circle from the high house to the low house, 8 between the houses.
			double angle = (i - 1) * Math.PI / 6;
			var stand = new GameObject("" + i);
			stand.transform.parent = stands.transform;
			stand.transform.position = i < 8 ? new Vector3(-9 * (float)Math.Cos(angle), 1.5f, -9 * (float)Math.Sin(angle)) : new Vector3(0, 1.5f, 0);
		}
		var lookAt = new GameObject("lookAt");
		lookAt.transform.position = new Vector3(0, 3, 10);
		var game = GameScript();
		var skeet = game.AddComponent<skeetScript>();
		game.AddComponent<gameSetup>();
		skeet.projectile = Clay();
		skeet.claySpeed = 4;
		skeet.height = 6;
		skeet.highTrap = Trap(new Vector3(-10, 3, 0), 0);
		skeet.lowTrap = Trap(new Vector3(10, 1, 0), 0);
		skeet.cam = MainCamera();
		skeet.lookAt = lookAt.transform;
		skeet.mySkin = new GUISkin();
		skeet.gameLabel = Art("gameLabel");
	}

	// Arcade and Practice: six traps in front of the shooter.
	static void Range(Type round)
	{
		Fps();
		Ground();
		MainCamera();
		var game = GameScript();
		dynamic script = game.AddComponent(round);
		game.AddComponent<AudioSource>();
		game.AddComponent<gameSetup>();
		script.projectile = Clay();
		script.trapArray = Enumerable.Range(0, 6).Select(i => Trap(new Vector3(-5 + 2 * i, 0.5f, 12), -25 + 10 * i)).ToArray();
		script.clips = new float[] { 2, 2, 2, 3, 3 };
		script.mySkin = new GUISkin();
	}

	static void Crows()
	{
		Fps();
		Ground();
		MainCamera();
		var level = GameScript().AddComponent<CrowLevel>();
		level.mySkin = new GUISkin();
		level.crowImage = Art("crowImage");
		for (int i = 0; i < 5; i++)
		{
			var bird = new GameObject("crow" + (i + 1));
			bird.transform.position = new Vector3(-6 + 3 * i, 0.3f, 14 + 2 * (i % 2));
			bird.AddComponent<BoxCollider>().size = new Vector3(0.6f, 0.6f, 0.6f);
			bird.AddComponent<Animation>();
			bird.AddComponent<ParticleEmitter>();
			bird.AddComponent<Renderer>();
			bird.AddComponent<crow>();
		}
	}

	static GameObject GameScript() => new GameObject("GameScript");

	// A shooting level's camera holds aim, ammoScript and an AudioSource.
	static Camera MainCamera()
	{
		var go = new GameObject("Main Camera");
		go.transform.position = new Vector3(0, 1.5f, 0);
		go.AddComponent<AudioSource>();
		go.AddComponent<ammoScript>();
		go.AddComponent<aim>().crosshairImage = Art("crosshair");
		return go.AddComponent<Camera>();
	}

	// Only targets take shots: the ground and the traps sit on layer 2 (Ignore Raycast).
	static void Ground()
	{
		var ground = new GameObject("Ground") { layer = 2 };
		ground.transform.position = new Vector3(0, -0.5f, 0);
		ground.AddComponent<BoxCollider>().size = new Vector3(1000, 1, 1000);
	}

	static GameObject Trap(Vector3 position, float turn)
	{
		var trap = new GameObject("trap") { layer = 2 };
		trap.transform.position = position;
		trap.transform.rotation = Quaternion.Euler(-60, turn, 0);
		return trap;
	}

	// The clay prefab stays outside the scene until Instantiate.
	static Rigidbody Clay()
	{
		var clay = GameObject.Prefab("clay");
		clay.AddComponent<BoxCollider>().size = new Vector3(0.3f, 0.1f, 0.3f);
		clay.AddComponent<Renderer>();
		clay.AddComponent<ParticleEmitter>();
		clay.AddComponent<clayup>();
		return clay.AddComponent<Rigidbody>();
	}
}
