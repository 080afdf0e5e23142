// The levels that the scripts load by name, built in code from the scripts' own classes in place of
// the engine's scene files. Art is left out: every object that shows is a blank sprite.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class Levels
{
	public static void Register()
	{
		Level("MainMenu", BuildMainMenu);
		Level("LevelSelect", BuildLevelSelect);
		Level("About", BuildAbout);
		for (int d = 1; d <= 10; d++)
		{
			int day = d;
			Level("Day" + day, () => BuildDay(day));
		}
	}

	static void Level(string name, Action build)
	{
		Engine.RegisterLevel(name, () =>
		{
			Console.WriteLine("level: " + name);
			Audio();
			build();
		});
	}

	static GameObject Make(string name, GameObject parent, float x, float y, float z)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent == null ? null : parent.transform;
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	// A blank sprite that the mouse can reach.
	static GameObject Sprite(string name, GameObject parent, float x, float y, float z, float width, float height)
	{
		GameObject go = Make(name, parent, x, y, z);
		go.AddComponent<Renderer>();
		go.AddComponent<Collider>().size = new Vector3(width, height, 1);
		return go;
	}

	static TextMesh Text(string name, GameObject parent, float x, float y, string text = "")
	{
		TextMesh mesh = Make(name, parent, x, y, -0.1f).AddComponent<TextMesh>();
		mesh.text = text;
		return mesh;
	}

	static SpriteButton Button(string name, GameObject parent, float x, float y, int index, bool disabled = false)
	{
		SpriteButton button = Sprite(name, parent, x, y, -1, 5, 1.5f).AddComponent<SpriteButton>();
		button.buttonIndex = index;
		button.disabled = disabled;
		return button;
	}

	// The persistent audio object, made first so that its Awake comes before the others'.
	static void Audio()
	{
		GameObject audio = Make("Audio", null, 0, 100, 50);
		audio.AddComponent<AudioController>();
		audio.AddComponent<MyUnitySingleton>();
		foreach (string name in new[] { "Music", "Ambience", "ComputerBoot", "Conveyor", "SpriteButtonClick" })
			Make(name, audio, 0, 0, 0).AddComponent<AudioSource>();
	}

	static void BuildMainMenu()
	{
		GameObject menu = Make("MainMenu", null, 0, 0, 5);
		menu.AddComponent<MainMenu>();
		string[] names = { "Start", "LevelSelect", "About", "Quit" };
		for (int i = 0; i < names.Length; i++) Button(names[i], menu, 0, 3 - 2 * i, i, i == 1);
	}

	static void BuildLevelSelect()
	{
		GameObject select = Make("LevelSelect", null, 0, 0, 5);
		select.AddComponent<LevelSelect>();
		for (int i = 0; i < 10; i++) Button("Day" + (i + 1), select, -5 + 10 * (i / 5), 4 - 2 * (i % 5), i, true);
		Button("Back", select, 0, -7, 10);
	}

	static void BuildAbout()
	{
		GameObject credits = Make("Credits", null, 0, -10, 6);
		Text("Text", credits, 0, 0, "Credits");
		ScrollUp scroll = credits.AddComponent<ScrollUp>();
		scroll.finalPosition = 10;
		GameObject fade = Make("Fade", null, 0, 0, 1);
		fade.AddComponent<Renderer>();
		fade.AddComponent<FadeOut>().scrollable = scroll;
		Make("About", null, 0, 0, 5).AddComponent<About>();
	}

	static Message MessagePrefab(string name, string text, int displayTime = 0)
	{
		// Turned to face the camera as the manager turns the copies it makes; its depth is its height.
		GameObject go = Sprite(name, null, 0, 0, 0, 8, 2);
		go.transform.Rotate(new Vector3(90, 180, 0));
		go.collider.size = new Vector3(8, 2, 2);
		Text("Text", go, 0, 0);
		Message message = go.AddComponent<Message>();
		message.message = text;
		message.displayTime = displayTime;
		message.timeToLive = 10;
		Engine.MakePrefab(go);
		return message;
	}

	static GameObject PartPrefab(PCPartTypes type, int size, bool broken, float width, float height)
	{
		GameObject go = Sprite("Part_" + type + "_" + size, null, 0, 0, 0, width, height);
		PCPart part = go.AddComponent<PCPart>();
		part.type = type;
		part.size = size;
		part.isBroken = broken;
		Engine.MakePrefab(go);
		return go;
	}

	static PartInterface Slot(string name, GameObject computer, PCPartTypes type, float x, float y, float z, float width, float height, int angle = 0)
	{
		PartInterface slot = Sprite(name, computer, x, y, z, width, height).AddComponent<PartInterface>();
		slot.type = type;
		slot.installableAngle = angle;
		return slot;
	}

	static void BuildDay(int day)
	{
		GameObject clock = Make("Timer", null, 0, 11, 5);
		Text("Clock", clock, 0, 0);
		clock.AddComponent<Timer>().realMinutesInDay = 2;

		GameObject memo = Make("Memo", null, 0, 0, -5);
		memo.AddComponent<Renderer>();
		Text("Text", memo, 0, 2, "Day " + day + ": build each computer as its clipboard says.");
		Button("OK", memo, 0, -3, 0);
		memo.AddComponent<StartOfDayMemo>();

		GameObject messages = Sprite("Messages", null, 14, 4, 6, 10, 12);
		messages.AddComponent<MessageManager>().messages = new List<Message> {
			MessagePrefab("Msg_0700", "Morning! The coffee machine is broken again.", 700),
			MessagePrefab("Msg_1200", "Lunch is at your station today.", 1200),
			MessagePrefab("Msg_1600", "Two more hours. Keep the line moving.", 1600) };

		GameObject hand = Make("Hand", null, 0, -11, 5);
		Text("Status", hand, 0, 0);
		PlayerHand player = hand.AddComponent<PlayerHand>();
		player.positiveResponses = new[] { MessagePrefab("Msg_Good_0", "Nice work on that one!"), MessagePrefab("Msg_Good_1", "The boss is pleased.") };
		player.negativeResponses = new[] { MessagePrefab("Msg_Bad_0", "That one came back from QA."), MessagePrefab("Msg_Bad_1", "A customer called about that one.") };

		// The belt carries the computers; each stops centred where its left side meets the stopper.
		GameObject belt = Make("Conveyor", null, 0, 2, 5);
		Make("Beacon", belt, 0, 8, -1).AddComponent<Light>();
		Conveyor conveyor = belt.AddComponent<Conveyor>();
		conveyor.moveSpeed = 0.5f;
		conveyor.moveAmt = 16;
		conveyor.flashingLightEnabled = true;
		Message rush = MessagePrefab("Msg_Rush", "Rush order: this customer has called twice already.");
		Message blank = MessagePrefab("Msg_Blank", string.Empty);
		for (int i = 0; i < 12; i++) BuildComputer(belt, i, day, i == 0 ? rush : blank);
		Sprite("Stopper", null, -5, 2, 5, 0.2f, 1).AddComponent<StopConveyor>();

		GameObject box = Make("ControlBox", null, -6, -5, 5);
		Button("Advance", box, 0, 1, 0);
		Button("Hold", box, 0, -1, 1);
		Sprite("Detector", box, 1, 7, 0, 0.2f, 1).AddComponent<CurrentComputerDetector>();
		box.AddComponent<ConveyorControlBox>();

		float x = -18;
		foreach (GameObject prefab in new[] {
			PartPrefab(PCPartTypes.CPU, 2, false, 1.5f, 1.5f), PartPrefab(PCPartTypes.CPU, 4, false, 1.5f, 1.5f),
			PartPrefab(PCPartTypes.CPU, 6, false, 1.5f, 1.5f), PartPrefab(PCPartTypes.MEMORY, 2048, false, 2.5f, 0.5f),
			PartPrefab(PCPartTypes.MEMORY, 4096, false, 2.5f, 0.5f), PartPrefab(PCPartTypes.GRAPHICS, 350, false, 4, 0.7f),
			PartPrefab(PCPartTypes.GRAPHICS, 450, false, 4, 0.7f), PartPrefab(PCPartTypes.GRAPHICS, 650, false, 4, 0.7f),
			PartPrefab(PCPartTypes.GRAPHICS, 850, false, 4, 0.7f), PartPrefab(PCPartTypes.PSU, 450, false, 2, 2),
			PartPrefab(PCPartTypes.HEAT_SINK, 0, false, 1.8f, 1.8f) })
		{
			PartGenerator bin = Sprite("Bin_" + prefab.name.Substring(5), null, x, -8.5f, 5, 2.2f, 2.2f).AddComponent<PartGenerator>();
			bin.prefabPart = prefab;
			bin.allowPlacingOnTop = prefab.name == "Part_MEMORY_4096";
			x += 2.6f;
		}
		Sprite("Bin_Broken", null, x, -8.5f, 5, 2.2f, 2.2f).AddComponent<PartGenerator>().prefabPart = PartPrefab(PCPartTypes.MEMORY, 4096, true, 2.5f, 0.5f);

		Sprite("Table", null, -14, -4.5f, 8, 8, 3).AddComponent<PartDropArea>();
		Sprite("Trash", null, 14, -5, 5, 3, 3).AddComponent<TrashPartReciever>();

		GameObject manual = Sprite("Manual", null, 40, 0, 0, 14, 10);
		manual.AddComponent<Manual>().showPosition = new Vector2(0, 0);
		Sprite("Close", manual, 6.5f, 4.5f, -1, 1, 1).AddComponent<StoreButton>();
		// Turned half round, so that its slide toward its own left runs onto the screen.
		GameObject tab = Sprite("ManualTab", null, -21, 7, 4, 3, 3);
		tab.transform.Rotate(new Vector3(0, 0, 180));
		SlideOutButton slide = tab.AddComponent<SlideOutButton>();
		slide.timeWaitBeforeHide = 1;
		slide.distanceToSlideIn = 1.5f;

		GameObject pause = Sprite("Pause", null, 18, 11, 2, 1.5f, 1.5f);
		GameObject pauseMenu = Make("PauseMenu", pause, 0, 40, 0);
		pauseMenu.AddComponent<Renderer>();
		Button("Resume", pauseMenu, 0, 2, 0);
		Button("Mute", pauseMenu, 0, 0, 1);
		Button("Quit", pauseMenu, 0, -2, 2);
		pauseMenu.AddComponent<PauseMenu>().showPosition = new Vector3(-18, -11, -6);
		pause.AddComponent<PauseButton>();

		GameObject bar = Make("MenuBar", null, -16, 11.5f, 3);
		CollapsingMenu[] menus = { Sprite("GameMenu", bar, 0, 0, 0, 3.5f, 1).AddComponent<CollapsingMenu>(), Sprite("HelpMenu", bar, 4, 0, 0, 3.5f, 1).AddComponent<CollapsingMenu>() };
		foreach (CollapsingMenu menu in menus) menu.distanceToOpen = 2;
		bar.AddComponent<MenuBar>().Menus = menus;

		GameObject report = Sprite("Report", null, 0, 40, -3, 14, 10);
		string[] fields = { "txtComputersComplete", "txtComputersCorrect", "txtComputerswithErrors", "txtScore", "txtPrevBest", "txtCorrectComputersNeeded", "txtEndReport" };
		for (int i = 0; i < fields.Length; i++) Text(fields[i], report, 4, 4 - i);
		Button("Next", report, 0, -4.5f, 0);
		EndOfDayReport end = report.AddComponent<EndOfDayReport>();
		end.showPosition = new Vector2(0, 0);
		end.thisLevelNumber = day;
		end.nextLevel = day < 10 ? "Day" + (day + 1) : "MainMenu";
		end.correctComputersNeeded = day;
	}

	static void BuildComputer(GameObject belt, int i, int day, Message message)
	{
		GameObject go = Sprite("Computer" + (i + 1), belt, 4 + 16 * i, 0, 0, 10, 8);
		go.AddComponent<Rigidbody>();
		Text("Serial", go, 0, 3.5f);
		PartInterface socket = Slot("CPU", go, PCPartTypes.CPU, -2.5f, 1.5f, -1, 2, 2);
		PartInterface heatSink = Slot("HeatSink", go, PCPartTypes.HEAT_SINK, -2.5f, 1.5f, -2, 2, 2);
		heatSink.collider.enabled = false;
		CPULock cpuLock = Sprite("CPULock", go, -1, 1.5f, -1, 0.8f, 2).AddComponent<CPULock>();
		cpuLock.cpuSocket = socket;
		cpuLock.heatSinkInterface = heatSink;
		for (int m = 0; m < 4; m++) Slot("Memory_Drop_" + m, go, PCPartTypes.MEMORY, 1 + 0.8f * m, 1.5f, -1, 0.6f, 3, 90);
		Slot("PCIe_0", go, PCPartTypes.GRAPHICS, -1.5f, -1, -1, 5, 0.8f);
		Slot("PCIe_1", go, PCPartTypes.GRAPHICS, -1.5f, -2.2f, -1, 5, 0.8f);
		Slot("PSU", go, PCPartTypes.PSU, 2.8f, -1.8f, -1, 2.5f, 2);
		for (int l = 0; l < 4; l++) Sprite("LED_" + l, go, -4 + 0.6f * l, -3.4f, -1, 0.4f, 0.4f).AddComponent<TriStateLight>();
		GameObject power = Sprite("Power", go, 4.3f, -3.4f, -1, 0.8f, 0.8f);
		power.AddComponent<PowerButton>();
		power.AddComponent<TriStateLight>();
		Computer computer = go.AddComponent<Computer>();
		computer.expectedCPU = new[] { 2, 4, 6 }[i % 3];
		computer.expectedRam = new[] { 4096, 8192, 6144, 8192 }[i % 4];
		computer.expectedVideo = new[] { 350, 450, 650, 850 }[(i + 1) % 4];
		computer.serialNumber = "VX-" + (1000 + 100 * day + i);
		computer.messageToDisplay = message;

		GameObject clipboard = Make("Clipboard", go, 7.5f, 0, -1);
		string[] fields = { "txtCPU", "txtRAM", "txtVideo", "txtSerial", "txtPSU" };
		for (int f = 0; f < fields.Length; f++) Text(fields[f], clipboard, 0, 2 - f);
		clipboard.AddComponent<Clipboard>().associatedComputer = go;
	}
}
