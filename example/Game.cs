// The start: does Unity's part for samurai swim. It lays out each scene in code as the editor would,
// calls Awake and then Start once in scene order, then per frame FixedUpdate, Update and OnGUI, and hands it the
// player's commands, read from standard input one a line.
using System;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;

public static class Game {

	/// <summary>
	/// Set in Main and by each test; Ranking() copies it into each new RankingManager.
	/// </summary>
	public static string RankingUrl;
	/// <summary>
	/// The index is the level number: 0 opening, 1 game, 2 ranking, as Load, Show and the guards
	/// assume.
	/// </summary>
	static string[] scenes = { "opening", "game", "ranking" };

	static void Main () {
		RankingUrl = new RankingServer().Url;
		Console.WriteLine(Do("scene opening"));
		for (string line; (line = Console.ReadLine()) != null;)
			Console.WriteLine(Do(line));
	}

	// コマンドを一つ実行して、画面に見えるものを返す
	public static string Do (string line) {
		// A limit of two keeps spaces inside the argument, so "name A B" types "A B"; a word on
		// its own gets an empty argument.
		string[] words = line.Split(' ', 2);
		string arg = words.Length > 1 ? words[1] : "";
		switch (words[0]) {
		// The when guards send an unknown scene, a non-numeric count, or a tap or ad in the wrong
		// scene to the help text, running no frame.
		case "scene" when scenes.Contains(arg): Load(Array.IndexOf(scenes, arg)); break;
		case "wait" when int.TryParse(arg, out int n): for (int i = n; 0 < i; i--) Frame(); return Show();
		case "tap" when Application.loadedLevel == 1:
			// Inverts Camera.ScreenToWorldPoint: a diver at (0,1,0) with the camera at (0,1,-10)
			// gives offset (0,0,10) and mouse (240,400,1000), which maps back onto the diver.
			Vector3 p = Object.FindObjectOfType<Human>().transform.position - Camera.main.transform.position;
			Input.mousePosition = p * 100 + new Vector3(Screen.width / 2, Screen.height / 2, 0);
			Input.mouseDown = true;
			break;
		case "ad" when Application.loadedLevel == 0:
			GameObject button = Object.FindObjectOfType<ShowAd>().gameObject;
			// The scale is read between press and release, with no frame between them, so the
			// reply shows the pressed scale and Show shows the released one.
			button.SendMessage("OnMouseDown");
			string pressed = "ad button pressed: scale " + button.transform.localScale.x + "\n";
			button.SendMessage("OnMouseUp");
			return pressed + Show();
		// The text feeds the next GUI.TextField, and the flag makes every GUI.Button in that frame
		// report a press.
		case "name": GUI.typed = arg; GUI.pressed = true; break;
		case "scroll" when float.TryParse(arg, out float dy): Input.touches = new[] { new Touch(TouchPhase.Moved, new Vector2(0, dy)) }; break;
		default: return "commands: scene opening|game|ranking, wait N, tap (game), ad (opening), name TEXT, scroll DY";
		}
		Frame();
		return Show();
	}

	static void Frame () {
		Send("FixedUpdate");
		Send("Update");
		GUI.drawn.Clear();
		// Labels are cleared just before OnGUI, so the ranking screen lists only this frame's
		// labels.
		Send("OnGUI");
		// Input is reset only after all three passes, so every script sees it in the same frame
		// and none sees it twice.
		Input.mouseDown = GUI.pressed = false;
		Input.touches = new Touch[0];
		GUI.typed = null;
		// Application.LoadLevel only records the level; the swap happens here, after every object
		// has had this frame's calls.
		if (0 <= Application.levelToLoad) Load(Application.levelToLoad);
	}

	static void Send (string message) {
		// Iterates a copy, so objects made while sending get the message only from the next call.
		foreach (GameObject g in GameObject.scene.ToArray())
			if (g.activeSelf) g.SendMessage(message);
	}

	static void Load (int level) {
		// The GameObject constructor adds each new object to this list, so clearing it drops the
		// old scene and the builders below fill the new one.
		GameObject.scene.Clear();
		Application.loadedLevel = level;
		Application.levelToLoad = -1;
		if (level == 0) Opening();
		else if (level == 1) Swim();
		else Ranking();
		Send("Awake");
		Send("Start");
	}

	static GameObject Put (string name, float x, float y, float z = 0) {
		GameObject g = new GameObject(name);
		g.transform.position = new Vector3(x, y, z);
		return g;
	}

	static void Opening () {
		Put("OpeningManager", 0, 0).AddComponent<OpeningManager>();
		Put("OpHuman", 0, -1).AddComponent<OpHuman>();
		GameObject ad = Put("ShowAd", 1.5f, -3);
		ad.transform.localScale = new Vector3(0.135f, 0.135f, 1);
		ad.AddComponent<ShowAd>();
		Put("AppCManager", 0, 0).AddComponent<AppCManager>();
	}

	static Human Diver (string name) {
		GameObject g = Put(name, 0, 1);
		g.AddComponent<Collider2D>();
		return g.AddComponent<Human>();
	}

	static void Swim () {
		Human human = Diver("human"), human2 = Diver("human2");
		GameObject t = Put("TimeLanel", 0, 4);
		t.AddComponent<GUIText>();
		t.AddComponent<TimeLanel>();
		GameObject c = Put("MainCamera", 0, 1, -10);
		c.AddComponent<Camera>();
		MainCamera cam = c.AddComponent<MainCamera>();
		cam.human = human; cam.HumanObj = human.gameObject;
		cam.human2 = human2; cam.HumanObj2 = human2.gameObject;
		GameObject g = Put("O2Gauge", -2, 4);
		g.AddComponent<Animator>();
		O2Gauge gauge = g.AddComponent<O2Gauge>();
		gauge.human = human; gauge.head = human.gameObject;
		gauge.human2 = human2; gauge.head2 = human2.gameObject;
		gauge.Bar = new GameObject[6];
		for (int i = 0; i < 6; i++) {
			gauge.Bar[i] = Put("Bar" + i, -2, 4);
			gauge.Bar[i].AddComponent<SpriteRenderer>();
		}
	}

	static void Ranking () {
		GameObject g = Put("Ranking", 0, 0);
		g.AddComponent<RankingManager>().rankingUrl = RankingUrl;
		g.AddComponent<RankingScene>();
	}

	static string Show () {
		if (Application.loadedLevel == 0)
			return "walker x " + Object.FindObjectOfType<OpHuman>().transform.position.x.ToString("F2")
				+ ", ad button scale " + Object.FindObjectOfType<ShowAd>().transform.localScale.x;
		if (Application.loadedLevel == 2)
			return string.Concat(GUI.drawn.Select(l => l.text + "  " + l.color + "\n")) + "scroll " + GUI.scroll.y;
		Human h = Object.FindObjectOfType<Human>();
		O2Gauge gauge = Object.FindObjectOfType<O2Gauge>();
		string s = $"{h.gameObject.name} ({h.transform.position.x:F2}, {h.transform.position.y:F2}) dived {h.isDived} goal {h.isGoal}"
			+ $", O2 {gauge.GetComponent<Animator>().GetInteger("O2")} bars "
			+ string.Concat(gauge.Bar.Select(b => b.GetComponent<SpriteRenderer>().enabled ? '#' : '-'))
			+ ", time " + Object.FindObjectOfType<GUIText>().text;
		return h.isGoal ? s + ", NowScore " + PlayerPrefs.GetString("NowScore") + " HightScore " + PlayerPrefs.GetString("HightScore") : s;
	}
}
