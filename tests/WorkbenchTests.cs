/*
 * Works the Day1 bench by hand: bins and their shelf, carrying and turning a part, fitting parts
 * into Computer1's slots, the CPU lock, the trash, the clipboards, the manual, the menus and
 * sprite buttons. Many checks read a material's _MainTex offset to tell which state is drawn.
 */
using UnityEngine;
using Xunit;

public class WorkbenchTests : Game
{

	[Fact]
	public void BinsHandOutPartsAndTheShelfGivesPlacedPartsBackFirstPlacedFirst()
	{
		StartDay();
		Play("at Bin_Broken", "click");
		GameObject first = Hand.currentPartInHand;
		Assert.True(Hand.currentPCPartInHand.isBroken);
		// With a part in hand, Bin_CPU_2 keeps it in hand. The memory bin takes the held part and
		// frees the hand, and a later click there returns the earliest part placed, still turned
		// 90 degrees.
		Play("at Bin_CPU_2", "click");
		Assert.Same(first, Hand.currentPartInHand);
		Play("right", "at Bin_MEMORY_4096", "click");
		Assert.True(Hand.PickupAllowed());
		Play("at Bin_Broken", "click", "at Bin_MEMORY_4096", "click", "click");
		Assert.Same(first, Hand.currentPartInHand);
		Assert.Equal(90, Hand.currentPCPartInHand.rotationDegrees);
		Play("at Trash", "click", "at Bin_MEMORY_4096", "click", "at Trash", "click", "at Bin_MEMORY_4096", "click");
		Assert.False(Hand.currentPCPartInHand.isBroken);
		Assert.Equal(4096, Hand.currentPCPartInHand.size);
	}

	[Fact]
	public void ACarriedPartFollowsTheMouseTurnsAboutItAndIsLeftOnTheTable()
	{
		StartDay();
		Play("at Bin_PSU_450", "click", "move -14 -4");
		GameObject part = Hand.currentPartInHand;
		Assert.Equal(-14f, part.transform.position.x);
		Play("right", "right", "right");
		Assert.Equal(270, part.GetComponent<PCPart>().rotationDegrees);
		// A fourth right turn wraps 270 back to 0. The click sets the part down at z 7 with its
		// collider on, and the next click picks up the same part.
		Play("right", "click");
		Assert.Equal(0, part.GetComponent<PCPart>().rotationDegrees);
		Assert.True(Hand.PickupAllowed());
		Assert.Equal(7f, part.transform.position.z);
		Assert.True(part.collider.enabled);
		Play("click");
		Assert.Same(part, Hand.currentPartInHand);
	}

	[Fact]
	public void ASlotTakesOnlyAMatchingPartAtItsAngleAndGivesItBack()
	{
		StartDay();
		// Memory dropped on the PSU slot stays in hand, and Memory_Drop_0 refuses it unturned.
		// After one right turn the slot takes it, hiding the stick and showing frame (0.5, 0).
		Assemble("MEMORY_2048>PSU");
		Play("at Computer1/Memory_Drop_0", "click");
		Assert.False(Get<PartInterface>("Computer1/Memory_Drop_0").IsPartInstalled());
		Play("right", "at Computer1/Memory_Drop_0", "click");
		GameObject stick = Get<PartInterface>("Computer1/Memory_Drop_0").installedGOPart;
		Assert.False(stick.renderer.enabled);
		Assert.Equal(new Vector2(0.5f, 0), Offset("Computer1/Memory_Drop_0"));
		Play("click");
		Assert.Same(stick, Hand.currentPartInHand);
		Assert.Equal(90, Hand.currentPCPartInHand.rotationDegrees);
		Assert.True(stick.renderer.enabled);
		Assert.Equal(new Vector2(0, 0), Offset("Computer1/Memory_Drop_0"));
		Play("at Trash", "click");
		// A CPU_6 put on the CPU slot after CPU_2 ends up installed, shown at (0.75, 0).
		Assemble("GRAPHICS_650>PCIe_0 CPU_2>CPU CPU_6>CPU");
		Assert.Equal(new Vector2(0.5f, 0.25f), Offset("Computer1/PCIe_0"));
		Assert.Equal(6, Get<PartInterface>("Computer1/CPU").installedGOPart.GetComponent<PCPart>().size);
		Assert.Equal(new Vector2(0.75f, 0), Offset("Computer1/CPU"));
	}

	[Fact]
	public void TheCpuLockTurnsOnlyWithACpuInAndNoHeatSink()
	{
		StartDay();
		CPULock cpuLock = Get<CPULock>("Computer1/CPULock");
		// Without a CPU, a click leaves the lock open. With CPU_4 in, one click locks it and makes
		// the heat sink clickable, and a second unlocks it, frame (0, 0.5).
		Play("at Computer1/CPULock", "click");
		Assert.False(cpuLock.locked);
		Assemble("CPU_4>CPU lock");
		Assert.True(Find("Computer1/HeatSink").collider.enabled);
		Play("click");
		Assert.False(Find("Computer1/HeatSink").collider.enabled);
		Assert.Equal(new Vector2(0, 0.5f), Offset("Computer1/CPULock"));
		// Once a heat sink is fitted, the last click cannot unlock it.
		Assemble("lock HEAT_SINK_0>HeatSink lock");
		Assert.True(cpuLock.locked);
		Assert.Equal(new Vector2(0, 0), Offset("Computer1/CPULock"));
		Assert.Equal(new Vector2(0.33333f, 0), Offset("Computer1/HeatSink"));
	}

