/*
 * Checks what each pickup does to a run in progress: coins and their sound, double coin, the
 * magnet, invisibility with speed, the jump board and the energy rings for new and passed players.
 * Each test places the needed prefab with Play.Place, touches it by tag and reads counters,
 * labels, sound and collider flags. Timed effects are bounded with Play.Until, followed by a short
 * wait before the end's effects are checked.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PickupTests
{
	static Vector3 Player { get { return UserController._this.transform.position; } }

	[Fact]
	public void CoinsCountTwiceUnderDoubleCoinAndChainTheirSound()
	{
		var host = Play.Start(("allcoin", 5));
		host.Do("click Play");
		var row = Play.Place(map._this.roofgold, 300);
		var sound = GameObject.FindWithTag("goldmusic").audio;
		host.Do("touch gold");
		// A coin adds one to both the run's count and the saved total, 5 + 1 = 6, and leaves two
		// coins in the row.
		Assert.Equal((1, 6), (GameManager.coin, GameManager.allcoin));
		Assert.Equal(2, row.transform.Cast<Transform>().Count());
		Assert.Equal(1f, sound.pitch);
		host.Do("touch gold");
		host.Do("touch gold");
		// Quick successive coins raise the pitch: 1.0 on the first and 1.1 on the third is 0.05
		// per coin.
		Assert.Equal(1.1f, sound.pitch, 3);

		Play.Place(map._this.proparr[1], 200);
		host.Do("touch doublecoin");
		Assert.True(GamePanel._this.DoubleCoinText.active);
		Assert.Equal(Color.cyan, GameManager._this.MagnetEffect.renderer.material.GetColor("_TintColor"));
		int distance = GameManager.distance;
		host.Do("wait 1");
		// Distance grows by about 40 in one second here.
		Assert.InRange(GameManager.distance - distance, 38, 42);
		Play.Place(map._this.roofgold, 300);
		host.Do("touch gold");
		// Under double coin one coin counts twice: coin 3 becomes 5 and allcoin 8 becomes 10;
		// after the one-second gap the pitch is back at 1.
		Assert.Equal((5, 10), (GameManager.coin, GameManager.allcoin));
		Assert.Equal(1f, sound.pitch);
	}

	[Fact]
	public void MagnetPullsCoinsAndSharesTheEffectWithDoubleCoin()
	{
		var host = Play.Start(("doublecoinrate", 2));
		host.Do("click Play");
		var effect = GameManager._this.MagnetEffect.GetComponent<ParticleSystem>();
		Play.Place(map._this.proparr[0], 200);
		host.Do("touch attractcoin");
		Assert.True(GamePanel._this.AutoCoinText.active);
		var row = Play.Place(map._this.roofgold, 250);
		// Shifted 60 sideways, the row's three coins still all reach the player within a second.
		row.transform.position += new Vector3(60, 0, 0);
		host.Do("wait 0.1");
		Assert.True(effect.enableEmission);
		host.Do("wait 1");
		Assert.Equal((3, 3, 0), (GameManager.coin, GameManager.allcoin, row.transform.Cast<Transform>().Count()));
		Play.Place(map._this.proparr[2], 100);
		host.Do("touch invisibleandspeed");
		// The magnet keeps working during invisibility with speed: the second row brings the count
		// to 6.
		row = Play.Place(map._this.roofgold, 250);
		host.Do("wait 1");
		Assert.Equal((6, 0), (GameManager.coin, row.transform.Cast<Transform>().Count()));

		Play.Place(map._this.proparr[1], 100);
		host.Do("touch doublecoin");
		// The effect stays on after the magnet ends while double coin lasts, and goes off once
		// both are over.
		Play.Until(host, () => !GameManager.isattractcoin, 5);
		host.Do("wait 0.1");
		Assert.True(effect.enableEmission);
		Play.Until(host, () => !GameManager.isdoublecoin, 7);
		host.Do("wait 0.1");
		Assert.False(effect.enableEmission);

		Play.Place(map._this.proparr[0], 100);
		host.Do("touch attractcoin");
		Assert.False(GamePanel._this.AutoCoinText.active);
		Assert.Equal(1, GameManager.attractcointimes);
	}

	[Fact]
	public void InvisibilityAndSpeedLetThePlayerThroughThenWearOff()
	{
		var host = Play.Start();
		host.Do("click Play");
		Play.Place(map._this.proparr[2], 200);
		host.Do("touch invisibleandspeed");
		Assert.Equal(600, UserController._this.speed);
		Assert.True(GamePanel._this.InvisibleAndSpeedText.active);
		host.Do("wait 1");
		Play.Place(map._this.proparr[2], 100);
		host.Do("touch invisibleandspeed");
		// The second pickup at 1 s restarts the timer, so the warning comes 3 to 3.3 s and the end
		// 5 to 5.2 s after it.
		float restart = Time.time;
		Assert.Equal(600, UserController._this.speed);
		Play.Place(map._this.bambooarr[2], 300);
		// While invisible the zhangai touch is not reported solid and the player keeps running.
		Assert.DoesNotContain("solid", host.Do("touch zhangai"));
		Assert.Equal(AnimState.run, GameManager.animstate);
		Play.Until(host, () => GameManager.iswarning, 3.5f);
		Assert.InRange(Time.time - restart, 3f, 3.3f);
		Play.Until(host, () => UserController._this.speed == 400, 2);
		Assert.InRange(Time.time - restart, 5f, 5.2f);
		Assert.False(GameObject.FindWithTag("zhangai").collider.isTrigger);
	}

	[Fact]
	public void JumpBoardLiftsThePlayerAndScrollsAreCutInTheAir()
	{
		var host = Play.Start();
		host.Do("click Play");
		Play.Place(map._this.tiaoban, 200);
		Play.Place(map._this.juanzhou, 300);
		host.Do("touch tiaoban");
		Assert.Equal(AnimState.jump, GameManager.animstate);
		Assert.True(GameObject.FindWithTag("jumpmusic").audio.isPlaying);
		host.Do("wait 0.1");
		// The board lifts the player above the ground level of -90, where he lands once running
		// resumes.
		Assert.True(Player.y > -90);
		host.Do("touch juanzhou");
		Assert.Equal(AnimState.jump, GameManager.animstate);
		Assert.True(GameObject.FindWithTag("cutmusic").audio.isPlaying);
		// A juanzhou touched mid-air shows the sword, counts once and does not end the jump.
		Assert.True(UserController._this.transform.FindChild("sword").gameObject.active);
		Assert.Equal(1, GameManager.juanzhou);
		Play.Until(host, () => GameManager.animstate == AnimState.run, 2);
		Assert.Equal(-90, Player.y);
	}

	[Fact]
	public void ANewPlayerLearnsTheEnergyTap()
	{
		var host = Play.Start();
		host.Do("click Play");
		host.Do("wait 0.2");
		var gp = GamePanel._this;
		// A new player sees the mobile prompt at 0.2 s, gone by 1.2 s, with the bar at one eighth.
		Assert.True(gp.mobile.active);
		host.Do("wait 1");
		Assert.False(gp.mobile.active);
		Assert.Equal(0.125f, gp.filled_energy.fillAmount);
		// A ring empties that last eighth, so the game pauses on the training arrow and the energy
		// button pulses.
		host.Do("touch guangquan");
		Assert.Equal(0f, gp.filled_energy.fillAmount);
		Assert.True(GameManager.ispaused && gp.trainingarrow.active);
		Assert.False(gp.filled_energy.gameObject.active);
		Assert.True(gp.button_energy.GetComponent<TweenScale>().enabled);

		// The click ends the lesson: the player is marked passed and gets a full bar, during which
		// zhangai is not solid until isenergy ends.
		host.Do("click Energy");
		Assert.False(GameManager.ispaused || gp.trainingarrow.active);
		Assert.True(GameManager.ispassed && gp.HideText.active && gp.filled_energy.gameObject.active);
		Assert.Equal(1f, gp.filled_energy.fillAmount);
		Play.Place(map._this.bambooarr[2], 300);
		Assert.DoesNotContain("solid", host.Do("touch zhangai"));
		Play.Until(host, () => !GameManager.isenergy, 5);
		host.Do("wait 0.1");
		Assert.False(GameObject.FindWithTag("zhangai").collider.isTrigger);
	}

	// A passed player: each ring drains an eighth, an empty bar pulses without pausing, no tilt prompt.
	[Fact]
	public void RingsDrainThePassedPlayersEnergy()
	{
		var host = Play.Start(("passed", 1));
		host.Do("click Play");
		host.Do("wait 0.2");
		var gp = GamePanel._this;
		Assert.False(gp.mobile.active);
		Assert.Equal(1f, gp.filled_energy.fillAmount);
		Play.Place(map._this.guangquan, 100);
		host.Do("touch guangquan");
		// Each ring takes an eighth, 1 to 0.875; forced to 0.125, the next ring empties the bar
		// without pausing.
		Assert.Equal(0.875f, gp.filled_energy.fillAmount);
		gp.filled_energy.fillAmount = 0.125f;
		Play.Place(map._this.guangquan, 100);
		host.Do("touch guangquan");
		Assert.False(GameManager.ispaused);
		Assert.False(gp.filled_energy.gameObject.active);
		Assert.True(gp.button_energy.GetComponent<TweenScale>().enabled);
	}
}
