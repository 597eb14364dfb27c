// The host's part: builds the game's scenes on the stand-in engine and plays them from typed commands.
// Art and sound are blank placeholders: a Sprite or an AudioClip with a name.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	/// <summary>
	/// Start loads the Home scene; after that each input line is run as one command until
	/// Engine.quit is set (Application.Quit sets it) or ReadLine returns null at the end of input.
	/// </summary>
	public static void Main()
	{
		Start();
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null) Run(line);
	}

	/// <summary>
	/// Registers a builder for each scene name. Engine.Load runs the builder while Engine.building
	/// is true, so objects switched off during the build send no OnDisable, and active root objects
	/// get Awake and OnEnable only after the builder returns. Home, Gameplay and Akhiran add a
	/// SoundBase; Story and Map do not. Clearing quit lets a later call start a new game.
	/// </summary>
	public static void Start()
	{
		Engine.scenes["Home"] = () => { Sound(); new GameObject("Home").AddComponent<HomeScript>(); };
		Engine.scenes["Story"] = () => new GameObject("Story").AddComponent<StoryScript>();
		Engine.scenes["Map"] = Map;
		Engine.scenes["Gameplay"] = Gameplay;
		Engine.scenes["Akhiran"] = () => { Sound(); new GameObject("Akhiran").AddComponent<EndGame>(); };
		Engine.quit = false;
		Engine.Load("Home");
	}

	public static void Run(string line)
	{
		var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		var n = new float[Math.Max(words.Length - 1, 0)];
		bool ok = words.Length > 0;
		for (int i = 1; ok && i < words.Length; i++)
			ok = float.TryParse(words[i], NumberStyles.Float, CultureInfo.InvariantCulture, out n[i - 1]);
		// The key is the first word plus the count of numbers after it, so "drag 1 2 3 4" gives
		// "drag 4". An empty line, a word that is not a number ("wait x") or a wrong count ("click
		// 1") gives a key that no case matches, so the help line is printed.
		switch (ok ? words[0] + " " + n.Length : "")
		{
			case "look 0":
				foreach (var l in Engine.Screen()) Console.WriteLine(l);
				break;
			case "wait 1":
				// Seconds become frames at 60 per second: "wait 0.25" runs 15 frames and "wait
				// 10.5" runs 630. Zero or a negative number runs none.
				for (int i = 0; i < Math.Round(n[0] * Engine.FramesPerSecond); i++) Engine.Frame();
				break;
			// One frame to press and one to release. The press frame fires a Button's onClick or
			// records the object that was hit, and the release frame sends that object OnMouseUp.
			case "click 2":
				Mouse(n[0], n[1], true);
				Mouse(n[0], n[1], false);
				break;
			// Seven frames in all. The press at the start point picks an object; if one was hit,
			// each of the five held frames at the end point sends it OnMouseDrag, and the release
			// there sends it OnMouseUp.
			case "drag 4":
				Mouse(n[0], n[1], true);
				for (int i = 0; i < 5; i++) Mouse(n[2], n[3], true);
				Mouse(n[2], n[3], false);
				break;
			default:
				Console.WriteLine("commands: look | wait S | click X Y | drag X1 Y1 X2 Y2");
				break;
		}
	}

	/// <summary>
	/// Input is set before the frame runs, because Engine.Frame detects a new press by comparing
	/// leftButton with its value on the previous frame.
	/// </summary>
	static void Mouse(float x, float y, bool held)
	{
		Input.mousePosition = new Vector3(x, y, 0);
		Input.leftButton = held;
		Engine.Frame();
	}

	static void Map()
	{
		var map = new GameObject("Map").AddComponent<MapScript>();
		var button = new GameObject("Button");
		button.AddComponent<Collider2D>().size = new Vector2(2, 1);
		// The button's box is 2 by 1 around the origin, so a press within 1 of x = 0 and within
		// 0.5 of y = 0 (for example "click 0 0") calls ButtonMap on this MapScript.
		button.AddComponent<Button>().onClick = map.ButtonMap;
	}

	static void Gameplay()
	{
		Sound();
		var dukun = Place("Dukun", null, -5, 0);
		dukun.AddComponent<Animator>();
		var banner = Place("Banner", null, 0, 0);
		Place("MantraText", banner, 0, 4).AddComponent<Text>();
		var lilin = Place("lilin", null, 6, -2);
		Place("lilinBagianatas", lilin, 0, 0).AddComponent<SpriteRenderer>().sprite = Art<Sprite>("flame");
		var itemWin = Place("ItemWin", null, 0, 4);
		Place("Item", itemWin, 0, 0).AddComponent<SpriteRenderer>();
		itemWin.SetActive(false);
		var itemLose = Place("ItemLose", null, 0, 4);
		itemLose.AddComponent<SpriteRenderer>().sprite = Art<Sprite>("lose");
		itemLose.SetActive(false);

		var items = new List<Sprite> { Art<Sprite>("keris"), Art<Sprite>("akik"), Art<Sprite>("jimat") };
		var game = new GameObject("GameManager").AddComponent<GameManager>();
		game.mantraword = banner;
		game.Player = dukun;
		game.ItemWin = itemWin;
		game.ItemLose = itemLose;
		game.Limit = 60;
		game.MantraWord = new List<string>();
		game.RandomWord = new List<string>();
		// Three levels, each with five mantra words, five other words and the item sprite that is
		// won. Level splits both word lists on single spaces.
		game.Level = new[]
		{
			Level("ana kidung rumeksa ing wengi", "sapi meja pintu kursi sepatu", items[0]),
			Level("teguh hayu luputa ing lara", "bola gelas kunci buku lampu", items[1]),
			Level("jim setan datan purun paneluhan", "roti nasi kopi teh gula", items[2]),
		};

		var picture = Place("ItemPicture", null, -6, 3).AddComponent<ItemPicture>();
		picture.levelSprite = items;
		for (int i = 0; i < 3; i++) Place("Picture" + (i + 1), picture.gameObject, i, 0).AddComponent<SpriteRenderer>();

		var fly = Place("WordFly", null, 0, 0);
		// Engine treats two boxes as touching when twice the distance between their centres is no
		// more than the sum of their sizes. A rising word (1 by 0.5) therefore touches a block
		// (0.8 by 0.8) within 0.9 across and 0.65 up or down.
		fly.AddComponent<Collider2D>().size = new Vector2(1, 0.5f);
		var flying = fly.AddComponent<Fly>();
		flying.goY = Place("Top", null, 0, 8);
		flying.sprite = Art<Sprite>("hippoHappy");
		Place("Body", fly, 0, 0);
		Place("Text", Place("Canvas", fly, 0, 0), 0, 0).AddComponent<Text>();
		fly.SetActive(false);

		var block = Place("WordBlock", null, 0, 0);
		block.AddComponent<Collider2D>().size = new Vector2(0.8f, 0.8f);
		block.AddComponent<Block>();
		Place("hippo", block, 0, 0).AddComponent<SpriteRenderer>().sprite = Art<Sprite>("hippo");
		var canvas = Place("Canvas", block, 0, 0);
		Place("Word", canvas, 0, 0).AddComponent<Text>();
		Place("Found", canvas, 0, 0.5f).AddComponent<Text>();
		Place("Frame", block, 0, 0);
		Place("Shadow", block, 0, 0);
		for (int i = 1; i <= 2; i++)
		{
			var tick = Place("Tick" + i, block, 0.3f * i, 0.3f);
			tick.AddComponent<SpriteRenderer>().sprite = Art<Sprite>("tick");
			tick.SetActive(false);
		}
		block.SetActive(false);

		var pool = new GameObject("ObjPool").AddComponent<ObjPool>();
		pool.parentObject = Place("Words", null, 0, 0).transform;
		// Left inactive, the WordBlock and WordFly templates are skipped by Engine's collisions,
		// input and screen. They are handed to ObjPool with sizes 5 and 15.
		pool.StartupPools = new[] { Pool(5, block), Pool(15, fly) };
		Place("GenerateWordblock", null, -2, 0).AddComponent<GenerateWordblock>();
		Place("GenerateWordfly", null, -2.6f, 0).AddComponent<GenerateWordfly>();
	}

	static void Sound()
	{
		var sound = new GameObject("SoundBase");
		sound.AddComponent<AudioSource>();
		var s = sound.AddComponent<SoundBaseScript>();
		s.soundFull = Art<AudioClip>("soundFull");
		s.WinSound = Art<AudioClip>("WinSound");
		s.FailSound = Art<AudioClip>("FailSound");
	}

	static GameObject Place(string name, GameObject parent, float x, float y)
	{
		var g = new GameObject(name);
		// The parent is set first and localPosition after it, because the parent setter keeps the
		// world position; this order makes x and y relative to the parent.
		if (parent != null) g.transform.parent = parent.transform;
		g.transform.localPosition = new Vector3(x, y, 0);
		return g;
	}

	static T Art<T>(string name) where T : UnityEngine.Object, new()
	{
		// A blank asset that carries only a name; the screen shows a sprite by that name.
		return new T { name = name };
	}

	static GameManager.LevelDataInit Level(string mantra, string decoys, Sprite item)
	{
		return new GameManager.LevelDataInit
		{
			MantraWords = new List<string>(mantra.Split(' ')),
			RandomWords = new List<string>(decoys.Split(' ')),
			itemSprite = item,
		};
	}

	static ObjPool.StartupPool Pool(int size, GameObject prefab)
	{
		return new ObjPool.StartupPool { size = size, prefab = prefab };
	}
}