	[Fact]
	public void TheTrashHidesPartsAndCountsTheWorkingOnes()
	{
		StartDay();
		Play("at Bin_GRAPHICS_350", "click");
		GameObject card = Hand.currentPartInHand;
		Play("at Trash", "click", "at Bin_Broken", "click", "at Trash", "click");
		Assert.False(card.renderer.enabled);
		Assert.True(Hand.PickupAllowed());
		// Only the graphics card counts as a good part discarded; the broken one is trashed
		// uncounted.
		Assert.Equal(1, Get<TrashPartReciever>("Trash").getGoodPartsDiscarded());
	}

	[Fact]
	public void EachClipboardShowsItsComputersOrder()
	{
		StartDay();
		Assert.Equal("iCore 4 w/ HeatSink", Text("Computer2/Clipboard/txtCPU"));
		Assert.Equal("8 GB DDR 3", Text("Computer2/Clipboard/txtRAM"));
		Assert.Equal("CellTex XT650", Text("Computer2/Clipboard/txtVideo"));
		Assert.Equal("VX-1101", Text("Computer2/Clipboard/txtSerial"));
		Assert.Equal("450 Watt PSU", Text("Computer2/Clipboard/txtPSU"));
	}

	[Fact]
	public void TheManualTabSlidesInOpensTheManualWhosePagesTurnAndCloses()
	{
		StartDay();
		Play("at ManualTab", "wait 0.5");
		// Hovering slides the tab out to x -19.5. It stays there half a second after the cursor
		// leaves and is back at -21 a second later.
		Assert.Equal(-19.5f, Find("ManualTab").transform.position.x);
		Play("move 0 -12", "wait 0.5");
		Assert.Equal(-19.5f, Find("ManualTab").transform.position.x);
		Play("wait 1");
		Assert.Equal(-21f, Find("ManualTab").transform.position.x);
		Play("at ManualTab", "click");
		Assert.False(Find("ManualTab").renderer.enabled);
		// Left of the manual's centre turns back, right turns forward. Seven forward clicks leave
		// currentPage at 5, and one back shows frame 4, offset 0.1666 × 4.
		Play("at Manual -2 0", "click", "at Manual 2 0");
		for (int i = 0; i < 7; i++) Play("click");
		Assert.Equal(5, Get<Manual>("Manual").currentPage);
		Play("at Manual -2 0", "click");
		Assert.Equal(new Vector2(0.1666f * 4, 0), Offset("Manual"));
		Play("at Manual/Close", "click");
		Assert.Equal(40f, Find("Manual").transform.position.x);
		Assert.True(Find("ManualTab").renderer.enabled);
	}

	[Fact]
	public void TheMenuBarKeepsOneMenuOpen()
	{
		StartDay();
		CollapsingMenu game = Get<CollapsingMenu>("GameMenu"), help = Get<CollapsingMenu>("HelpMenu");
		Play("at GameMenu", "click");
		Assert.True(game.IsOpenedOrOpening());
		Play("wait 1");
		Assert.Equal(9.5f, game.transform.position.y);
		// Hovering HelpMenu while GameMenu is open opens it and returns GameMenu to y 11.5;
		// clicking HelpMenu then closes it.
		Play("at HelpMenu", "wait 1");
		Assert.True(help.IsOpenedOrOpening());
		Assert.Equal(11.5f, game.transform.position.y);
		Play("at HelpMenu", "click", "wait 1");
		Assert.False(help.IsOpenedOrOpening());
		Assert.Equal(11.5f, help.transform.position.y);
	}

	[Fact]
	public void SpriteButtonsShowTheirFramesAndADisabledOneStaysGrey()
	{
		StartDay();
		Play("at Hold");
		// Hovered shows y 0.334, just clicked 0, and cursor moved off 0.667. A LevelSelect button
		// disabled for lack of progress stays grey at frame 0 and ignores hovering.
		Assert.Equal(new Vector2(0, 0.334f), Offset("Hold"));
		Play("click");
		Assert.Equal(new Vector2(0, 0), Offset("Hold"));
		Assert.True(Get<AudioSource>("SpriteButtonClick").isPlaying);
		Play("move 0 -12");
		Assert.Equal(new Vector2(0, 0.667f), Offset("Hold"));
		Host.Load("MainMenu");
		Play("at LevelSelect");
		Assert.Equal(Color.gray, Find("LevelSelect").renderer.material.color);
		Assert.Equal(new Vector2(0, 0), Offset("LevelSelect"));
		Assert.False(Get<SpriteButton>("LevelSelect").IsMouseOver());
	}
}
