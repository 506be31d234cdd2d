/*
 * Scene tests of the intro video, launch menu, mouse clicks, loading card, pause menu and sound
 * controller. start resets the game, loads a scene and feeds Game.run its lines, each a frame
 * count with held keys or a click on a named object. obj searches Host.objects, which holds
 * inactive objects too, so hidden menus can still be checked; sprite and text read from what obj
 * finds. Each key press is sent as one frame, followed by an idle frame before the next press.
 */
using LorriFen.MeldaTor;
using MeldaTorHost;
using UnityEngine;
using Xunit;

namespace MeldaTorTests
{
	// Intro video, main menu, mouse buttons, loading card, pause, sound controller.
	public class MenuTests
	{
		static void start(string scene, params string[] lines)
		{
			Game.setup();
			Host.loadScene(scene);
			play(lines);
		}

		static void play(params string[] lines)
		{
			foreach (var line in lines)
				Game.run(line);
		}

		/// <summary>
		/// List.Find returns null when no object has that name, as after LoadingScreenWall is
		/// destroyed.
		/// </summary>
		static GameObject obj(string name) { return Host.objects.Find(o => o.name == name); }

		static string sprite(string name) { return obj(name).GetComponent<SpriteRenderer>().sprite.name; }

		static TextMesh text(string name) { return obj(name).GetComponent<TextMesh>(); }

		static SoundGame sound() { return GameObject.Find(TagsAndLayers.SOUND_CONTROLLER).GetComponent<SoundGame>(); }

		static Player player() { return GameController.instance.player; }

		[Fact]
		public void videoLetsTheLaunchScreenInWhenTheMovieEnds()
		{
			// The launch screen loads only after 100 + 60 frames of video.
			start("Video", "100");
			Assert.Equal("Video", Host.sceneName);
			play("60");
			Assert.Equal("Launch_Screen", Host.sceneName);
		}

		[Fact]
		public void storyShowsTheLoadingScreenThenLoadsLevel0()
		{
			start("Launch_Screen", "5", "1 return", "1");
			// Starting the story puts the loading wall at y 0 while still on the launch screen;
			// the level loads within 300 frames.
			Assert.Equal(0f, obj("LoadingScreenWall").transform.position.y);
			Assert.Equal("Launch_Screen", Host.sceneName);
			play("300");
			Assert.Equal("Level_0", Host.sceneName);
		}

		[Fact]
		public void menuIndexStaysWithinItsThreeOptions()
		{
			// Up from the first option stays on story mode, and three downs stop on the sound
			// option, the last of three. One up then selects the middle option, which loads
			// Survival_test.
			start("Launch_Screen", "5", "1 Vertical=1", "1");
			Assert.Equal("story_mode_over", sprite("StoryMode"));
			play("1 Vertical=-1", "1", "1 Vertical=-1", "1", "1 Vertical=-1", "1");
			Assert.Equal("sound_on_over", sprite("SoundOff"));
			Assert.Equal("story_mode", sprite("StoryMode"));
			play("1 Vertical=1", "1", "1 return", "300");
			Assert.Equal("Survival_test", Host.sceneName);
		}

		[Fact]
		public void soundOptionTogglesMute()
		{
			// Two downs reach the sound option. Return mutes, sets the listener volume to 0 and
			// shows the plain off sprite, and a second return restores volume 1.
			start("Launch_Screen", "5", "1 Vertical=-1", "1", "1 Vertical=-1", "1", "1 return");
			Assert.True(sound().mute);
			Assert.Equal(0f, AudioListener.volume);
			Assert.Equal("sound_off", sprite("SoundOff"));
			play("1", "1 return", "1", "1");
			Assert.False(sound().mute);
			Assert.Equal(1f, AudioListener.volume);
			Assert.Equal("sound_on_over", sprite("SoundOff"));
		}

		[Fact]
		public void mouseButtonsLoadTheirScenesAndResume()
		{
			// Clicks go to objects by name. In the level, return pauses with a time scale of 0,
			// and clicking Resume restores 1 and hides the menu.
			start("Launch_Screen", "5", "click StoryMode");
			Assert.Equal("Level_0", Host.sceneName);
			start("Launch_Screen", "5", "click BOSS BATTLE");
			Assert.Equal("BossBattle_test", Host.sceneName);
			start("Level_0", "5", "1 return", "1");
			Assert.Equal(0f, Time.timeScale);
			play("click Resume");
			Assert.Equal(1f, Time.timeScale);
			Assert.False(obj("PauseMenu").activeSelf);
		}

