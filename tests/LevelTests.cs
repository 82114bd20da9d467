/*
 * Each test starts a fresh scene, builds the objects a script looks up with World.Make,
 * World.Level and World.Character, then runs frames with World.Frames and sends messages by name
 * as Unity would. Static game state such as the pause flag, DialogHelper.isShowing, PlayerPrefs
 * and SystemInfo.systemMemorySize is set directly, and the memory size is put back after use.
 */
using System.Linq;
using PathologicalGames;
using UnityEngine;
using Xunit;

// The level's own scripts, on objects at the paths they look up, with frames and messages as Unity sends them.
public class LevelTests
{
	public LevelTests() { World.NewScene(); }

	[Fact]
	public void BackButtonPausesAndResumesButNotWhileADialogShows()
	{
		// The back button toggles pause with timeScale 0 or 1; a showing dialog blocks the toggle,
		// so the second message leaves the game paused.
		GameObject levelBase = World.Level(0, level => level.AddComponent<BackButton>().gameManager = level).gameObject;
		levelBase.SendMessage("onBackButton");
		Assert.True(GameManager.s_GamePauseArg.Pause);
		Assert.Equal(0, Time.timeScale);
		DialogHelper.isShowing = true;
		levelBase.SendMessage("onBackButton");
		Assert.True(GameManager.s_GamePauseArg.Pause);
		DialogHelper.isShowing = false;
		levelBase.SendMessage("onBackButton");
		Assert.False(GameManager.s_GamePauseArg.Pause);
		Assert.Equal(1, Time.timeScale);
	}

	[Theory]
	[InlineData("castle", 0, true)]
	[InlineData("castle", -1, false)]
	[InlineData("clear_sky", 0, false)]
	public void CastleBackgroundOnlyInTheCastleOutsideTheTutorial(string scene, int levelNum, bool castle)
	{
		// Only the castle scene outside the tutorial's -1 shows the castle background; then
		// BKLayer2WithCamera is no longer found and the camera's red is 0.420 instead of 0.18.
		World.NewScene(scene);
		GameObject background = null;
		World.Level(levelNum, levelBase => {
			background = World.Make("castleBackground", levelBase);
			World.Make("BKLayer2WithCamera", levelBase);
			levelBase.AddComponent<BackgroudManager>().backgroud = background;
		});
		World.Frames(1);
		Assert.Equal(castle, background.activeSelf);
		// GameObject.Find skips inactive objects, so this holds whether the layer was deactivated
		// or destroyed.
		Assert.Equal(!castle, GameObject.Find("/level_base/BKLayer2WithCamera") != null);
		Assert.Equal(castle ? 0.420f : 0.18f, GameCommonVar.getMainCamera().GetComponent<Camera>().backgroundColor.r);
	}

	[Fact]
	public void CameraFollowsTheCharacterRightOnlyAndStopsAtTheMapsEnd()
	{
		GameObject tileMap = World.Make("TileMap");
		tileMap.AddComponent<tk2dTileMap>().width = 200;
		tileMap.SetActive(true);
		// World.Character returns the hit box collider; the camera follows its parent, which is
		// the transform the test moves.
		Transform character = World.Character().transform.parent;
		World.Level(0, levelBase => {
			GameObject cam = levelBase.transform.Find("tk2dCamera").gameObject;
			cam.AddComponent<tk2dCamera>();
			FellowX fellow = cam.AddComponent<FellowX>();
			fellow.mario2Fellow = character;
			fellow.useSmoothing = true;
		});
		Transform cam = GameCommonVar.getMainCamera().transform;
		World.Frames(11);
		// A move to x 2 leaves the camera at 0, a move to 5 pulls it to between 1 and 2.6, and
		// stepping back to 4 does not move it back.
		character.position = new Vector3(2, 0, 0);
		World.Frames(5);
		Assert.Equal(0, cam.position.x);

		character.position = new Vector3(5, 0, 0);
		World.Frames(5);
		float followed = cam.position.x;
		Assert.InRange(followed, 1, 2.6f);
		character.position = new Vector3(4, 0, 0);
		World.Frames(5);
		Assert.Equal(followed, cam.position.x);

		character.position = new Vector3(100, 0, 0);
		World.Frames(50);
		float stopped = cam.position.x;
		// A far move stops the camera at 6.4, and a farther one leaves it there.
		Assert.Equal(6.4f, stopped, 0.001f);
		character.position = new Vector3(200, 0, 0);
		World.Frames(5);
		Assert.Equal(stopped, cam.position.x);
	}

