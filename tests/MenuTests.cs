/*
 * Checks the menu levels: the scene each main menu button loads, how saved progress opens level
 * select and its days, the credits' fade and scroll, and that one Audio object carries over from
 * menu to day. Saved writes player.dat into the test's own folder before a level reads it.
 */
using UnityEngine;
using Xunit;

public class MenuTests : Game
{
	static void Saved(params int[] days)
	{
		PlayerProgress p = new PlayerProgress();
		// Each day is saved as 5 computers with no mistakes, a passing score of 5.
		foreach (int day in days) p.CompleteLevel(day, 5, 0);
		PlayerProgress.Save("player.dat", p);
	}

	[Fact]
	public void MainMenuButtonsLoadTheirLevelsAndLevelSelectOpensOnlyWithSavedProgress()
	{
		Host.Load("MainMenu");
		Play("at LevelSelect", "click");
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Play("at Start", "click");
		Assert.Equal("Day1", Application.loadedLevelName);
		Host.Load("MainMenu");
		Play("at About", "click");
		Assert.Equal("About", Application.loadedLevelName);
		Host.Load("MainMenu");
		Play("at Quit", "click");
		Assert.True(Engine.quit);
		Saved(1);
		Host.Load("MainMenu");
		Play("at LevelSelect", "click");
		Assert.Equal("LevelSelect", Application.loadedLevelName);
	}

	[Fact]
	public void LevelSelectOpensTheDaysUpToTheOneAfterTheHighestCompleted()
	{
		// With days 1 and 2 saved, Day3 is the last day open, and clicking the disabled Day4 loads
		// nothing.
		Saved(1, 2);
		Host.Load("LevelSelect");
		Assert.False(Get<SpriteButton>("Day3").disabled);
		Assert.True(Get<SpriteButton>("Day4").disabled);
		Play("at Day4", "click");
		Assert.Equal("LevelSelect", Application.loadedLevelName);
		Play("at Day3", "click");
		Assert.Equal("Day3", Application.loadedLevelName);
		Assert.Equal(3, Get<EndOfDayReport>("Report").thisLevelNumber);
		Host.Load("LevelSelect");
		Play("at Back", "click");
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void CreditsFadeThenScrollAndAClickOrEscapeGoesBack()
	{
		Host.Load("About");
		Play("wait 0.4");
		// At 0.4 seconds the fade is partway, alpha between 0.05 and 0.5, and the credits have not
		// yet left y -10.
		Assert.InRange(Find("Fade").renderer.material.color.a, 0.05f, 0.5f);
		Assert.Equal(-10f, Find("Credits").transform.position.y);
		Play("wait 1");
		Assert.True(Find("Credits").transform.position.y > -10);
		Play("key Escape");
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Host.Load("About");
		Play("click");
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void MusicPlaysInMenusAmbienceInADayAndOneAudioObjectLasts()
	{
		Host.Load("MainMenu");
		AudioSource music = Get<AudioSource>("Audio/Music"), ambience = Get<AudioSource>("Audio/Ambience");
		Assert.True(music.isPlaying);
		Assert.False(ambience.isPlaying);
		Play("at Start", "click", "wait 0.1");
		Assert.True(Get<AudioSource>("Audio/SpriteButtonClick").isPlaying);
		// Loading Day1 keeps the same Audio object and AudioSource, switching from music to
		// ambience, and leaves exactly one object named Audio.
		Assert.Same(ambience, Get<AudioSource>("Audio/Ambience"));
		Assert.True(ambience.isPlaying);
		Assert.False(music.isPlaying);
		Assert.Equal(1, Count("Audio"));
	}
}
