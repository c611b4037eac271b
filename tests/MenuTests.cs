/*
 * Checks the splash and main menu: the splash timing, the values seeded into PlayerPrefs on a
 * first run, their survival on later runs, the music and sound toggles, and the audio root that is
 * kept across scenes. Play.Start wipes PlayerPrefs and routes Console output into Play.Log, where
 * scene loads appear as "scene" lines. One test restarts Host without Play.Start, so the
 * PlayerPrefs.txt file in the tests' own folder carries over.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
	[Fact]
	public void SplashPlaysItsTriggerAndThreeSoundsThenOpensTheMenu()
	{
		Play.Start();
		GameObject splash = Play.Find("Splash");
		Play.Do("wait 1");
		Assert.Equal(new[] { "Splash" }, splash.GetComponent<Animator>().triggers);
		Assert.Equal(3, splash.GetComponent<AudioSource>().plays);
		// The menu must not have loaded at 2.2 s but must have by 2.4 s.
		Play.Do("wait 1.2");
		Assert.DoesNotContain("scene Menu", Play.Log.ToString());
		Play.Do("wait 0.2");
		Assert.Contains("scene Menu", Play.Log.ToString());
	}

	[Fact]
	public void FirstRunSeedsSettingsAndUnitsThenPlayOpensLevelsAndStoreTheStore()
	{
		Play.Start();
		Play.Do("wait 2.4");
		// With no First key saved, the menu seeds Music and Sound as on and these unit stats.
		Assert.Equal(new[] { 1, 1, 10, 12, 16, 20 }, new[] { "Music", "Sound", "Unit1_HP", "Unit2_HP", "Unit3_HP", "Unit4_HP" }.Select(k => PlayerPrefs.GetInt(k)));
		Assert.Equal(new[] { 3f, 4f, 3f, 4f }, new[] { "Unit1_RATE", "Unit2_RATE", "Unit3_RATE", "Unit4_RATE" }.Select(k => PlayerPrefs.GetFloat(k)));
		Play.Do("click Play");
		// Play loads the Levels scene after a short delay, not on the click itself.
		Assert.DoesNotContain("scene Levels", Play.Log.ToString());
		Play.Do("wait 0.1");
		Assert.Contains("scene Levels", Play.Log.ToString());
		Play.Do("click Back", "wait 0.1", "click Store");
		Assert.Contains("scene Store", Play.Log.ToString());
	}

	[Fact]
	public void ALaterRunKeepsTheSavedSettingsAndStats()
	{
		// First set to 1 skips seeding, so the saved zeros and Unit1_HP 15 remain.
		Play.Start(("First", 1), ("Music", 0), ("Sound", 0), ("Unit1_HP", 15));
		Play.Do("wait 2.5");
		Assert.Equal(0, PlayerPrefs.GetInt("Music"));
		Assert.Equal(15, PlayerPrefs.GetInt("Unit1_HP"));
		Assert.True(Play.Get<Image>("MusicOff").enabled);
		Assert.False(Play.Get<Image>("Music").enabled);
		Assert.True(Play.Get<Image>("SoundOff").enabled);
		Assert.False(Play.Get<AudioSource>("MusicManager").isPlaying);
	}

	[Fact]
	public void ASecondStartGoesOnWithTheSavedFileAndLinesWrittenInItByHand()
	{
		Play.Start();
		Play.Do("wait 2.5", "click Music");
		// An added line in the file's "int key value" form is read on the next start: Level 18
		// opens level 19 but not 20.
		File.AppendAllText("PlayerPrefs.txt", "int Level 18\n");
		// Host is restarted without wiping PlayerPrefs, so Music, turned off by the click above,
		// must still be 0.
		Host.Start();
		Play.Do("wait 2.5", "click Play", "wait 0.2");
		Assert.Equal(0, PlayerPrefs.GetInt("Music"));
		Assert.True(Play.Get<Button>("19").interactable);
		Assert.False(Play.Get<Button>("20").interactable);
	}

	[Fact]
	public void TogglesFlipTheSavedValuesIconsMusicAndEffects()
	{
		Play.Start();
		Play.Do("wait 2.5");
		AudioSource music = Play.Get<AudioSource>("MusicManager"), effects = Play.Get<AudioSource>("SoundManager");
		Assert.True(music.isPlaying);
		Play.Do("click Music", "wait 0.1");
		Assert.Equal(0, PlayerPrefs.GetInt("Music"));
		Assert.True(Play.Get<Image>("MusicOff").enabled);
		Assert.False(Play.Get<Image>("Music").enabled);
		Assert.False(music.isPlaying);
		Play.Do("click Music", "wait 0.1");
		Assert.Equal(1, PlayerPrefs.GetInt("Music"));
		Assert.False(Play.Get<Image>("MusicOff").enabled);
		Assert.True(music.isPlaying);

		Play.Do("click Sound", "wait 0.1");
		Assert.Equal(0, PlayerPrefs.GetInt("Sound"));
		Assert.True(Play.Get<Image>("SoundOff").enabled);
		// With Sound off, clicking Music plays no effect; once Sound is back on, the same click
		// plays exactly one.
		int plays = effects.plays;
		Play.Do("click Music");
		Assert.Equal(plays, effects.plays);
		Play.Do("click Sound", "wait 0.1", "click Music");
		Assert.Equal(plays + 1, effects.plays);
	}

	[Fact]
	public void TheAudioRootSurvivesSceneChangesAndASecondCopyIsRemoved()
	{
		Play.Start();
		Play.Do("wait 2.5");
		GameObject root = Play.Find("S&M");
		Play.Do("click Store", "wait 0.1");
		Assert.Same(root, Play.Find("S&M"));
		Play.Do("click Back", "wait 0.1");
		// After going to the Store and back, the menu's new copy of S&M is removed, leaving the
		// first one.
		Assert.Equal(1, Play.Count("S&M"));
		Assert.Same(root, Play.Find("S&M"));
		Assert.Contains(Play.Get<AudioSource>("MusicManager").clip, Play.Get<MusicManager>("MusicManager").musics);
	}
}
