// The host: builds the scenes' objects in code, runs frames, and turns typed commands into input.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Host {
	/// <summary>
	/// The name is the only thing that tells one texture from another, and Show and the tests read
	/// it back.
	/// </summary>
	static Texture2D Blank(string name) => new Texture2D { name = name };

	// A shape with a renderer and a collider.
	static GameObject Make(string name, float x, float y, float scale, float height, params Type[] types) {
		// The two Prepends put Renderer first and Collider second, ahead of the extra types, so a
		// script's Awake finds both already attached; z stays 0.
		var g = new GameObject(name, types.Prepend(typeof(Collider)).Prepend(typeof(Renderer)).ToArray());
		g.transform.position = new Vector3(x, y);
		// In the stub, scale is also the hit box: Meets tests overlap with width scale and height
		// height in world units.
		g.transform.localScale = new Vector3(scale, height, 1);
		return g;
	}

	static T Gui<T>(string name, float x, float y, float width, float height, params Type[] types) where T : GUIElement {
		// The GUI element is attached before the scripts, so their Awake can already reach it.
		var e = new GameObject(name, types.Prepend(typeof(T)).ToArray()).GetComponent<T>();
		// The inset is the pixel rectangle that GUILayer.HitTest uses; for example (10, 540, 50,
		// 50) covers x 10 to 60 and y 540 to 590.
		e.pixelInset = new Rect(x, y, width, height);
		return e;
	}

	static GUITexture Button(string name, float x, Type script) {
		var e = Gui<GUITexture>(name, x, 20, 180, 60, script);
		// The script type is only known at run time, so it must have public textura and
		// texturaover fields or this binding throws.
		dynamic s = e.GetComponent(script);
		s.textura = Blank(name);
		s.texturaover = Blank(name + " over");
		e.texture = s.textura;
		return e;
	}

	public static void Build(int level) {
		if (level == 0) {
			// An alpha of 0 makes the logo start fully transparent.
			Make("logo", 0, 0, 4, 2, typeof(FadeController)).GetComponent<Renderer>().material.color = new Color(1, 1, 1, 0);
			return;
		}
		if (level == 1) {
			new GameObject("musicplayer", typeof(AudioSource), typeof(musicplayer)).GetComponent<AudioSource>().Play();
			new GameObject("loading", typeof(loading));
			return;
		}
		// The camera sits at the origin; levels 0 and 1 have none, so the stub's mouse and
		// visibility events do not fire there.
		new GameObject("Main Camera", typeof(Camera), typeof(GUILayer), typeof(GUITouchController), typeof(TouchRaycaster))
			.GetComponent<GUITouchController>().detectOnMouseOver = true;
		if (level == 2) {
			var @lock = Blank("lock");
			var scenes = new GameObject("scenes", typeof(scenes)).GetComponent<scenes>();
			scenes.cube = new Transform[16];
			scenes.textures = new Texture[16];
			for (int i = 0; i < 16; i++) {
				// The i / 4 is integer division, giving a 4 by 4 grid 1.5 units apart; tile5 lands
				// at (-0.75, 0), which at 60 px a unit is screen (355, 300), and tile0 lands at
				// (-2.25, 1.5), or (265, 390).
				var tile = Make("tile" + i, (i % 4 - 1.5f) * 1.5f, 1.5f - i / 4 * 1.5f, 0.81f, 0.81f, typeof(chooseLevel));
				var choose = tile.GetComponent<chooseLevel>();
				tile.GetComponent<Renderer>().material.mainTexture = choose.@lock = @lock;
				// Tile 0 opens scene 3 and tile 15 opens scene 18.
				choose.loadlevel = 3 + i;
				scenes.cube[i] = tile.transform;
				scenes.textures[i] = Blank("level" + (3 + i));
			}
			var music = Gui<GUITexture>("music", 10, 540, 50, 50, typeof(musicswitch));
			var change = music.gameObject.GetComponent<musicswitch>();
			music.texture = change.texture = Blank("music");
			change.textureover = Blank("music over");
			change.textureoff = Blank("music off");
			Gui<GUIText>("new game", 600, 540, 190, 50, typeof(startnewgame));
			Gui<GUIText>("title", 300, 540, 200, 50, typeof(guitextcolor)).gameObject.GetComponent<guitextcolor>().color = new Color(0.2f, 0.6f, 1, 0.5f);
			return;
		}
		// The red and green boxes rest on the block's top edge at y -0.75; the killer strip lies
		// well below them.
		Make("block", 0, -1, 3, 0.5f, typeof(AudioSource), typeof(click));
		Make("red", 0, -0.5f, 0.5f, 0.5f, typeof(birdDestroy)).tag = "bad";
		Make("green", 1, -0.5f, 0.5f, 0.5f, typeof(birdDestroy)).tag = "good";
		var zone = Make("killer", 0, -4.5f, 14, 1, typeof(killer));
		// As a trigger, it receives OnTriggerEnter from the stub whenever another collider starts
		// to overlap it.
		zone.GetComponent<Collider>().isTrigger = true;
		var killer = zone.GetComponent<killer>();
		killer.nextlevel = Button("nextlevel", 600, typeof(nextlevel));
		killer.congratulations = Gui<GUITexture>("congratulations", 200, 250, 400, 100);
		killer.failed = Gui<GUITexture>("failed", 200, 250, 400, 100);
		killer.nextlevel.enabled = killer.congratulations.enabled = killer.failed.enabled = false;
		// The buttons are 180 by 60 px at y 20, so restart covers x 20 to 200 and selectlevel
		// covers 220 to 400.
		Button("restart", 20, typeof(restart));
		Button("selectlevel", 220, typeof(selectlevel));
	}

	public static void Run(string line) {
		// An empty line gives no first word, so no case matches, but one frame still runs.
		var w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		// The invariant culture makes "0.5" parse the same everywhere.
		float F(int i) => float.Parse(w[i], CultureInfo.InvariantCulture);
		switch (w.FirstOrDefault()) {
			case "show": Show(); return;
			// Seconds are rounded to whole 0.1 s frames, so "wait 0.5" runs 5 frames and "wait
			// 0.04" runs none; the return skips the trailing frame.
			case "wait": for (int n = (int)Math.Round(F(1) * 10); n > 0; n--) Engine.Frame(0.1f); return;
			case "move": Input.mousePosition = new Vector3(F(1), F(2)); break;
			// A press makes GetMouseButtonDown true only for the next frame, because Frame copies
			// button into before at its end.
			case "press": case "release": Input.button = w[0] == "press"; break;
			case "touch": Input.touches = new[] { new Touch { phase = TouchPhase.Began, position = new Vector3(F(1), F(2)) } }; break;
			// The named object must exist, since a missing name gives null here.
			case "put": GameObject.Find(w[1]).transform.position = new Vector3(F(2), F(3)); break;
		}
		Engine.Frame(0.1f);
		// Clearing the touches after the frame means each touch is seen by exactly one frame.
		Input.touches = new Touch[0];
	}

	static void Show() {
		Console.WriteLine($"scene {Application.loadedLevel}, killredlevel {PlayerPrefs.GetInt("killredlevel")}");
		foreach (var g in Engine.objects) {
			var (r, e) = (g.GetComponent<Renderer>(), g.GetComponent<GUIElement>());
			// The texture comes from the renderer's material, else from a GUITexture; the alpha
			// comes from the renderer's or the GUIText's material and defaults to 1; an object
			// with no GUIElement counts as enabled.
			Console.WriteLine($"  {g.name}: scale {g.transform.localScale.x:0.##}"
				+ $" texture {(r ? r.material.mainTexture : (e as GUITexture)?.texture)?.name} alpha {(r ? r.material : (e as GUIText)?.material)?.color.a ?? 1:0.##}"
				+ $" enabled {!e || e.enabled} playing {g.GetComponent<AudioSource>()?.isPlaying == true}");
		}
	}

	static void Main() {
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
		// Engine.Load calls this on every load, including loads requested through
		// Application.LoadLevel, so each new scene is built and then logged.
		Engine.scene = level => { Build(level); Console.WriteLine($"scene {level} loaded at {Time.time:0.0} s"); };
		Engine.Start(0);
		for (string line; (line = Console.ReadLine()) != null;) Run(line);
	}
}