	JumpAllCoin Coins(bool lowMemory)
	{
		// The low memory size is in place only while the character and level are built; it is back
		// at 2048 before the coin row exists.
		SystemInfo.systemMemorySize = lowMemory ? 512 : 2048;
		World.Character();
		World.Level(0);
		SystemInfo.systemMemorySize = 2048;
		GameObject row = World.Make("coins");
		JumpAllCoin jump = row.AddComponent<JumpAllCoin>();
		for (int i = 0; i < 2; i++) {
			GameObject coin = World.Make("coin" + i, row);
			coin.transform.position = new Vector3(i, 1, 0);
			coin.AddComponent<EnableInScreenSprit>();
			// Four sprite names give ids 0 to 3 for the turning coin.
			World.Make("sprite", coin).AddComponent<tk2dSprite>().spriteNames.AddRange(new[] { "coin_01", "coin_02", "coin_03", "coin_04" });
		}
		// Hides the second coin's sprite, so that coin neither jumps nor turns: its y stays 1.
		row.transform.GetChild(1).GetChild(0).gameObject.SetActive(false);
		row.SetActive(true);
		return jump;
	}

	[Fact]
	public void CoinsJumpAndTurnExceptHiddenOnes()
	{
		JumpAllCoin jump = Coins(false);
		World.Frames(5);
		Transform shown = jump.transform.GetChild(0), hidden = jump.transform.GetChild(1);
		Assert.InRange(shown.position.y, 1.01f, 1.16f);
		Assert.Equal(1, shown.GetComponentInChildren<tk2dSprite>().spriteId);
		Assert.Equal(1, hidden.position.y);
	}

	[Fact]
	public void CoinsStopOnALowPerformanceDevice()
	{
		JumpAllCoin jump = Coins(true);
		World.Frames(3);
		Assert.Equal(1, jump.transform.GetChild(0).position.y);
		// On low memory the row gets no iTween, so the coin stays at y 1.
		Assert.Null(jump.GetComponent<iTween>());
	}

	[Theory]
	[InlineData(4, true, "05")]
	[InlineData(-1, false, "")]
	public void LevelNumberIsShownOneBasedAndHiddenInTheTutorial(int levelNum, bool shown, string text)
	{
		LevelText levelText = null;
		World.Level(levelNum, levelBase => {
			levelText = World.Make("text", World.Make("panel", levelBase)).AddComponent<LevelText>();
			levelText.levelText = levelText.gameObject.AddComponent<tk2dTextMesh>();
			levelText.wordSprit = World.Make("word", levelBase).AddComponent<tk2dSprite>();
		});
		World.Frames(1);
		Assert.Equal(shown, levelText.transform.parent.gameObject.activeSelf);
		Assert.Equal(shown, levelText.wordSprit.gameObject.activeSelf);
		// Level 4 shows as "05", one-based; the tutorial's -1 hides the panel and the word and
		// leaves no text. Trim lets spacing around the text pass.
		Assert.Equal(text, levelText.levelText.text.Trim());
	}

