/*
 * Drives Day1 through the Game base class's typed commands and checks a working day from start to
 * end: the memo holding back the clock and belt, the detector's messages, the power-on self test,
 * scoring through Advance, message ageing, pause, and the end-of-day report and save. Each test
 * loads a level, mostly through StartDay, then alternates Play steps with asserts on named
 * objects. The waits between steps set the moment each assert looks at.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class DayTests : Game
{
	static Color Light(string name) { return Find("Computer1/" + name).renderer.material.color; }
	/// <summary>
	/// The texts of the messages now on display, in messagesOnDisplay's own order; the tests read
	/// the most recent one with Last().
	/// </summary>
	static string[] Shown() { return Get<MessageManager>("Messages").messagesOnDisplay.Select(m => m.message).ToArray(); }

	[Fact]
	public void TheClockAndTheBeltWaitForTheMemo()
	{
		Host.Load("Day1");
		Play("wait 2");
		Assert.Equal("05:30", Text("Clock"));
		Assert.Equal(0f, Find("Conveyor").transform.position.x);
		Assert.True(Get<AudioSource>("Ambience").isPlaying);
		// After OK, the same two seconds of play move the clock from 05:30 to 05:43 and remove the
		// Memo object.
		Play("at OK", "click", "wait 2");
		Assert.Null(Find("Memo"));
		Assert.Equal("05:43", Text("Clock"));
	}

	[Fact]
	public void TheBeltStopsAtTheStopperAndTheDetectorShowsTheComputersMessageOnce()
	{
		StartDay();
		Assert.Equal(0f, Find("Computer1").transform.position.x);
		Assert.True(Get<Conveyor>("Conveyor").Ready());
		Assert.True(Get<AudioSource>("Audio/Conveyor").volume < 0.1f);
		Assert.Equal("Computer1", Get<CurrentComputerDetector>("Detector").currentComputer.name);
		Assert.Equal(new[] { "Rush order: this customer has called twice already." }, Shown());
		Play("at Advance", "click", "wait 2");
		Assert.Equal(0f, Find("Computer2").transform.position.x);
		Assert.Equal("Computer2", Get<CurrentComputerDetector>("Detector").currentComputer.name);
		Assert.Equal(2, Shown().Length);
	}

	[Theory]
	[InlineData("PSU_450>PSU", "")]
	[InlineData("PSU_450>PSU", "!PSU_450>PSU")]
	[InlineData("CPU_2>CPU lock HEAT_SINK_0>HeatSink", "")]
	[InlineData("CPU_2>CPU", "!CPU_2>CPU")]
	[InlineData("Memory_Drop_0", "Memory_Drop_1")]
	[InlineData("MEMORY_4096>Memory_Drop_0", "Broken>Memory_Drop_0")]
	[InlineData("PSU_450>PSU", "PSU_450>PSU MEMORY_2048>Memory_Drop_2")]
	[InlineData("PSU_450>PSU", "PSU_450>PSU MEMORY_4096>Memory_Drop_1 MEMORY_2048>Memory_Drop_3")]
	[InlineData("GRAPHICS_450>PCIe_0", "")]
	[InlineData("GRAPHICS_450>PCIe_0", "!GRAPHICS_450>PCIe_0")]
	public void TheSelfTestStopsInTheErrorStateOnEachFaultAndPowersOff(string part, string fault)
	{
		StartDay();
		// Right.Replace edits one step of the correct build: an empty fault drops the step, a
		// leading ! fits a broken part, and Memory_Drop_1 moves the stick. A longer replacement
		// adds sticks, e.g. PSU_450>PSU becomes PSU_450>PSU MEMORY_2048>Memory_Drop_2.
		Assemble(Right.Replace(part, fault));
		Play("at Computer1/Power", "click", "wait 4.5");
		// 4.5 seconds after power-on, LED_0 or LED_3 must show the colour (1, 185/255, 0, 0);
		// either light satisfies the check.
		Assert.Contains(new Color(1, 185f / 255, 0, 0), new[] { Light("LED_0"), Light("LED_3") });
		Play("wait 3.5");
		Assert.Equal(Color.gray, Light("LED_0"));
		Assert.Equal(Color.gray, Light("Power"));
		Assert.Equal(0, Hand.GetCompletedComputers());
		// A faulty build never gets the heat sink frame (0.66666, 0), which a correct build shows
		// as soon as Power is clicked.
		Assert.NotEqual(new Vector2(0.66666f, 0), Offset("Computer1/HeatSink"));
	}

	[Fact]
	public void APassedTestOfTheRightBuildMovesTheBeltOnStageByStage()
	{
		StartDay();
		Assemble(Right);
		Play("at Computer1/Power", "click");
		Assert.Equal(new Vector2(0.66666f, 0), Offset("Computer1/HeatSink"));
		Assert.True(Get<AudioSource>("ComputerBoot").isPlaying);
		// From power-on: at 1.75 s Power and LED_3 match LED_0, at 2.6 s only LED_3 is green, at
		// 5.2 s LED_0 is green too, the computer is counted and the belt moves.
		Play("wait 1.75");
		Assert.Equal(Light("LED_0"), Light("Power"));
		Assert.Equal(Light("LED_0"), Light("LED_3"));
		Play("wait 0.85");
		Assert.Equal(Color.green, Light("LED_3"));
		Assert.NotEqual(Color.green, Light("LED_0"));
		Play("wait 2.6");
		Assert.Equal(Color.green, Light("LED_0"));
		Assert.Equal(1, Hand.GetCompletedComputers());
		Assert.Equal(0, Hand.GetComputersWithErrors());
		Assert.True(Get<Conveyor>("Conveyor").IsMoving());
	}

	/// <summary>
	/// The last case removes the lock click and the heat sink step with the space before them, so
	/// the remaining steps still split cleanly; problem texts must match exactly, trailing space
	/// and line break included.
	/// </summary>
	[Theory]
	[InlineData("MEMORY_4096", "MEMORY_2048", "Installed RAM does not match \r\nexpected amount. ")]
	[InlineData("GRAPHICS_450", "GRAPHICS_350", "Incorrect Video ")]
	[InlineData("CPU_2", "CPU_4", "Incorrect CPU ")]
	[InlineData(" lock HEAT_SINK_0>HeatSink", "", "No HeatSink Installed ")]
	public void APassedTestOfAWrongBuildShowsTheFirstProblemAndScoresNothing(string part, string wrong, string problem)
	{
		StartDay();
		Assemble(Right.Replace(part, wrong));
		Play("at Computer1/Power", "click", "wait 6");
		Assert.Equal(problem, Shown().Last());
		Assert.Equal(0, Hand.GetCompletedComputers());
		Assert.True(Get<Conveyor>("Conveyor").Ready());
		Play("at Computer1/Power", "click", "wait 6");
		Assert.Equal(3, Shown().Length);
	}

	[Fact]
	public void AdvanceScoresTheCurrentComputerAndMovesTheBeltOn()
	{
		StartDay();
		Play("at Advance", "click");
		Assert.Equal(1, Hand.GetComputersWithErrors());
		Assert.Equal("Incorrect Computers: 1", Text("Hand/Status"));
		Assert.Contains(Shown().Last(), new[] { "That one came back from QA.", "A customer called about that one." });
		// The cursor is still on Advance. This second click must not score another computer. The
		// completed count includes the computer with errors, since it reaches 2 below while errors
		// stay at 1.
		Play("click");
		Assert.Equal(1, Hand.GetCompletedComputers());
		Play("wait 2");
		// This matches Computer2's clipboard: iCore 4 with heat sink, two 4096 sticks for 8 GB,
		// the 650 card and a 450 W PSU, in slots other than Right's.
		Assemble("CPU_4>CPU lock HEAT_SINK_0>HeatSink MEMORY_4096>Memory_Drop_0 MEMORY_4096>Memory_Drop_2 GRAPHICS_650>PCIe_1 PSU_450>PSU", "Computer2");
		Play("at Advance", "click");
		Assert.Equal(2, Hand.GetCompletedComputers());
		Assert.Equal(1, Hand.GetComputersWithErrors());
	}

	[Fact]
	public void MessagesComeAtTheirTimeStackDownAndAgeWhileTheClockRuns()
	{
		StartDay();
		Play("at Advance", "click", "wait 0.1");
		Message[] shown = Get<MessageManager>("Messages").messagesOnDisplay.ToArray();
		Assert.Equal(8f, shown[0].transform.position.y);
		Assert.Equal(6f, shown[1].transform.position.y);
		Play("wait 8.5");
		Assert.Equal(2, Shown().Length);
		// The first message expires between the 8.6 and 9.6 second checks, and the remaining one
		// moves up into the y 8 place.
		Play("wait 1");
		Assert.Single(Shown());
		Assert.Equal(8f, shown[1].transform.position.y);
		Play("wait 3.5");
		Assert.Equal("Morning! The coffee machine is broken again.", Shown().Last());
	}

	[Fact]
	public void PauseStopsTheDayUntilResumedAndItsMenuMutesOrLeaves()
	{
		Host.Load("Day1");
		Play("at Pause", "click");
		Assert.Equal(51f, Find("PauseMenu").transform.position.y);
		// Advance first puts a message on display, so Peek below has a timeToLive to compare while
		// paused.
		Play("at OK", "click", "wait 1", "at Advance", "click", "at Pause", "click");
		Assert.Equal(0f, Find("PauseMenu").transform.position.y);
		string clock = Text("Clock");
		float belt = Find("Conveyor").transform.position.x, life = Get<MessageManager>("Messages").messagesOnDisplay.Peek().timeToLive;
		Play("wait 2");
		Assert.Equal(clock, Text("Clock"));
		Assert.Equal(belt, Find("Conveyor").transform.position.x);
		Assert.Equal(life, Get<MessageManager>("Messages").messagesOnDisplay.Peek().timeToLive);
		Play("at Resume", "click", "wait 1");
		Assert.Equal(51f, Find("PauseMenu").transform.position.y);
		Assert.NotEqual(clock, Text("Clock"));
		Play("at Pause", "click", "at Mute", "click");
		Assert.All(Find("Audio").GetComponentsInChildren<AudioSource>(), s => Assert.True(s.mute));
		Play("click");
		Assert.All(Find("Audio").GetComponentsInChildren<AudioSource>(), s => Assert.False(s.mute));
		Play("at PauseMenu/Quit", "click");
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	static void EndDay()
	{
		// Sets the timer to 18:29 so one second of play reaches 18:30, where the day ends, the
		// report shows at y 0 and the clock stops.
		Get<Timer>("Timer").inGameHour = 18;
		Get<Timer>("Timer").inGameMinute = 29;
		Play("wait 1");
	}

	[Fact]
	public void AtTheEndOfDayAFailedDayIsPlayedAgainAndAPassedOneIsSavedAndGoesOn()
	{
		StartDay();
		EndDay();
		Assert.Equal(0f, Find("Report").transform.position.y);
		Assert.Equal("18:30", Text("Clock"));
		Assert.True(Get<AudioSource>("Ambience").isPlaying);
		Assert.False(Get<AudioSource>("Audio/Conveyor").isPlaying);
		Assert.Equal("0", Text("txtComputersComplete"));
		Assert.Equal("1", Text("txtCorrectComputersNeeded"));
		Assert.False(File.Exists("player.dat"));
		Play("wait 1");
		Assert.Equal("18:30", Text("Clock"));
		Play("at Next", "click");
		Assert.Equal("Day1", Application.loadedLevelName);
		Assert.Equal(40f, Find("Report").transform.position.y);
		Play("at OK", "click", "wait 1");
		Assemble(Right);
		Play("at Advance", "click");
		EndDay();
		Assert.Equal("1", Text("txtComputersCorrect"));
		Assert.Equal("0", Text("txtComputerswithErrors"));
		// One correct computer and no mistakes give 1 - 1.5 × 0 = 1 against a previous best of 0,
		// and the save now records Day1 as completed.
		Assert.Equal("1", Text("txtScore"));
		Assert.Equal("0", Text("txtPrevBest"));
		Assert.Equal(1, PlayerProgress.Load("player.dat").GetHighestLevelCompleted());
		Play("at Next", "click");
		Assert.Equal("Day2", Application.loadedLevelName);
	}

	[Theory]
	[InlineData(4, 0, "Sorry kid")]
	[InlineData(12, 7, "Not a bad result")]
	[InlineData(10, 0, "Fantastic work")]
	public void TheReportTextFollowsTheCorrectComputers(int completed, int mistakes, string text)
	{
		StartDay();
		// Setting the hand's totals directly skips building. The correct count is completed minus
		// mistakes: 12 - 7 = 5 gives Not a bad result, 10 - 0 = 10 Fantastic work, 4 Sorry kid.
		Hand.totalComputersCompleted = completed;
		Hand.daysMistakes = mistakes;
		EndDay();
		Assert.StartsWith(text, Text("txtEndReport"));
		Assert.Equal((completed - mistakes).ToString(), Text("txtComputersCorrect"));
	}
}
