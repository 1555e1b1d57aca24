// The host: does the engine's part for the game's scripts. It builds the scene in code as loading
// it would (no scene file), runs frames of 1/30 s, wires the NGUI buttons and takes typed commands.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

public class Host
{
	public GameObject player, startPanel, gamePanel, statsPanel;
	readonly string prefsPath;
	readonly Dictionary<string, (GameObject button, Action press)> buttons = new Dictionary<string, (GameObject, Action)>();
	readonly List<GameObject> panels = new List<GameObject>();
	static readonly string[] volumes = { "maptrigger", "trigger", "ripplezone", "training", "kengfloor" };
	HashSet<GameObject> scene;
	bool saved;

	public Host(string prefsPath)
	{
		Engine.Reset();
		this.prefsPath = prefsPath;
		PlayerPrefs.Load(prefsPath);
		Build();
		scene = new HashSet<GameObject>(Engine.objects);
		Engine.Frame();
	}

	public bool Quitting { get { return Application.quitting; } }

	static GameObject Make(string name, GameObject parent = null, string tag = null, params Type[] types)
	{
		var g = new GameObject(name);
		if (tag != null) g.tag = tag;
		if (parent != null) g.transform.parent = parent.transform;
		foreach (var t in types) g.AddComponent(t);
		return g;
	}

	static T Add<T>(string name, GameObject parent = null) where T : Component
	{
		return (T)Make(name, parent, null, typeof(T)).GetComponent(typeof(T));
	}

	static GameObject At(GameObject g, float x, float y, float z)
	{
		g.transform.localPosition = new Vector3(x, y, z);
		return g;
	}

	// A collider box of this size; a trigger unless solid.
	static GameObject Box(GameObject g, float w, float h, float d, bool solid = false)
	{
		var c = g.collider ?? g.AddComponent<Collider>();
		c.size = new Vector3(w, h, d);
		c.isTrigger = !solid;
		return g;
	}

	// A child of parent for each named field of the script, holding a component of the field's type.
	static void Fields(Component script, GameObject parent, params string[] names)
	{
		foreach (var name in names)
		{
			var field = script.GetType().GetField(name);
			var g = Make(name, parent);
			field.SetValue(script, field.FieldType == typeof(GameObject) ? g : g.AddComponent(field.FieldType));
		}
	}

	GameObject Button(string name, GameObject parent, Action press)
	{
		var b = Make(name, parent, null, typeof(UIButton), typeof(Collider));
		buttons[name] = (b, press);
		return b;
	}

	GameObject Button(string name, GameObject panel, string message)
	{
		return Button(name, panel, () => panel.SendMessage(message));
	}

	GameObject Panel(string name, params Type[] types)
	{
		var p = Make(name, null, null, types);
		panels.Add(p);
		return p;
	}