	[Fact]
	public void NailHurtsTheHitBoxByOneNotAgainWithinHalfASecond()
	{
		Collider hitBox = World.Character();
		GameObject nail = World.Make("nail");
		nail.AddComponent<Nail>();
		nail.AddComponent<Collider>();
		nail.SetActive(true);
		World.Frames(1);
		// From 3 the first hit takes health to 2; the second at once and another after four frames
		// fall inside the half second, a collider other than the hit box does nothing, and the hit
		// after two more frames takes it to 1.
		nail.SendMessage("OnTriggerEnter", hitBox);
		nail.SendMessage("OnTriggerEnter", hitBox);
		Assert.Equal(2, GameCommonVar.getCharacterHealth().health);
		World.Frames(4);
		nail.SendMessage("OnTriggerEnter", hitBox);
		Assert.Equal(2, GameCommonVar.getCharacterHealth().health);
		World.Frames(2);
		nail.SendMessage("OnTriggerEnter", nail.GetComponent<Collider>());
		Assert.Equal(2, GameCommonVar.getCharacterHealth().health);
		nail.SendMessage("OnTriggerEnter", hitBox);
		Assert.Equal(1, GameCommonVar.getCharacterHealth().health);
	}

	[Fact]
	public void ParticlesSpawnAtOnceThenEveryIntervalUntilDeactivated()
	{
		GameObject poolObject = World.Make("pool");
		SpawnPool pool = poolObject.AddComponent<SpawnPool>();
		// The spawner finds this pool by the shared name "sparks".
		pool.poolName = "sparks";
		poolObject.SetActive(true);
		GameObject spawnerObject = World.Make("spawner");
		ReallySimpleParticleSpawner spawner = spawnerObject.AddComponent<ReallySimpleParticleSpawner>();
		spawner.poolName = "sparks";
		spawner.prefab = World.Make("spark").AddComponent<ParticleSystem>();
		spawnerObject.SetActive(true);
		// One spark spawns in the first frame, a second after 11 more, and none once the spawner
		// is inactive.
		World.Frames(1);
		Assert.Single(pool.spawned);
		World.Frames(11);
		Assert.Equal(2, pool.spawned.Count);
		spawnerObject.SetActive(false);
		World.Frames(20);
		Assert.Equal(2, pool.spawned.Count);
	}

	[Fact]
	public void SceneNamesMapBothWays()
	{
		Assert.Equal(SceneName.castle, SceneManager.getScene("castle"));
		Assert.Equal(SceneName.clear_sky, SceneManager.getScene("clear_sky"));
		// "level9" maps to comingsoon, and index 2 maps back to "comingsoon".
		Assert.Equal(SceneName.comingsoon, SceneManager.getScene("level9"));
		Assert.Equal("comingsoon", SceneManager.GetSceneName(2));
	}

	[Fact]
	public void SoundButtonTogglesPersistsAndPlaysMusicButNotWhileADialogShows()
	{
		PlayerPrefs.SetInt("isSoundOn", 0);
		SoundButton button = null;
		World.Level(0, levelBase => {
			button = levelBase.AddComponent<SoundButton>();
			button.soundButton = levelBase.AddComponent<tk2dSprite>();
			button.soundButton.spriteNames.AddRange(new[] { "main_start_sound", "main_start_sound_off" });
		});
		World.Frames(1);
		// A stored isSoundOn of 0 shows the off sprite (index 1) and mutes the listener on the
		// first frame.
		Assert.Equal(1, button.soundButton.spriteId);
		Assert.Equal(0, AudioListener.volume);

		// Toggling stores 1, shows the on sprite, sets the volume to 1 and plays "bg"; the direct
		// call after it, with a dialog showing, changes nothing.
		button.gameObject.SendMessage("toogleSound");
		Assert.Equal(1, PlayerPrefs.GetInt("isSoundOn"));
		Assert.Equal(0, button.soundButton.spriteId);
		Assert.Equal(1, AudioListener.volume);
		Assert.Equal("bg", MasterAudio.played.Last());

		DialogHelper.isShowing = true;
		button.toogleSound();
		Assert.Equal(1, PlayerPrefs.GetInt("isSoundOn"));
	}
}
