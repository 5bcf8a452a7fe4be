using System;
using UnityEngine;
using Xunit;

// Records the pointer messages a GUI element receives.
public class Probe : MonoBehaviour {
	/// <summary>
	/// The field is static so a test can read it without keeping the component; tests reset it
	/// before each check.
	/// </summary>
	public static string got;
	void OnMouseDown() => got += "down ";
	void OnMouseUp() => got += "up ";
	void OnMouseOver() => got += "over ";
	void OnMouseExit() => got += "exit ";
}

// One class, as the engine's state is static.
public class Jobs {
	/// <summary>
	/// Start drops every object and clears PlayerPrefs and the mouse state, but it leaves Time.time
	/// running on.
	/// </summary>
	static void Load(int scene) { Engine.scene = Host.Build; Engine.Start(scene); }
	static void Do(params string[] lines) { foreach (var l in lines) Host.Run(l); }
	static T Get<T>(string name) where T : Component => GameObject.Find(name)?.GetComponent<T>();
	static string Texture(string name) => Get<GUITexture>(name).texture.name;
	static string Tile(int i) => Get<Renderer>("tile" + i).material.mainTexture.name;
	static bool Shown(string name) => Get<GUITexture>(name).enabled;
	static int Level => Application.loadedLevel;
	static bool Music => Get<AudioSource>("musicplayer").isPlaying;
	static int Saved => PlayerPrefs.GetInt("killredlevel");

	[Fact]
	public void SplashFadesInAndOut() {
		Load(0);
		var logo = Get<Renderer>("logo").material;
		float top = 0, start = Time.time;
		// The loop stops once the scene changes or 9 s have passed, while top records the highest
		// logo alpha seen.
		while (Level == 0 && Time.time < start + 9) { Do("wait 0.1"); top = Math.Max(top, logo.color.a); }
		Assert.True(top > 0.9f); // the turning frame takes 0.05 back
		Assert.Equal(1, Level);
		Assert.InRange(Time.time - start, 4.9f, 5.2f);
	}

	[Fact]
	public void LoadingKeepsTheMusic() {
		Load(1);
		Do("wait 0.1");
		Assert.Equal((2, true), (Level, Music));
	}

	[Fact]
	public void MusicSwitch() {
		Load(1);
		// Point (35, 565) is inside the music inset, which spans 10 to 60 by 540 to 590.
		Do("wait 0.2", "move 35 565");
		var over = Texture("music");
		Do("move 0 0");
		Assert.Equal(("music over", "music"), (over, Texture("music")));
		Do("move 35 565", "press", "release", "move 0 0", "move 35 565");
		Assert.Equal(("music off", false), (Texture("music"), Music));
		Do("press", "release");
		Assert.Equal(("music", true), (Texture("music"), Music));
	}

	[Fact]
	public void LevelSelectUnlocksSavedLevels() {
		Load(2);
		PlayerPrefs.SetInt("killredlevel", 2);
		Do("wait 0.1");
		// With killredlevel 2, tiles 0 to 2 show level3 to level5 and the rest show the lock.
		for (int i = 0; i < 16; i++) Assert.Equal(i <= 2 ? "level" + (3 + i) : "lock", Tile(i));
	}

	[Fact]
	public void TileGrowsAndOpensItsLevel() {
		Load(2);
		// Point (355, 300) maps to world (-0.75, 0), the centre of tile5.
		Do("move 355 300", "wait 0.5", "press", "release");
		Assert.Equal((0.81f, 2), (Get<Transform>("tile5").localScale.x, Level));
		var tile = Get<Transform>("tile0");
		// Point (265, 390) maps to world (-2.25, 1.5), the centre of tile0.
		Do("move 265 390", "wait 0.5");
		Assert.InRange(tile.localScale.x, 0.95001f, 1.05f);
		Do("move 0 0", "wait 0.5");
		Assert.InRange(tile.localScale.x, 0.7f, 0.81f);
		Do("move 265 390", "press");
		Assert.Equal(3, Level);
	}

	[Fact]
	public void NewGameWipesProgress() {
		Load(2);
		PlayerPrefs.SetInt("killredlevel", 5);
		Do("wait 0.1");
		Assert.Equal(Color.yellow, Get<GUIText>("new game").material.color);
		// Point (695, 565) is inside the new game inset, which spans 600 to 790 by 540 to 590.
		Do("move 695 565", "press", "release");
		Assert.Equal((0, "level3", "lock"), (Saved, Tile(0), Tile(1)));
	}

	[Fact]
	public void TouchedBlockGoes() {
		Load(3);
		// Point (400, 240) maps to world (0, -1), the centre of the block.
		Do("touch 400 240");
		Assert.True(Get<AudioSource>("block").isPlaying);
		Do("wait 0.1");
		Assert.Null(GameObject.Find("block"));
		Load(3);
		// Green is moved into the killer strip before the block is touched.
		Do("put green 1 -4.5", "touch 400 240", "wait 0.5");
		Assert.False(Get<AudioSource>("block").isPlaying);
	}

