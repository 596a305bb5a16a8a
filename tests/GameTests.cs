// Each job as the example plays it (a level from a map, typed keys, the grid it prints), then the rules that the jobs rest on.
using UnityEngine;
using Xunit;

public class GameTests {

	/// <summary>
	/// Level.type runs one second for each key, which is 50 frames of 0.02 seconds.
	/// </summary>
	static string play(string keys, string map) {
		Level.load(map);
		Level.type(keys);
		return Level.show();
	}

	[Fact]
	public void walkMovesThePlayerOneCellAndTurnsItsSprite() {
		// A one-row map. The press moves P from column 2 to 1, and a negative x scale marks it
		// facing left.
		Assert.Equal("level 0\n.P...\n", play("l", "..P.."));
		Assert.True(GameObject.Find("P").transform.localScale.x < 0);
		Level.type("r");
		Assert.Equal("level 0\n..P..\n", Level.show());
		Assert.True(GameObject.Find("P").transform.localScale.x > 0);
	}

	[Fact]
	public void aHeldKeyKeepsThePlayerWalking() {
		// Right is held for 25 frames, then released for one more second, and the test expects P
		// to have gone from column 0 to 4.
		Level.load("P.....");
		Input.held.Add(KeyCode.RightArrow);
		Level.run(0.5f);
		Input.held.Clear();
		Level.run(1);
		Assert.Equal("level 0\n....P.\n", Level.show());
	}

	[Fact]
	public void walkStopsAtAWallTypePieceAWindowAndTheGridsEdge() {
		Assert.Equal("level 0\nP~\n", play("r", "P~"));
		// "window 1 0 1 1" is a 1 by 1 box centred on cell (1, 0). It prints as w because no piece
		// stands there.
		Assert.Equal("level 0\nPw\n", play("r", "P.\nwindow 1 0 1 1"));
		Assert.Equal("level 0\nP\n", play("l", "P"));
	}

	[Fact]
	public void pushMovesARowOfPiecesUntilTheLastIsBlocked() {
		// Press 1 takes P to cell 1. Press 2 pushes b and T to 3 and 4, and press 3 pushes them to
		// 4 and 5. At press 4, T meets # at 6 and the whole row stays.
		Assert.Equal("level 0\n...PbT#\n", play("rrrr", "P.bT..#"));
	}

	[Fact]
	public void aRowStaysWhenItsLastPieceMeetsTheEdgeAGlitchBoulderOrAWindow() {
		Assert.Equal("level 0\nPbT\n", play("r", "PbT"));
		Assert.Equal("level 0\nPbbG\n", play("r", "PbbG"));
		Assert.Equal("level 0\nPbOw\n", play("r", "PbO.\nwindow 3 0 1 1"));
		// Unlike O, the X button enters the window's cell, and it prints as X because a piece
		// outranks the w.
		Assert.Equal("level 0\n.PX\n", play("r", "PX.\nwindow 2 0 1 1"));
	}

	[Fact]
	public void aTorchLightsABombThatExplodesIntoFlames() {
		Level.load("...#.\nPT.O.\n.....");
		Bomb bomb = GameObject.Find("O").GetComponent<Bomb>();
		Level.type("r");
		// The flames fill the 3 by 3 square around the bomb at (3, 1), except the cells of # and
		// T. Each of those would print * if it held a flame, since * comes before both in PIECES.
		Assert.Equal("level 0\n..*#*\n.PT**\n..***\n", Level.show());
		Assert.Same(bomb.litSprite, bomb.GetComponent<SpriteRenderer>().sprite);
		Assert.Equal(new[] { bomb.litSound }, bomb.GetComponent<AudioSource>().played);
		Assert.Equal(new[] { bomb.explosionSound }, GridManager.instance.GetComponent<AudioSource>().played);
		Level.type(".");
		Assert.Equal("level 0\n...#.\n.PT..\n.....\n", Level.show());
	}

	[Fact]
	public void aFlameLightsTheBombBesideItButABombUnderAWindowStays() {
		Assert.Equal("level 0\n.PT..\n", play("r..", "PT.OO"));
		// The second bomb sits under a window at cell 3 and is still there after the flames.
		Assert.Equal("level 0\n.PTO\n", play("r..", "PT.O\nwindow 3 0 1 1"));
	}

	[Fact]
	public void aFlamePushesAWindowSidewaysWhenItsCentreLiesFarFromTheBomb() {
		// A 6-cell window centred at 6.5 lies 3.5 cells from the bomb and is expected to move one
		// cell right, onto cells 5 to 9. A 2-cell window centred at 4.5 stays on cells 4 and 5.
		Assert.Equal("level 0\n.PT..wwwww\n", play("r.", "PT.O......\nwindow 4 0 6 1"));
		Assert.Equal("level 0\n.PT.ww\n", play("r.", "PT.O..\nwindow 4 0 2 1"));
	}

