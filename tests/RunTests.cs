/*
 * These tests play the game through a host that Play.Start rebuilds for each run, clearing the
 * game's statics and writing the chosen PlayerPrefs. Each test clicks Play, then moves the game on
 * with "wait" and "touch" commands. It then checks the statics and singletons of GameManager, map,
 * UserController, GamePanel and CharacterManager. Tests never run in parallel, because they all
 * share these statics.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class RunTests
{
	[Fact]
	public void PlayRunsWithTheChosenCharacterOnTheHud()
	{
		// Each tuple pairs a selected character index with its expected lives; only index 4
		// expects its Run clip at speed 1.5, the others 2.
		foreach (var (index, lives) in new[] { (0, 1), (1, 2), (4, 3) })
		{
			// Starting afresh each pass clears the previous pass's statics, so the checks after
			// the loop see only the last pass, index 4.
			var host = Play.Start(("selectedcharacterindex", index));
			host.Do("click Play");
			host.Do("wait 5");
			var model = CharacterManager._this.playerarr[index];
			Assert.Equal(new[] { model }, CharacterManager._this.playerarr.Where(p => p.active));
			Assert.Equal("Run", model.animation.playing);
			Assert.Equal(index == 4 ? 1.5f : 2f, model.animation["Run"].speed);
			Assert.Equal(lives, GameManager.life);
			Assert.Contains("lives " + lives, host.Do("state"));
		}
		// After that pass's 5 s wait, the distance falls in 97..101 and the score label shows
		// distance plus coins.
		Assert.InRange(GameManager.distance, 97, 101);
		Assert.Equal((GameManager.distance + GameManager.coin).ToString(), GamePanel._this.label_score.text);
		Assert.Equal("1", GamePanel._this.label_lap.text);
	}

	[Fact]
	public void TheZonesFollowInALapWithTheirObstacles()
	{
		var host = Play.Start();
		// The pools and the layout names are indexed by (int)curmaptype, so their order must match
		// the Maptype values.
		var pools = new[] { map._this.zhulinobj, map._this.muqiaoobj, map._this.hangdaoobj, map._this.shuimianobj };
		// The engine runs sections in no set order: here each zone's last section runs first.
		foreach (var last in pools.Select(p => p.Last().FindChild("trigger").gameObject))
		{
			// Putting a trigger at index 0 of Engine.objects makes it run before the rest.
			Engine.objects.Remove(last);
			Engine.objects.Insert(0, last);
		}
		host.Do("click Play");
		host.Do("wait 0.1");
		var forest = map._this.zhulinobj.Select(s => s.GetComponentInChildren<zhulintrigger>().bamboo != null);
		// The zhulinobj pool holds four sections, and after 0.1 s only the last two have bamboo
		// set.
		Assert.Equal(new[] { false, false, true, true }, forest);
		host.Do("wait 2");
		Assert.Equal(8800, map._this.zhulinobj[0].position.z);

		// On entering a zone every section but the first gets its obstacles (every lane piece in the tunnel).
		var zones = new List<Maptype> { Maptype.zhulin };
		var refreshed = new List<int>();
		string[] layouts = { "zhudui", "muqiaozhangai", "hangdaozhangai", "shuimianzhangai" };
		// Each change of curmaptype records the new zone, then waits 0.1 s so its obstacles exist
		// before they are counted.
		Play.Until(host, () =>
		{
			var zone = map._this.curmaptype;
			// An unchanged zone records nothing. Five zones mean the lap has come back round to
			// zhulin.
			if (zone == zones.Last()) return zones.Count == 5;
			zones.Add(zone);
			host.Do("wait 0.1");
			// This counts the sections of the pool that have an active child named after the
			// zone's layout.
			refreshed.Add(pools[(int)zone].Count(s => s.Cast<Transform>().Any(c => c.gameObject.active && c.name == layouts[(int)zone])));
			return zones.Count == 5;
		});
		Assert.Equal(new[] { Maptype.zhulin, Maptype.muqiao, Maptype.hangdao, Maptype.shuimian, Maptype.zhulin }, zones);
		// For example, zhulin's 3 is its four sections less the first.
		Assert.Equal(new[] { 3, 2, 6, 3 }, refreshed);
	}

	[Fact]
	public void ScrollsAreCutAndTheWaterDoorEndsTheLap()
	{
		var host = Play.Start();
		host.Do("click Play");
		Play.Place(map._this.juanzhouarr[0], 300);
		Assert.Equal("met juanzhou", host.Do("touch juanzhou").Trim());
		Assert.StartsWith("Cut", UserController._this.anim.playing);
		Assert.Equal(AnimState.run, GameManager.animstate);
		Assert.Equal("1", GamePanel._this.label_juanzhou.text);
		// With animstate forced to cut, ten frames must all play one clip, so the cut clip is not
		// restarted.
		GameManager.animstate = AnimState.cut;
		var clips = new HashSet<string>();
		for (int i = 0; i < 10; i++) { host.Do("wait 0.034"); clips.Add(UserController._this.anim.playing); }
		Assert.Single(clips);
		GameManager.animstate = AnimState.run;
		host.Do("wait 0.3");
		Assert.True(GameObject.FindWithTag("cutmusic").audio.isPlaying);

		Play.Until(host, () => map._this.curmaptype == Maptype.shuimian);
		Play.Until(host, () => map._this.curmaptype == Maptype.zhulin);
		// Coins and scrolls are read before the lap turns, since lap 2 adds 10 coins per scroll
		// and resets the scroll count.
		int coins = GameManager.coin, scrolls = GameManager.juanzhou;
		Assert.True(scrolls >= 1);
		Play.Until(host, () => GameManager.lap == 2, 20);
		// A y between -200 and -1 means the stats window is still on its way.
		Assert.InRange(GamePanel._this.jzstatswindow.transform.localPosition.y, -200, -1);
		Assert.Equal(coins + 10 * scrolls, GameManager.coin);
		Assert.Equal(0, GameManager.juanzhou);
		Assert.Equal(450, UserController._this.speed);
		host.Do("wait 0.5");
		Assert.Equal("2", GamePanel._this.label_lap.text);
		Assert.Equal(-200, GamePanel._this.newlapwindow.transform.localPosition.y);
	}

	// Only the door on the water's floor ends a lap; the speed rises by 50 up to 750, not during the boost.
	[Fact]
	public void TheDoorRaisesTheSpeedOnlyWithinItsRules()
	{
		var host = Play.Start();
		host.Do("click Play");
		host.Do("wait 0.1");
		// Each tuple is (section, speed, boost, expected speed). For example, 700 rises to 750,
		// while 750 stays at 750.
		foreach (var (section, speed, boost, after) in new[] { (4, 700f, false, 750f), (4, 750f, false, 750f), (4, 400f, true, 400f), (0, 400f, false, 400f) })
		{
			int lap = GameManager.lap;
			// Parenting the door under a shuimianobj section decides whether it counts as the
			// lap's end.
			var door = Play.Place(map._this.door, 200);
			door.transform.parent = map._this.shuimianobj[section];
			UserController._this.speed = speed;
			GameManager.isinvisibleandspeed = boost;
			// A start time of now makes the boost count as still running.
			GameManager.invisibleandspeedstarttime = Time.time;
			host.Do("touch door");
			Assert.Equal(after, UserController._this.speed);
			Assert.Equal(section == 4 ? lap + 1 : lap, GameManager.lap);
		}
	}
}

public class PropTests
{
	[Fact]
	public void SwordsFallWithTheirSoundAndHammersSwingOutOfStep()
	{
		var host = Play.Start();
		host.Do("click Play");
		Transform set = null;
		// The assignment inside the lambda keeps the first non-null zhujian found in any section,
		// waiting up to 40 s.
		Play.Until(host, () => (set = map._this.zhulinobj.Select(s => s.GetComponentInChildren<zhulintrigger>().zhujian).FirstOrDefault(z => z != null)) != null, 40);
		var music = GameObject.FindWithTag("zhujianmusic").audio;
		Assert.All(set.Cast<Transform>(), t => Assert.False(t.gameObject.active || t.renderer.enabled));
		// The sound must start between 5.4 s and 5.6 s after the set appears, and all its pieces
		// must be active by then.
		host.Do("wait 5.4");
		Assert.False(music.isPlaying);
		host.Do("wait 0.2");
		Assert.True(music.isPlaying);
		Assert.All(set.Cast<Transform>(), t => Assert.True(t.gameObject.active));
		Assert.NotEqual("fall", set.animation.playing);
		// The fall starts once the set is less than 1.9 × 400 = 760 units ahead of the player.
		Play.Until(host, () => set.position.z - UserController._this.transform.position.z < 1.9 * 400, 30);
		host.Do("wait 0.04");
		Assert.All(set.Cast<Transform>(), t => Assert.True(t.renderer.enabled));
		Assert.Equal("fall", set.animation.playing);

		Play.Until(host, () => Engine.objects.Count(g => g.active && g.name == "muchui") >= 2, 60);
		var times = Engine.objects.Where(g => g.active && g.name == "muchui").Select(g => g.animation["muchui_xuanzhuan"].time).ToArray();
		Assert.All(times, t => Assert.InRange(t, 0f, 20f));
		// Distinct times show the hammers swing out of step.
		Assert.Equal(times.Length, times.Distinct().Count());
	}

	[Fact]
	public void BucketsExplodeWhenMetAndAreRemoved()
	{
		var host = Play.Start();
		host.Do("click Play");
		var met = Play.Place(map._this.gunshiarr[0], 300).transform.FindChild("bucket");
		host.Do("wait 0.1");
		var fire = met.FindChild("explosion").FindChild("fire").gameObject;
		Assert.False(fire.active);
		host.Do("touch hit");
		Assert.True(fire.active);
		host.Do("wait 0.3");
		// Unity's equality makes a destroyed object compare equal to null, so this checks the
		// bucket was removed within 0.3 s.
		Assert.True(met == null);

		var hit = Play.Place(map._this.gunshiarr[1], 300).transform.FindChild("bucket");
		// Touching the second prefab's bucket reports it as solid and sets its explosion emitting.
		Assert.Contains("(solid)", host.Do("touch bucket"));
		Assert.True(hit.FindChild("explosion").GetComponent<ParticleEmitter>().emit);
		host.Do("wait 0.3");
		Assert.True(hit == null);
	}

	[Fact]
	public void TheRippleRunsThroughTheWaterZone()
	{
		var host = Play.Start();
		host.Do("click Play");
		var ripple = GameObject.FindWithTag("ripple").GetComponent<ParticleSystem>();
		// The ripple is off on entering shuimian, comes on within 5 s, stays on for 10 s, and goes
		// off within 5 s after lap 2 starts.
		Play.Until(host, () => map._this.curmaptype == Maptype.shuimian);
		Assert.False(ripple.enableEmission);
		Play.Until(host, () => ripple.enableEmission, 5);
		host.Do("wait 10");
		Assert.True(ripple.enableEmission);
		Play.Until(host, () => GameManager.lap == 2);
		Play.Until(host, () => !ripple.enableEmission, 5);
	}
}