	void Build()
	{
		var gm = Add<GameManager>("GameManager");
		gm.MagnetEffect = Make("MagnetEffect", null, null, typeof(ParticleSystem), typeof(Renderer));
		gm.MagnetEffect.GetComponent<ParticleSystem>().enableEmission = false;
		gm.MagnetEffect.renderer.material = new Material("magnet");
		gm.MagnetEffect.renderer.material.SetColor("_TintColor", new Color(1, 0.8f, 0, 1));
		gm.visiblematerial = gm.originmaterial = new Material("visible");
		gm.invisiblematerial = new Material("invisible");
		gm.invisiblematerial1 = new Material("headstart");
		gm.invisiblematerial2 = new Material("revive");

		var ui = Add<Game_UI>("Game_UI");
		Make("bgcollider", null, "bgcollider", typeof(Collider));
		string[] chars = { "boy11", "boy12", "boy21", "boy22", "girl1", "girl2" };
		ui.UIPlayers = chars.Select(n => Make("ui" + n, null, "uiplayer", typeof(Animation), typeof(UIAnimation))).ToArray();
		ui.UIPlayers[0].AddComponent<Testing>().ani = ui.UIPlayers[0].animation;

		startPanel = Panel("StartPanel", typeof(StartPanel));
		var sp = startPanel.GetComponent<StartPanel>();
		Button("Play", startPanel, "OnPlayClick");
		Button("Dojo", startPanel, "OnDojoClick");
		Button("Exit", startPanel, "OnExitPlay");
		var title = Make("gamename", null, null, typeof(TweenPosition), typeof(EventReceiver));
		var tt = title.GetComponent<TweenPosition>();
		tt.from = new Vector3(0, 300, 0);
		tt.callWhenFinished = "OnGamenameShow";

		sp.exitpanel = Panel("ExitPanel", typeof(ExitPanel));
		Button("ExitYes", sp.exitpanel, "OnYesClick");
		Button("ExitNo", sp.exitpanel, "OnNoClick");

		sp.selectpanel_bg = Panel("selectpanel_bg");
		sp.selectpanel_clip = Panel("selectpanel_clip", typeof(UIPanel));
		Button("DojoBack", sp.selectpanel_bg, () =>
		{
			sp.selectpanel_bg.SetActiveRecursively(false);
			sp.selectpanel_clip.SetActiveRecursively(false);
			startPanel.SetActiveRecursively(true);
		});
		var coins = Add<UILabel>("label_coin", sp.selectpanel_bg);
		Type[] cards = { typeof(select1), typeof(select2), typeof(select3), typeof(select4), typeof(select5), typeof(select6) };
		int[] prices = { 0, 5, 10, 20, 30, 50 };
		for (int i = 0; i < 6; i++)
		{
			var card = Make("card" + (i + 1), sp.selectpanel_clip, null, cards[i]);
			var fields = new Dictionary<string, object>
			{
				["button_buy"] = Button("Buy" + (i + 1), card, "OnBuyClick"),
				["label_price"] = Add<UILabel>("label_price", card),
				["button_select"] = Button("Select" + (i + 1), card, "OnSelectClick"),
				["button_selected"] = Make("selected" + (i + 1), card),
				["label_coin"] = coins,
			};
			((UILabel)fields["label_price"]).text = prices[i].ToString();
			var script = card.GetComponent(cards[i]);
			foreach (var f in fields) cards[i].GetField(f.Key).SetValue(script, f.Value);
		}

		statsPanel = Panel("StatsPanel", typeof(StatsPanel), typeof(TweenPosition), typeof(EventReceiver));
		Fields(statsPanel.GetComponent<StatsPanel>(), statsPanel, "highscore", "longestrun", "mostcoins", "lasthighscore", "lastlongestrun", "lastmostcoins");
		var stt = statsPanel.GetComponent<TweenPosition>();
		stt.from = new Vector3(480, 0, 0);
		stt.duration = 0.5f;
		stt.callWhenFinished = "OnStatsShow";
		Button("Stats", startPanel, () =>
		{
			startPanel.SetActiveRecursively(false);
			statsPanel.SetActiveRecursively(true);
			stt.enabled = true;
		});
		Button("StatsBack", statsPanel, () =>
		{
			statsPanel.SetActiveRecursively(false);
			startPanel.SetActiveRecursively(true);
		});

		gamePanel = sp.gamepanel = Panel("GamePanel", typeof(GamePanel));
		var gp = gamePanel.GetComponent<GamePanel>();
		Fields(gp, gamePanel, "label_coin", "label_juanzhou", "label_score", "label_lap", "filled_energy", "jzstatswindow", "newlapwindow",
			"life1", "life2", "life3", "mobile", "trainingarrow", "HideText", "AutoCoinText", "InvisibleAndSpeedText", "DoubleCoinText", "ReviveText", "HeadStartText");
		Fields(gp, gp.jzstatswindow, "label_statscoin", "label_statsjuanzhou");
		var energy = Button("Energy", gamePanel, "OnEnergyClick");
		energy.AddComponent<TweenScale>().enabled = false;
		gp.button_energy = energy.GetComponent<UIButton>();
		gp.buttons = new[] { Button("Pause", gamePanel, "OnPauseClick"), Button("Revive", gamePanel, "OnReviveClick") };
		gp.label_revivenum = Add<UILabel>("label_revivenum", gp.buttons[1]);
		gp.button_headstart = Button("HeadStart", gamePanel, "OnHeadStartClick");
		gp.label_headstart = Add<UILabel>("label_headstart", gp.button_headstart);
		gp.ready321 = new[] { Make("1", gamePanel), Make("2", gamePanel), Make("3", gamePanel) };
		gp.smokeEmitter = gm.smokeEmitter = Make("smoke", gamePanel, null, typeof(ParticleSystem));
		gp.pausepanel = Panel("PausePanel");
		Button("Resume", gp.pausepanel, () => gamePanel.SendMessage("OnResumeClick"));

		var over = Panel("GameOverPanel", typeof(GameOverPanel));
		var op = over.GetComponent<GameOverPanel>();
		op.StartPanel = startPanel;
		Fields(op, over, "yourscore", "highscore", "label_hour", "label_minute", "label_second", "distance", "coin");
		Button("Home", over, () =>
		{
			over.SetActiveRecursively(false);
			startPanel.SetActiveRecursively(true);
		});
		gp.savepanel = Panel("SavePanel");
		Button("GiveUp", gp.savepanel, () =>
		{
			gp.savepanel.SetActiveRecursively(false);
			gamePanel.SetActiveRecursively(false);
			over.SetActiveRecursively(true);
		});
		foreach (var p in panels.Skip(1)) p.SetActiveRecursively(false);

		var cam = Make("Main Camera", null, "MainCamera", typeof(Camera));
		cam.camera.orthographicSize = 320;
		var uicam = Make("UI Camera", null, null, typeof(Camera), typeof(UIViewport));
		var vp = uicam.GetComponent<UIViewport>();
		vp.topLeft = At(Make("topleft"), -480, 320, 0).transform;
		vp.bottomRight = At(Make("bottomright"), 480, -320, 0).transform;
		Make("UIEvent", null, null, typeof(UIEvent));

		player = At(Make("Player", null, "Player", typeof(CharacterController), typeof(UserController)), 0, -90, -145);
		Box(player, 2, 2, 2, true);
		var uc = player.GetComponent<UserController>();
		uc.speed = 400;
		uc.turnspeed = 5;
		uc.initspeed = 300;
		uc.accelerate = 900;
		uc.downspeed = 300;
		Make("sword", player).active = false;
		var cm = Add<CharacterManager>("CharacterManager");
		cm.playerarr = chars.Select(n => Make(n, player, null, typeof(Animation), typeof(SkinnedMeshRenderer))).ToArray();
		foreach (var model in cm.playerarr)
		{
			model.active = false;
			foreach (var clip in new[] { "Idle", "Run", "Jump", "Cut1", "Cut2", "Die" }) model.animation[clip].length = 1f;
		}

		foreach (var music in new[] { "goldmusic", "cutmusic", "jumpmusic", "zhujianmusic" })
			Make(music, null, music, typeof(AudioSource)).audio.clip = new AudioClip();
		Make("ripple", null, "ripple", typeof(ParticleSystem)).GetComponent<ParticleSystem>().enableEmission = false;

		var m = Add<map>("map");
		m.gameObject.tag = "map";
		m.Player = player.transform;
		m.zhulinmax = m.muqiaomax = m.hangdaomax = 3;
		m.shuimianmax = 2;
		BuildPrefabs(m);
	}

