/*
 * Drives whole runs through the host that Play.Start returns and checks how a death plays out:
 * what a blocked player loses, where and when he comes back, when the save panel ends a run, and
 * what Revive, HeadStart, Pause and GiveUp change. Each test feeds the host click, touch and wait
 * commands in order and reads static game state between them. Wait lengths sit just either side of
 * the edge under test.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class DeathTests
{
	static Vector3 Player { get { return UserController._this.transform.position; } }

	[Fact]
	public void ABlockedPlayerDiesLosesALifeAndRespawnsSaved()
	{
		// With the character at index 4 one death still leaves two lives, so the respawn steps
		// below can be seen.
		var host = Play.Start(("passed", 1), ("selectedcharacterindex", 4));
		host.Do("click Play");
		host.Do("wait 0.1");
		Assert.Contains("(solid)", host.Do("touch zhangai"));
		Assert.Equal(AnimState.die, GameManager.animstate);
		Assert.Equal(2, GameManager.life);
		host.Do("wait 1.1");
		Assert.False(GamePanel._this.buttons[0].active);
		// About 1.1 s after the death the player is back, 115 units past the map's start marker.
		Assert.Equal(map.curmap.transform.FindChild("start").position.z + 115, Player.z);
		host.Do("wait 0.5");
		Assert.True(GamePanel._this.ready321[2].active);
		Play.Until(host, () => GameManager.animstate == AnimState.run, 3);
		host.Do("wait 0.1");
		Assert.True(GameManager.issaved && GamePanel._this.buttons[0].active);
		// Just after the restart the player is saved: zhangai colliders are triggers and kengfloor
		// stays solid.
		Assert.True(GameObject.FindWithTag("zhangai").collider.isTrigger);
		Assert.False(GameObject.FindWithTag("kengfloor").collider.isTrigger);
		// The saved state ends within about 3 s; zhangai is solid again and no further life is
		// lost.
		Play.Until(host, () => !GameManager.issaved, 3.1f);
		host.Do("wait 0.1");
		Assert.False(GameObject.FindWithTag("zhangai").collider.isTrigger);
		Assert.Equal(2, GameManager.life);
	}

	// A new player keeps his life; a passed one with the last life gets the save panel.
	[Fact]
	public void TheLastLifeEndsOnTheSavePanel()
	{
		var host = Play.Start();
		host.Do("click Play");
		host.Do("wait 0.1");
		host.Do("touch zhangai");
		host.Do("wait 1.1");
		Assert.Equal(1, GameManager.life);
		Assert.Null(Play.Find("SavePanel"));

		host = Play.Start(("passed", 1));
		host.Do("click Play");
		host.Do("wait 0.1");
		host.Do("touch zhangai");
		Assert.Equal(0, GameManager.life);
		// The save panel is absent at 0.9 s and present by 1.1 s, so it comes about a second after
		// the last life goes.
		host.Do("wait 0.9");
		Assert.Null(Play.Find("SavePanel"));
		host.Do("wait 0.2");
		Assert.NotNull(Play.Find("SavePanel"));
		Assert.All(GamePanel._this.buttons, b => Assert.False(b.active));
		Assert.False(GamePanel._this.button_energy.collider.enabled);
		Assert.Equal(AnimState.die, GameManager.animstate);
	}

	[Fact]
	public void ReviveShieldsADeathForFifteenSeconds()
	{
		var host = Play.Start(("passed", 1));
		host.Do("click Play");
		host.Do("wait 0.1");
		// Revive takes revivenum to 0, and the hit after it leaves life at 1, where the same
		// passed player in the previous test drops to 0.
		host.Do("click Revive");
		Assert.Equal(0, GameManager.revivenum);
		Assert.True(GamePanel._this.ReviveText.active);
		host.Do("touch zhangai");
		Assert.Equal(1, GameManager.life);
		Play.Until(host, () => GameManager.animstate == AnimState.run, 6);
		host.Do("click Revive");
		Assert.False(GameManager.isrevive);
		Assert.Equal("0", GamePanel._this.label_revivenum.text);
	}

	[Fact]
	public void HeadStartSpeedsAPassedPlayerOverThePits()
	{
		var host = Play.Start();
		host.Do("click Play");
		Assert.Null(Play.Find("HeadStart"));

		host = Play.Start(("passed", 1));
		host.Do("click Play");
		host.Do("wait 0.1");
		// Only a passed player is offered HeadStart; it raises speed from 400 to 600, uses the
		// last one and hides the button.
		host.Do("click HeadStart");
		Assert.Equal(600, UserController._this.speed);
		Assert.Equal(0, GameManager.headstartnum);
		Assert.Null(Play.Find("HeadStart"));
		host.Do("wait 1");
		Assert.True(GameManager.isheadstart);
		Assert.False(GameObject.FindWithTag("kengfloor").collider.isTrigger);
		Play.Until(host, () => UserController._this.speed == 400, 7.5f);
		Assert.True(GameObject.FindWithTag("kengfloor").collider.isTrigger);

		host = Play.Start(("passed", 1), ("headstartnum", 0));
		host.Do("click Play");
		// With none in stock a click at 2.9 s changes nothing, and the button is gone by 3.1 s.
		host.Do("wait 2.9");
		host.Do("click HeadStart");
		Assert.Equal(400, UserController._this.speed);
		Assert.NotNull(Play.Find("HeadStart"));
		host.Do("wait 0.2");
		Assert.Null(Play.Find("HeadStart"));
	}

	[Fact]
	public void PauseHoldsTheRunAndResumeGoesOn()
	{
		var host = Play.Start();
		host.Do("click Play");
		host.Do("wait 2");
		// Setting Jump to 0.4 s lets the test see pause rewind it to 0 and Resume restore 0.4.
		UserController._this.anim["Jump"].time = 0.4f;
		host.Do("click Pause");
		int distance = GameManager.distance;
		host.Do("wait 3");
		Assert.Equal(distance, GameManager.distance);
		Assert.Equal(0, GamePanel._this.pausepanel.transform.localPosition.x);
		Assert.Equal(0, UserController._this.anim["Jump"].time);
		host.Do("click Resume");
		Assert.Equal(0.4f, UserController._this.anim["Jump"].time);
		Assert.False(GamePanel._this.pausepanel.active);
		host.Do("wait 1");
		Assert.True(GameManager.distance > distance);
		// Paused time is not counted: 2 s before the pause plus 1 s after it give about 3 s, not
		// 6.
		Assert.InRange(Time.time - GameManager.gamestarttime, 2.9f, 3.1f);
	}

	[Fact]
	public void GivingUpShowsTheRunsFiguresAndBests()
	{
		var host = Play.Start(("passed", 1), ("maxscore", 10), ("maxcoin", 50), ("maxdistance", 10));
		host.Do("click Play");
		host.Do("wait 0.1");
		host.Do("touch gold");
		Play.Place(map._this.proparr[1], 100);
		host.Do("touch doublecoin");
		host.Do("touch zhangai");
		host.Do("wait 1.1");
		// Moving the start back 3725 s, which is 3600 + 120 + 5, shows 01 h 02 min 05 s.
		GameManager.gamestarttime = Time.time - 3725;
		Assert.Contains("ad", host.Do("click GiveUp"));
		var over = Play.Find("GameOverPanel").GetComponent<GameOverPanel>();
		Assert.False(GameManager.ingame);
		Assert.Equal(("01", "02", "05"), (over.label_hour.text, over.label_minute.text, over.label_second.text));
		Assert.True(GameManager.score > 10 && GameManager.distance > 10);
		// Score and distance beat the stored 10s and become the bests, while the single coin
		// leaves the best of 50.
		Assert.Equal((GameManager.score, 50, GameManager.distance), (GameManager.maxscore, GameManager.maxcoin, GameManager.maxdistance));
		Assert.Equal((GameManager.score.ToString(), GameManager.score.ToString(), "1"), (over.yourscore.text, over.highscore.text, over.coin.text));

		host.Do("click Home");
		host.Do("click Stats");
		var stats = Play.Find("StatsPanel").GetComponent<StatsPanel>();
		Assert.Equal(new[] { GameManager.score, GameManager.distance, 50, GameManager.score, GameManager.distance, 1 }.Select(n => n.ToString()),
			new[] { stats.highscore, stats.longestrun, stats.mostcoins, stats.lasthighscore, stats.lastlongestrun, stats.lastmostcoins }.Select(l => l.text));
		host.Do("click StatsBack");
		host.Do("click Play");
		host.Do("wait 0.1");
		// A new run starts its distance again from near zero.
		Assert.True(GameManager.ingame && GameManager.distance < 5);
	}
}