		[Fact]
		public void loadingCardFreezesTheLevelUntilAKey()
		{
			// After story mode, 300 frames of loading and 2 frames in the level, time is frozen
			// and input off while the loading card shows. A click changes nothing, a key unfreezes
			// time, and input and the tutorial come back 20 frames later.
			start("Launch_Screen", "5", "1 return", "300", "2");
			Assert.Equal("Level_0", Host.sceneName);
			Assert.Equal(0f, Time.timeScale);
			Assert.False(player().getInput());
			Assert.True(obj("ImageAfterTutorial").activeInHierarchy);
			Assert.False(obj("TutorialInGame").activeSelf);
			play("click nothing", "5");
			Assert.Equal(0f, Time.timeScale);
			play("1 a", "5");
			Assert.Equal(1f, Time.timeScale);
			Assert.False(player().getInput());
			play("20");
			Assert.True(player().getInput());
			Assert.Null(obj("LoadingScreenWall"));
			Assert.True(obj("TutorialInGame").activeSelf);
		}

		[Fact]
		public void pauseFreezesShowsGunpowderAndResumes()
		{
			start("Level_0", "5");
			// Green gunpowder is added before pausing, so the pause menu shows 1 of it and 0 of
			// black. Pausing also sets the volume to 0 and marks Resume in yellow.
			GameController.instance.inventory.AddItem(ItemManager.GUNPOWDER_GREEN);
			play("1 return", "1");
			Assert.Equal(0f, Time.timeScale);
			Assert.Equal(0f, AudioListener.volume);
			Assert.False(player().getInput());
			Assert.True(obj("PauseMenu").activeSelf);
			Assert.False(obj("TutorialInGame").activeSelf);
			Assert.Equal("1", text("Item_greengunpowder").text);
			Assert.Equal("0", text("Item_blackgunpowder").text);
			Assert.Equal(Color.yellow, text("Resume").color);
			play("1 return", "1");
			Assert.Equal(1f, Time.timeScale);
			Assert.True(player().getInput());
			Assert.False(obj("PauseMenu").activeSelf);
			Assert.True(obj("TutorialInGame").activeSelf);
		}

		[Fact]
		public void pauseSelectionStaysWithinItsFourOptions()
		{
			// Up from Resume keeps it selected at size 35. Four downs stop on Main Menu, the
			// fourth option, and Resume drops back to 30.
			start("Level_0", "5", "1 return", "1", "1 Vertical=1", "1");
			Assert.Equal(35, text("Resume").fontSize);
			for (int i = 0; i < 4; i++)
				play("1 Vertical=-1", "1");
			Assert.Equal(35, text("Main Menu").fontSize);
			Assert.Equal(Color.yellow, text("Main Menu").color);
			Assert.Equal(30, text("Resume").fontSize);
		}

		[Fact]
		public void pauseTutorialOpensAndAKeyClosesItTwice()
		{
			// One down selects the tutorial option. Return opens the box in place of the gunpowder
			// items and any key closes it, twice over.
			start("Level_0", "5", "1 return", "1", "1 Vertical=-1", "1");
			for (int i = 0; i < 2; i++)
			{
				play("1 return", "1");
				Assert.True(obj("TutorialBox").activeSelf);
				Assert.False(obj("ItemsGunPowder").activeSelf);
				play("1 a", "1");
				Assert.False(obj("TutorialBox").activeSelf);
				Assert.True(obj("ItemsGunPowder").activeSelf);
			}
			play("1 return", "1");
			// Sounds are drained after the third opening, so the last check covers only the return
			// that closes the box, which plays no pause sound.
			Host.takeSounds();
			play("1 return", "1");
			Assert.False(obj("TutorialBox").activeSelf);
			Assert.DoesNotContain("pause", Host.takeSounds());
		}

		[Fact]
		public void pauseSoundTogglesAndMainMenuGoesToTheLaunchScreen()
		{
			// Two downs and return mute from the pause menu. Main Menu then leads back to the
			// launch screen with time running and its sound option still off.
			start("Level_0", "5", "1 return", "1", "1 Vertical=-1", "1", "1 Vertical=-1", "1", "1 return", "1");
			Assert.True(sound().mute);
			Assert.Equal("Sound Off", text("SoundOff").text);
			play("1 Vertical=-1", "1", "1 return", "300");
			Assert.Equal("Launch_Screen", Host.sceneName);
			Assert.Equal(1f, Time.timeScale);
			Assert.Equal("sound_off", sprite("SoundOff"));
		}

		[Fact]
		public void soundControllerKeepsMuteAcrossLoadsAndLivesOnce()
		{
			// The game is muted on the launch screen and story mode is started: in the level
			// exactly one SoundGame exists and it is still muted.
			start("Launch_Screen", "5", "1 Vertical=-1", "1", "1 Vertical=-1", "1", "1 return", "1", "1 Vertical=1", "1", "1 Vertical=1", "1", "1 return", "300", "1 a", "20");
			Assert.Equal("Level_0", Host.sceneName);
			Assert.Single(Host.objects.FindAll(o => o.GetComponent<SoundGame>() != null));
			Assert.True(sound().mute);
			Assert.Equal(0f, AudioListener.volume);
		}
	}
}