	static GameObject Prefab(GameObject g) { return Engine.Prefab(g); }

	// A stretch of track from start to end (local z), with its markers, a maptrigger volume over it
	// and the zone's trigger at its end.
	static GameObject Segment(string name, string tag, float start, float end, Type trigger)
	{
		var s = Make(name, null, tag);
		At(Make("start", s), 0, -93, start);
		At(Make("end", s), 0, -93, end);
		Box(At(Make("maptrigger", s, null, typeof(maptrigger)), 0, 0, (start + end) / 2), 10000, 10000, end - start);
		if (trigger != null) Box(At(Make("trigger", s, null, trigger), 0, 0, end - 10), 10000, 10000, 20);
		return s;
	}

	static GameObject Bridge(string name, string tag, Type trigger)
	{
		var s = Segment(name, tag, -400, 200, trigger);
		At(Make("leftstart", s), -67, -93, -400);
		At(Make("leftend", s), -67, -93, 200);
		return s;
	}

	static GameObject Water(string name, string tag, float start, float end)
	{
		var s = Segment(name, tag, start, end, typeof(shuimiantrigger));
		var shui = Make("shui", s);
		At(Make("start", shui), 0, -93, start);
		At(Make("end", shui), 0, -93, end);
		Box(At(Make("ripplezone", s, null, typeof(Ripple)), 0, 0, (start + end) / 2), 10000, 10000, end - start);
		return Prefab(s);
	}

