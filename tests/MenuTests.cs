/*
 * Checks the menu side through the same host: which character the menu shows from saved values,
 * buying and selecting in the Dojo, the exit dialog that saves everything, the menu's slide-in and
 * character animations, the UI camera's viewport and the debug buttons. The exit test writes the
 * prefs file and starts again from its lines, so every value it set must survive one save and one
 * load. Buy and Select buttons count from 1 while the character arrays index from 0.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests
{
	[Fact]
	public void SavedCharacterIdlesOnTheMenuWithSelectionAndOwnership()
	{
		// The owned entries store the slot index itself, so characterowned1 = 1 and
		// characterowned4 = 4 mark slots 1 and 4, boy12 and girl1, as owned.
		Play.Start(("selectedcharacterindex", 4), ("characterowned1", 1), ("characterowned4", 4));
		var shown = Game_UI._this.UIPlayers.Where(u => u.active).ToArray();
		// Only the selected character, index 4, is shown, playing its idle clip.
		Assert.Equal(new[] { Game_UI._this.UIPlayers[4] }, shown);
		Assert.Equal("UIIdle", shown[0].animation.playing);
		Assert.Equal(CharacterType.girl1, CharacterManager.selectedcharacter);
		Assert.Equal(new[] { CharacterType.none, CharacterType.boy12, CharacterType.none, CharacterType.none, CharacterType.girl1, CharacterType.none },
			CharacterManager.characterowned);
	}

	[Fact]
	public void DojoBuysAndSelectsACharacterForTheNextRun()
	{
		var host = Play.Start(("allcoin", 30));
		host.Do("click Dojo");
		Assert.False(Game_UI._this.UIPlayers[0].active);
		Assert.True(Play.Find("selectpanel_clip").active);
		Assert.Equal("30", Play.Find("label_coin").GetComponent<UILabel>().text);
		Assert.True(Play.Find("Select1").active && Play.Find("selected1").active);
		Assert.Null(Play.Find("Select2"));

		// Buy6 is refused with 30 coins; Buy2 costs 5, taking 30 to 25 and filling slot 1.
		host.Do("click Buy6");
		Assert.Equal(30, GameManager.allcoin);
		Assert.Equal(CharacterType.none, CharacterManager.characterowned[5]);
		host.Do("click Buy2");
		Assert.Equal(25, GameManager.allcoin);
		Assert.Equal(CharacterType.boy12, CharacterManager.characterowned[1]);
		// Buying an owned character again, or the first one, costs nothing.
		host.Do("click Buy2");
		host.Do("click Buy1");
		Assert.Equal(25, GameManager.allcoin);
		// Selecting moves the marker from character 1 to 2 and brings back Select1.
		host.Do("click Select2");
		host.Do("wait 0.1");
		Assert.Equal(CharacterType.boy12, CharacterManager.selectedcharacter);
		Assert.True(Play.Find("selected2").active);
		Assert.Null(Play.Find("selected1"));
		Assert.True(Play.Find("Select1").active);

		host.Do("click DojoBack");
		host.Do("click Play");
		host.Do("wait 1");
		// The next run uses the chosen character, playerarr[1], and has two lives.
		Assert.True(CharacterManager._this.playerarr[1].active);
		Assert.Equal(2, GameManager.life);
	}

	[Fact]
	public void ExitSavesEverythingAndTheNextStartRestoresIt()
	{
		var host = Play.Start(("passed", 1), ("allcoin", 25), ("maxscore", 5000), ("maxcoin", 40), ("maxdistance", 4900),
			("attractcoinrate", 2), ("doublecoinrate", 3), ("invisiblerate", 4), ("headstartnum", 2), ("revivenum", 3), ("revivetimes", 1));
		host.Do("click Dojo");
		host.Do("wait 1");
		// Buy3 costs 10 here, so the 25 coins come back as 15 after the reload.
		host.Do("click Buy3");
		host.Do("click Select3");
		host.Do("click DojoBack");
		string exit = host.Do("click Exit");
		Assert.Contains("ad", exit);
		// Declining closes the exit panel between 0.4 and 0.6 s later.
		host.Do("click ExitNo");
		host.Do("wait 0.4");
		Assert.True(Play.Find("ExitPanel") != null);
		host.Do("wait 0.2");
		Assert.Null(Play.Find("ExitPanel"));
		host.Do("click Exit");
		Assert.Contains("saved", host.Do("click ExitYes"));
		Assert.True(host.Quitting);

		string path = Path.Combine(Path.GetTempPath(), "game-test-prefs.txt");
		// The prefs file holds one name=value line per setting, parsed into the pairs Play.Start
		// takes.
		Play.Start(File.ReadAllLines(path).Select(l => (l.Split('=')[0], int.Parse(l.Split('=')[1]))).ToArray());
		Assert.True(Game_UI._this.UIPlayers[2].active);
		Assert.Equal(CharacterType.boy21, CharacterManager.selectedcharacter);
		Assert.Equal(CharacterType.boy21, CharacterManager.characterowned[2]);
		Assert.Equal(15, GameManager.allcoin);
		Assert.Equal((5000, 40, 4900), (GameManager.maxscore, GameManager.maxcoin, GameManager.maxdistance));
		// The invisiblerate setting comes back as the shop's invisibleandspeedrate.
		Assert.Equal((2, 3, 4), (ShopPanel.attractcoinrate, ShopPanel.doublecoinrate, ShopPanel.invisibleandspeedrate));
		Assert.Equal((2, 3, 1), (GameManager.headstartnum, GameManager.revivenum, GameManager.revivetimes));

		// A weaker run in this launch leaves the saved bests as they were.
		host = Play.Start(File.ReadAllLines(path).Select(l => (l.Split('=')[0], int.Parse(l.Split('=')[1]))).ToArray());
		host.Do("click Play");
		host.Do("wait 0.1");
		host.Do("touch zhangai");
		host.Do("wait 8");
		host.Do("touch zhangai");
		host.Do("wait 1.1");
		host.Do("click GiveUp");
		Assert.NotNull(Play.Find("GameOverPanel"));
		host.Do("click Home");
		host.Do("click Exit");
		host.Do("click ExitYes");
		// The check reads the written file, not the static field.
		Assert.Contains("maxscore=5000", File.ReadAllLines(path));
	}
}

public class UITests
{
	[Fact]
	public void MenuSlidesEndInTheMenuCharactersAnimations()
	{
		var host = Play.Start();
		var uiplayer = Game_UI._this.UIPlayers[0];
		var bg = GameObject.FindWithTag("bgcollider").collider;
		Assert.True(bg.enabled);
		host.Do("wait 1.1");
		// The background collider is on at start and off by 1.1 s, and the gamename tween reports
		// to the menu character.
		Assert.False(bg.enabled);
		Assert.True(Play.Find("gamename").GetComponent<TweenPosition>().eventReceiver == uiplayer);

		host.Do("click Stats");
		host.Do("wait 0.6");
		// Opening stats plays UIJump by 0.6 s and returns to UIIdle a second later; a tap plays
		// UIJump again.
		Assert.Equal("UIJump", uiplayer.animation.playing);
		host.Do("wait 1");
		Assert.Equal("UIIdle", uiplayer.animation.playing);
		host.Do("click StatsBack");
		host.Do("tap");
		Assert.Equal("UIJump", uiplayer.animation.playing);
	}

	[Fact]
	public void TheUICameraFollowsItsCorners()
	{
		var host = Play.Start();
		Screen.width = Screen.height = 1000;
		Camera.main.orthographicSize = 500;
		var viewport = GameObject.Find("UI Camera").GetComponent<UIViewport>();
		viewport.topLeft.position = new Vector3(-400, 0, 0);
		viewport.bottomRight.position = new Vector3(-200, -300, 0);
		viewport.fullSize = 2;
		host.Do("wait 0.04");
		var rect = viewport.camera.rect;
		// Rounding to 4 places absorbs float error; the expected 0.6 size equals the 0.3 height
		// times fullSize 2.
		Assert.Equal(new[] { 0.1f, 0.2f, 0.2f, 0.3f }, new[] { rect.x, rect.y, rect.width, rect.height }.Select(v => (float)System.Math.Round(v, 4)));
		Assert.Equal(0.6f, viewport.camera.orthographicSize, 4);
	}

	[Fact]
	public void DebugButtonsMoveThePlayerOnAndQuit()
	{
		var host = Play.Start();
		host.Do("click Play");
		host.Do("wait 1");
		float z = UserController._this.transform.position.z;
		host.Do("gui Resume");
		// The debug Resume moves the player 200 plus 400/30, about 213.3 in all, compared to one
		// decimal place.
		Assert.Equal(z + 200 + 400 / 30f, UserController._this.transform.position.z, 1);
		Assert.Contains("saved", host.Do("gui Exit"));
		Assert.True(host.Quitting);
	}
}