	[Fact]
	public void RedWinsGreenFails() {
		Load(5);
		// Placing red at y -4.5 puts it inside the killer trigger, so OnTriggerEnter fires on the
		// next frame.
		Do("put red 0 -4.5", "wait 1.1");
		Assert.False(Shown("nextlevel"));
		Do("wait 0.1");
		Assert.Equal((true, false, 3), (Shown("nextlevel"), click.turnOn, Saved));
		Do("put green 1 -4.5");
		Assert.Equal((true, false), (Shown("failed"), Shown("nextlevel")));
		// LoadLevel only sets next; the new scene is built at the end of the frame that the
		// following "wait 0.1" runs.
		Application.LoadLevel(3);
		Do("wait 0.1", "put red 0 -4.5", "wait 1.2");
		Assert.Equal((true, 3), (Shown("nextlevel"), Saved));
		Application.LoadLevel(4);
		Do("wait 0.1", "put green 1 -4.5", "put red 0 -4.5", "wait 1.5");
		Assert.Equal((false, 3), (Shown("nextlevel"), Saved));
		Application.LoadLevel(6);
		Do("wait 0.1", "put red 0 -4.5", "put green 1 -4.5", "wait 1.5");
		Assert.Equal((false, 3), (Shown("nextlevel"), Saved));
		Application.LoadLevel(17);
		Do("wait 0.1", "put red 0 -4.5", "wait 1.5", "put green 1 -4.5", "wait 1");
		Assert.Equal((false, 3), (Shown("congratulations"), Saved));
		Application.LoadLevel(17);
		Do("wait 0.1", "put red 0 -4.5", "wait 2.3");
		Assert.False(Shown("congratulations"));
		Do("wait 0.1");
		Assert.Equal((true, 15), (Shown("congratulations"), Saved));
	}

	[Fact]
	public void OffScreenObjectGoes() {
		Load(3);
		// At y -8 the red box leaves the camera's box, which is 10 units tall and centred on the
		// origin, so the stub sends OnBecameInvisible.
		Do("wait 0.1", "put red 0 -8");
		Assert.Null(GameObject.Find("red"));
	}

	[Fact]
	public void Buttons() {
		Load(3);
		Get<GUITexture>("nextlevel").enabled = true;
		// Each x lies inside its button: nextlevel spans 600 to 780, restart 20 to 200 and
		// selectlevel 220 to 400, with y 50 inside 20 to 80.
		foreach (var (name, x) in new[] { ("nextlevel", 690), ("restart", 110), ("selectlevel", 310) }) {
			Do($"move {x} 50");
			Assert.Equal(name + " over", Texture(name));
			Do("move 400 400");
			Assert.Equal(name, Texture(name));
		}
		Do("move 690 50", "press", "release");
		Assert.Equal(4, Level);
		Do("touch 400 240", "wait 0.1", "move 110 50", "press", "release");
		Assert.Equal((4, true), (Level, GameObject.Find("block")));
		Do("move 310 50", "press");
		Assert.Equal(2, Level);
	}

	[Fact]
	public void GuiPointerRouting() {
		Load(2);
		GameObject.Find("title").AddComponent(typeof(Probe));
		Probe.got = "";
		// Point (400, 565) is inside the title inset, which spans 300 to 500 by 540 to 590; (400,
		// 300) is inside no GUI element.
		Do("move 400 565", "wait 0.2", "press", "move 400 300", "release");
		Assert.Equal("over down exit up ", Probe.got);
		Get<GUITouchController>("Main Camera").detectOnMouseOver = false;
		Probe.got = "";
		Do("press", "move 400 565", "release");
		Assert.Empty(Probe.got);
		Do("press", "move 400 300", "release");
		Assert.Equal("down up ", Probe.got);
	}

	[Fact]
	public void TouchRouting() {
		Load(2);
		// A Moved touch is set by hand and one frame is run, since the touch command only makes
		// Began touches.
		Input.touches = new[] { new Touch { phase = TouchPhase.Moved, position = new Vector3(265, 390) } };
		Engine.Frame(0.1f);
		// Point (400, 300) maps to world (0, 0), which falls in the gap between tiles 5 and 6 and
		// so hits nothing.
		Do("touch 400 300");
		Assert.Equal(2, Level);
		Do("touch 265 390");
		Assert.Equal(3, Level);
	}

	[Fact]
	public void GuiTextColour() {
		Load(2);
		var text = Get<GUIText>("title").material;
		var colour = Get<guitextcolor>("title").color;
		// Color is a struct, so this changes only the local copy and not the script's field.
		colour.a = 255;
		text.color = Color.yellow;
		Do("wait 0.1");
		Assert.Equal(colour, text.color);
	}
}