	static GameObject Pit(GameObject s)
	{
		var k = Box(Make("kengfloor", s, "kengfloor", typeof(Renderer), typeof(kengfloor)), 100, 1, 200);
		k.renderer.enabled = false;
		return Prefab(s);
	}

	static GameObject Coin(GameObject parent, float z)
	{
		var coin = Make("coin", parent);
		Box(Make("gold", coin, null, typeof(Gold), typeof(Animation)), 1, 1, 64);
		return At(coin, 0, 0, z);
	}

	// An obstacle layout: a solid "zhangai" and a coin before it.
	static Transform Obstacle(string name)
	{
		var o = Make(name);
		Box(Make("zhangai", o, "zhangai", typeof(zhangai)), 1, 1, 1, true);
		Coin(o, -50);
		return Prefab(o).transform;
	}

	static Transform Item(string name, params Type[] types)
	{
		var g = Box(Make(name, null, null, types), 1, 1, 1);
		return Prefab(g).transform;
	}

	static Transform Prop(string name, Type script)
	{
		var root = Make(name + "prop");
		Box(Make(name, root, null, script), 1, 1, 1);
		return Prefab(root).transform;
	}

	static void BuildPrefabs(map m)
	{
		var forest = Segment("zhulin01", "zhulin_direct", -1600, 600, typeof(zhulintrigger));
		Box(At(Make("training", forest, null, typeof(trainingtrigger)), 0, 0, 0), 10000, 10000, 200);
		m.zhulin01 = Prefab(forest).transform;
		m.zhulin02 = Pit(Segment("zhulin02", "zhulin_keng", -1600, 600, typeof(zhulintrigger))).transform;
		m.qiao = Prefab(Bridge("qiao", "muqiao_direct", typeof(muqiaotrigger))).transform;
		m.kengqiao = Pit(Bridge("kengqiao", "muqiao_keng", typeof(muqiaotrigger))).transform;
		m.guoduqiao = Prefab(Segment("guoduqiao", "muqiao_direct", -400, 200, null)).transform;
		m.hangdao = Prefab(Segment("hangdao", "hangdao", -900, 900, typeof(hangdaotrigger))).transform;
		m.shuifang2 = Water("shuifang2", "shuimian_roof", 100, 1200).transform;
		m.shuifang1 = Water("shuifang1", "shuimian_floor", -1500, 100).transform;

		m.bambooarr = Enumerable.Range(0, 8).Select(i => Obstacle("zhudui")).ToArray();
		m.muqiaozhangaiarr = Enumerable.Range(0, 6).Select(i => Obstacle("muqiaozhangai")).ToArray();
		m.hangdaozhangai = Obstacle("hangdaozhangai");
		m.shuimianzhangaiarr = Enumerable.Range(0, 3).Select(i => Obstacle("shuimianzhangai")).ToArray();
		m.gunshiarr = Enumerable.Range(0, 3).Select(i =>
		{
			var g = Make("gunshi");
			var bucket = Box(Make("bucket", g, null, typeof(bucket)), 1, 1, 1, true);
			Box(Make("hit", bucket, null, typeof(hit)), 1, 1, 1);
			Make("fire", Make("explosion", bucket, null, typeof(ParticleEmitter)), null, typeof(explosion), typeof(Renderer));
			Make("NcSpriteAnimation Default", bucket, null, typeof(NcSpriteAnimation), typeof(Renderer)).renderer.enabled = false;
			Coin(g, -100);
			return Prefab(g).transform;
		}).ToArray();
		var hammer = Box(Make("muchui", null, "zhangai", typeof(muchui), typeof(Animation)), 1, 1, 1, true);
		hammer.animation["muchui_xuanzhuan"].length = 20f;
		m.muchui = Prefab(hammer).transform;
		m.zhujianarr = Enumerable.Range(0, 2).Select(i =>
		{
			var set = Make("zhujian", null, null, typeof(zhujian), typeof(Animation));
			set.animation["fall"].length = 1f;
			for (int k = 0; k < 3; k++) At(Make("jian", set, null, typeof(Renderer)), 0, 0, k * 40).active = false;
			return Prefab(set).transform;
		}).ToArray();

		m.juanzhouarr = Enumerable.Range(0, 2).Select(i => Item("juanzhou", typeof(juanzhou), typeof(Animation))).ToArray();
		m.juanzhou = Item("juanzhou", typeof(juanzhou), typeof(Animation));
		m.guangquan = Item("guangquan", typeof(guangquan), typeof(Animation));
		m.tiaoban = Item("tiaoban", typeof(tiaoban));
		m.guodutiaoban = Item("tiaoban", typeof(tiaoban));
		var door = Make("door", null, null, typeof(Door), typeof(Animation));
		m.door = Prefab(Box(door, 10000, 10000, 20)).transform;
		var roof = Make("roofgold");
		for (int k = 0; k < 3; k++) Coin(roof, k * 60);
		m.roofgold = Prefab(roof).transform;
		m.proparr = new[] { Prop("attractcoin", typeof(attractcoin)), Prop("doublecoin", typeof(doublecoin)), Prop("invisibleandspeed", typeof(invisibleandspeed)) };
	}