	[Fact]
	public void aWindowBlastedOntoAnEnemySquishesIt() {
		Level.load("...E\n....\n....\n....\n....\nPT.O\nwindow 3 1 1 4");
		Enemy enemy = GameObject.Find("E").GetComponent<Enemy>();
		Vector3 rest = Camera.main.transform.localPosition;
		Level.type("r");
		Level.run(0.3f);
		// The window first covered rows 1 to 4 of column 3; now it covers rows 2 to 4 plus the
		// enemy's row 5, where E prints over it.
		Assert.Equal("level 0\n...E\n...w\n...w\n...w\n....\n.PT.\n", Level.show());
		Assert.Same(enemy.squishSprite, enemy.GetComponent<SpriteRenderer>().sprite);
		Assert.False(enemy.hasType(GridPiece.WALL_TYPE));
		Assert.True(GameObject.Find("ninjaaudio").GetComponent<AudioSource>().isPlaying);
		// The shake is still on 0.3 seconds after the blast; one more second lets it end and
		// restores the rest position.
		Assert.NotEqual(rest, Camera.main.transform.localPosition);
		Level.type(".");
		Assert.Equal(rest, Camera.main.transform.localPosition);
	}

	[Fact]
	public void theLadderLeadsToTheNextLevel() {
		// Stepping onto H at cell 1 loads the second map. The engine rebuilds at the end of the
		// frame, so the printed level is 1.
		Level.load("PH", "..\nP.");
		Level.type("r");
		Assert.Equal("level 1\n..\nP.\n", Level.show());
	}

	[Fact]
	public void theAmuletShowsItsMessageAndPausesTheGame() {
		// The box covers cell 0. After the amulet is taken, a further press changes nothing while
		// the game is paused.
		Assert.Equal("level 0\n.P.\nmessage\npaused\n", play("r", "PA.\nmessage 0 0 1 1"));
		Level.type("r");
		Assert.Equal("level 0\n.P.\nmessage\npaused\n", Level.show());
	}

	[Fact]
	public void theGlitchBoulderShowsTheErrorHoldsThePlayerAndIsGone() {
		Level.load("PG.\nmessage 2 0 1 1");
		// The two presses are 3 frames apart; the player ends at cell 1 with the boulder gone, the
		// message shown and the game not paused.
		Input.pressed.Add(KeyCode.RightArrow);
		Level.run(0.06f);
		Input.pressed.Add(KeyCode.RightArrow);
		Level.run(1);
		Assert.Equal("level 0\n.P.\nmessage\n", Level.show());
		Assert.Null(GameObject.Find("G"));
	}

	[Fact]
	public void pushingTheXButtonOnItsShownBoxClosesIt() {
		// The 2-cell box covers cells 2 and 3, where the X button sits once the boulder has shown
		// it.
		Assert.Equal("level 0\n..P.\n", play("rr", "PGX.\nmessage 2 0 2 1"));
	}

	[Fact]
	public void theXButtonOffItsBoxOrWithTheBoxHiddenIsOnlyPushed() {
		Assert.Equal("level 0\n..PX.\nmessage\n", play("rr", "PGX..\nmessage 4 0 1 1"));
		// Here no boulder shows the box first, so the X button is only pushed.
		Assert.Equal("level 0\n.PX.\n", play("r", "PX..\nmessage 1 0 2 1"));
	}

	[Fact]
	public void fakeErrorOneGivesWayToErrorTwoWhichThenCloses() {
		Level.load(".");
		FakeError errors = new GameObject("errors").AddComponent<FakeError>();
		errors.error1 = new GameObject("error1");
		errors.error2 = new GameObject("error2");
		errors.error2.SetActive(false);
		errors.errorOneDone();
		// Runs exactly one frame, enough for the queued destroy of error1 to make it compare as
		// false.
		Level.run(Level.STEP);
		Assert.False(errors.error1);
		Assert.True(errors.error2.activeInHierarchy);
		errors.errorTwoDone();
		Assert.False(errors.error2.activeInHierarchy);
	}

	[Fact]
	public void sleepStopsGameTimeForRealSecondsAndQuitEndsTheGame() {
		Level.load("P");
		GridManager.instance.sleep(0.1f);
		Level.run(Level.STEP);
		Assert.Equal(0, Time.timeScale);
		// The 150 ms real wait outlasts the 0.1-second sleep, so the next frame finds the time
		// scale back at 1.
		System.Threading.Thread.Sleep(150);
		Level.run(Level.STEP);
		Assert.Equal(1, Time.timeScale);
		Level.type("q");
		Assert.False(Engine.running);
	}
}