	public string Do(string line)
	{
		var w = new StringWriter();
		Debug.writer = w;
		var parts = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
		string arg = parts.Length > 1 ? parts[1].Trim() : "";
		float number;
		bool isNumber = float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out number);
		switch (parts.Length == 0 ? "" : parts[0])
		{
			case "": break;
			case "click": Click(arg, w); break;
			case "wait":
				if (!isNumber) w.WriteLine("wait takes seconds, e.g. wait 5");
				for (int i = 0; isNumber && i < Math.Round(number * 30) && !Quitting; i++) Engine.Frame();
				break;
			case "touch": Touch(arg, w); break;
			case "steer":
				if (isNumber) Input.horizontal = number;
				else w.WriteLine("steer takes a number from -1 to 1");
				break;
			case "tap":
				Input.mouseDown = true;
				Engine.Frame();
				break;
			case "gui":
				if (!GUI.labels.Contains(arg)) w.WriteLine("no gui button " + arg + " (" + string.Join(", ", GUI.labels) + ")");
				else
				{
					GUI.pressed = arg;
					Engine.Frame();
				}
				break;
			case "seed":
				if (isNumber) UnityEngine.Random.seed = (int)number;
				else w.WriteLine("seed takes a whole number");
				break;
			case "state": State(w); break;
			case "quit": Application.Quit(); break;
			default: w.WriteLine("unknown command: " + parts[0] + " (click, wait, touch, steer, tap, gui, seed, state, quit)"); break;
		}
		if (Quitting && !saved)
		{
			PlayerPrefs.Save(prefsPath);
			saved = true;
			w.WriteLine("quit; saved " + prefsPath);
		}
		Debug.writer = Console.Out;
		return w.ToString();
	}

	void Click(string name, TextWriter w)
	{
		(GameObject button, Action press) b;
		if (!buttons.TryGetValue(name, out b)) w.WriteLine("no button " + name + " (" + string.Join(", ", buttons.Keys) + ")");
		else if (!b.button.active || !b.button.collider.enabled) w.WriteLine("button " + name + " is not showing");
		else b.press();
	}

	// Runs on until the player reaches the nearest active object of that name ahead, then meets it.
	void Touch(string name, TextWriter w)
	{
		var target = OnTrack(g => g.name == name).FirstOrDefault();
		if (target == null) { w.WriteLine("no " + name + " ahead"); return; }
		for (int i = 0; Ahead(target) > 0; i++)
		{
			if (!GameManager.ingame || GameManager.ispaused || i > 30 * 120 || Quitting)
			{
				w.WriteLine("the run did not reach " + name);
				return;
			}
			Engine.Frame();
			if (target == null || !target.active) { w.WriteLine(name + " is gone"); return; }
		}
		player.GetComponent<CharacterController>().Touch(target.collider);
		w.WriteLine("met " + name + (target.collider.isTrigger ? "" : " (solid)"));
		Engine.Frame();
	}

	float Ahead(GameObject g) { return g.transform.position.z - player.transform.position.z; }

	// What is on the track ahead: the objects the scene did not start with.
	IEnumerable<GameObject> OnTrack(Func<GameObject, bool> which)
	{
		return Engine.objects.Where(g => g.active && g.collider != null && !scene.Contains(g) && which(g) && Ahead(g) > -1).OrderBy(Ahead);
	}

	// The labels (with their text), buttons and marks that show under t, in the scene's order.
	static IEnumerable<string> Showing(Transform t)
	{
		foreach (Transform c in t)
		{
			var g = c.gameObject;
			if (!g.active || (g.collider != null && !g.collider.enabled)) continue;
			var label = g.GetComponent<UILabel>();
			if (label != null) yield return g.name + " " + label.text;
			else if (!c.Cast<Transform>().Any()) yield return g.name;
			foreach (var inner in Showing(c)) yield return inner;
		}
	}

	void State(TextWriter w)
	{
		var gp = gamePanel.GetComponent<GamePanel>();
		w.WriteLine("panels: " + string.Join(", ", panels.Where(p => p.active).Select(p => p.name)));
		foreach (var p in panels.Where(p => p.active && p != gamePanel)) w.WriteLine(p.name + ": " + string.Join(", ", Showing(p.transform)));
		if (!GameManager.ingame)
		{
			var shown = Game_UI._this.UIPlayers.FirstOrDefault(u => u.active);
			w.WriteLine("menu: character " + CharacterManager.selectedcharacter + ", coins " + GameManager.allcoin
				+ (shown == null ? "" : ", showing " + shown.name + " " + shown.animation.playing));
		}
		if (!gamePanel.active) return;
		w.WriteLine("run: " + GameManager.animstate + (GameManager.ispaused ? " (paused)" : "") + (GameManager.ingame ? "" : " (over)")
			+ ", zone " + map._this.curmaptype + ", lap " + gp.label_lap.text + ", speed " + UserController._this.speed
			+ ", lives " + GameManager.life + ", energy " + gp.filled_energy.fillAmount);
		w.WriteLine("hud: score " + gp.label_score.text + ", coins " + gp.label_coin.text + ", scrolls " + gp.label_juanzhou.text
			+ ", distance " + GameManager.distance + ", position " + player.transform.position);
		var tips = gamePanel.transform.Cast<Transform>().Select(t => t.gameObject)
			.Where(g => g.active && (g.name.EndsWith("Text") || g.name == "mobile" || g.name == "trainingarrow" || g.name.Length == 1));
		w.WriteLine("showing: " + (tips.Any() ? string.Join(", ", tips.Select(g => g.name)) : "nothing"));
		var fx = new List<string>();
		var magnet = GameManager._this.MagnetEffect;
		var tint = magnet.renderer.material.GetColor("_TintColor");
		foreach (var g in Engine.objects.Where(g => g.active))
		{
			var particles = g.GetComponent<ParticleSystem>();
			var emitter = g.GetComponent<ParticleEmitter>();
			var skin = g.GetComponent<SkinnedMeshRenderer>();
			var tween = g.GetComponent<TweenScale>();
			if (particles != null && particles.isPlaying) fx.Add(g.name + (g == magnet ? string.Format(CultureInfo.InvariantCulture, " ({0} {1} {2})", tint.r, tint.g, tint.b) : ""));
			if (g.GetComponent<explosion>() != null || (emitter != null && emitter.emit)) fx.Add(g.name);
			if (skin != null && skin.material != null && skin.material != GameManager._this.visiblematerial) fx.Add(g.name + " " + skin.material.name);
			if (g.name == "jian" && g.renderer.enabled && Ahead(g) > 0) fx.Add(g.name);
			if (tween != null && tween.enabled) fx.Add(g.name);
			if ((g == gp.jzstatswindow || g == gp.newlapwindow) && g.transform.localPosition.y < 0)
				fx.Add(g.name + (g.transform.Cast<Transform>().Any() ? " (" + string.Join(", ", Showing(g.transform)) + ")" : ""));
		}
		w.WriteLine("effects: " + (fx.Any() ? string.Join(", ", fx) : "nothing"));
		var ahead = OnTrack(g => !volumes.Contains(g.name) && Ahead(g) < 3000).Take(10);
		w.WriteLine("ahead: " + string.Join(", ", ahead.Select(g => g.name + " " + (int)Ahead(g))));
	}
}
