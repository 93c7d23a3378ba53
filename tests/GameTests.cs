/*
 * Runs the example's menu and level scenes on the stub engine and checks the game from the
 * outside. The checks cover saved progress and its look on the menu, page sliding, placing pieces,
 * completion, hints, the rate prompt, ads, volume, the logo and analytics. The constructor gives
 * each test a freshly built menu, with preferences cleared and the pointer up, and catches what
 * the stubs print through a redirected console. Input goes through Program's Tap, Drag and Wait,
 * which run engine frames, so each assertion sees the state after those frames. Since the engine,
 * the preferences and game keep static state, tests run one at a time.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test drives the scenes that the example builds, through its tap, drag and wait helpers.</summary>
public class GameTests {
	/// <summary>
	/// Collects the ad, analytics and url lines the stubs print, for the assertions that search
	/// them.
	/// </summary>
	readonly StringWriter output = new StringWriter();

	public GameTests() {
		Console.SetOut(output);
		PlayerPrefs.DeleteAll();
		// Lifts a pointer that an earlier test may have left held, so the next down is seen as a
		// press.
		Engine.Pointer(0, 0, false);
		Program.Start();
	}

	static main Open(int level) {
		// Set before the load, as the level scene is built from this shared number. The Wait then
		// runs frames so main has started before it is returned.
		game.level = level;
		Application.LoadLevel("level");
		Program.Wait(0.1f);
		return GameObject.Find("grid").GetComponent<main>();
	}

	// Drags a piece from the tray so that the pointer is let go at x,y.
	static void Place(int id, float x, float y) {
		// Starts the drag at the first cell of the tray piece and stops after that one drag. A
		// piece with no cells is left alone, and a missing tray piece throws.
		foreach (Transform cell in GameObject.Find("icon_" + id).transform) {
			Program.Drag(cell.position.x, cell.position.y, x, y);
			return;
		}
	}

	static void SolveLevel1() {
		Place(1, 0, 1);
		Place(2, 1, 1);
	}

	/// <summary>
	/// Each reload is followed by 0.05 seconds, about three frames.
	/// </summary>
	static void Reload(main m, int times) {
		for (int i = 0; i < times; i++) {
			m.level();
			Program.Wait(0.05f);
		}
	}

	static Color32 Look(string button) { return GameObject.Find(button).GetComponent<SpriteRenderer>().color; }
	static Color32 Text(string button) { return GameObject.Find(button).GetComponent<level_butt>().text.GetComponent<TextMesh>().color; }
	static float CameraX() { return Camera.main.transform.position.x; }

	[Fact]
	public void MenuShowsFourPagesOfNumberedButtonsInTheirSavedLook() {
		// Saved values as the other tests use them: 1 for a finished level, 2 for an opened one,
		// and nothing (read as 0) for neither. Start then rebuilds the menu from them.
		PlayerPrefs.SetInt("level_1", 1);
		PlayerPrefs.SetInt("level_2", 2);
		Program.Start();
		Assert.Equal(Enumerable.Range(1, 100), UnityEngine.Object.FindObjectsOfType<level_butt>().Select(b => b.level).OrderBy(n => n));
		Assert.Equal("100", GameObject.Find("100").GetComponent<level_butt>().text.GetComponent<TextMesh>().text);
		// Buttons 1 and 26 sit one page, 10 units, apart, so a page holds 25 buttons.
		Assert.Equal(10, GameObject.Find("26").transform.position.x - GameObject.Find("1").transform.position.x, 3);
		Assert.Equal(new[] { "1", "2", "3", "4" }, UnityEngine.Object.FindObjectsOfType<TextMesh>().Where(t => t.name == "page_info").Select(t => t.text));
		Assert.Equal((255, 0), (Look("1").a, Text("1").b));
		Assert.Equal((180, 255), (Look("2").a, Text("2").b));
		Assert.Equal(100, Look("3").a);
	}

	[Fact]
	public void ArrowsSlideTheCameraAPage() {
		// The right arrow's place, as Program.Arrow puts it. A second of frames lets the slide
		// finish.
		Program.Tap(4, 0.6f);
		Program.Wait(1);
		Assert.Equal(10, CameraX(), 3);
		Program.Tap(-4, 0.6f);
		Program.Wait(1);
		Assert.Equal(0, CameraX(), 3);
	}

	[Fact]
	public void PagesStayInRangeAndSetPageReachesThePage() {
		camera_menu slide = Camera.main.GetComponent<camera_menu>();
		// Prev on page 0, Next on the last page and SetPage all stay within pages 0 to 3.
		slide.Prev();
		Program.Wait(0.5f);
		Assert.Equal((0, 0f), (slide.page, CameraX()));
		slide.SetPage(3);
		Program.Wait(1);
		Assert.Equal(30, CameraX(), 3);
		slide.Next();
		Program.Wait(0.5f);
		Assert.Equal((3, 30f), (slide.page, CameraX()));
	}

	[Fact]
	public void TappingAButtonOpensItsLevel() {
		AudioSource music = GameObject.Find("music").GetComponent<AudioSource>();
		// This point lies in level button 2's box on the first page. Opening the level saves it as
		// 2 and stops the menu music.
		Program.Tap(-0.8f, 2.8f);
		Assert.Equal((2, "level"), (game.level, Application.loadedLevelName));
		Assert.False(music.isPlaying);
		Assert.Equal(4, UnityEngine.Object.FindObjectsOfType<SpriteRenderer>().Count(s => s.name.StartsWith("g_")));
		Assert.NotNull(GameObject.Find("icon_2"));
		Assert.Equal(2, PlayerPrefs.GetInt("level_2"));
	}

	[Fact]
	public void ADraggedPieceSnapsToTheBoardAndSortsLowerCellsInFront() {
		Open(1);
		// The drop point is snapped onto the board, and the piece covers cells [6,5] and [6,6] of
		// game.pole.
		Place(1, 0.2f, 1.1f);
		Transform piece = GameObject.Find("1").transform;
		Assert.Equal((0f, 4f), (piece.position.x, piece.position.y));
		Assert.Equal((1, 1), (game.pole[6, 5], game.pole[6, 6]));
		int[] order = piece.Cast<Transform>().Select(c => c.GetComponent<SpriteRenderer>().sortingOrder).ToArray();
		Assert.Equal(new[] { 6, 8 }, order);
		// Pressing on the piece lifts it: its orders rise by 10 while held. Moving it down 2.5
		// units raises them 5 more, so lower cells stay in front.
		Engine.Pointer(0, 2, true);
		Program.Wait(0.05f);
		Assert.Equal(new[] { 16, 18 }, piece.Cast<Transform>().Select(c => c.GetComponent<SpriteRenderer>().sortingOrder));
		Engine.Pointer(0, -0.5f, true);
		Program.Wait(0.05f);
		Assert.Equal(new[] { 21, 23 }, piece.Cast<Transform>().Select(c => c.GetComponent<SpriteRenderer>().sortingOrder));
	}

	[Fact]
	public void DropsOntoAPieceOrIntoTheTrayGoBackToTheTray() {
		Open(1);
		Place(1, 0, 1);
		// A drop onto a taken cell, and below it a drop into the tray, both send the piece back as
		// its tray icon.
		Place(2, 0, 1);
		Assert.Null(GameObject.Find("2"));
		Assert.NotNull(GameObject.Find("icon_2"));
		Place(2, 2, -6);
		Assert.Null(GameObject.Find("2"));
		Assert.NotNull(GameObject.Find("icon_2"));
		Assert.Equal(1, game.pole[6, 5]);
		// Pieces sent back to the tray leave no cell behind, there or on the board.
		Program.Drag(0, 2, 2, -4);
		Assert.Null(GameObject.Find("1"));
		Place(1, 0, 0);
		Place(2, 1, 1);
		Program.Drag(0, 2, 1, 3);
		Program.Drag(1, 3, 0, 3);
		Assert.Equal(2, game.pole[6, 5]);
		// A drop beyond the top left corner is kept on the board's array.
		Place(1, -9, 9);
		Assert.Equal(1, game.pole[0, 1]);
	}

	[Fact]
	public void AFilledBoardSavesTheLevelPopsThePiecesAndOpensTheDialog() {
		Open(1);
		SolveLevel1();
		// Finishing saves level 1 as finished and opens level 2 without finishing it.
		Assert.Equal((1, 2), (PlayerPrefs.GetInt("level_1"), PlayerPrefs.GetInt("level_2")));
		Assert.NotNull(GameObject.Find("fx"));
		// The blocks are gone within 3.5 seconds, but the dialog only comes between 3.5 and 4.5
		// seconds.
		Program.Wait(3.5f);
		Assert.DoesNotContain(UnityEngine.Object.FindObjectsOfType<SpriteRenderer>(), s => s.sprite.name.StartsWith("block"));
		Assert.Null(GameObject.Find("DIALOG"));
		Program.Wait(1);
		Assert.NotNull(GameObject.Find("DIALOG"));
	}

	[Fact]
	public void OpeningKeepsAFinishedLevelAndFinishingKeepsAFinishedNext() {
		PlayerPrefs.SetInt("level_1", 1);
		// Neither value drops back to 2: opening keeps level 1 finished, and finishing it keeps
		// level 2 finished.
		PlayerPrefs.SetInt("level_2", 1);
		Open(1);
		Assert.Equal(1, PlayerPrefs.GetInt("level_1"));
		SolveLevel1();
		Assert.Equal(1, PlayerPrefs.GetInt("level_2"));
	}

	[Fact]
	public void NextLoadsTheNextLevelAndClosesTheDialog() {
		main m = Open(1);
		SolveLevel1();
		Program.Wait(4.5f);
		// A tap away from the next button leaves the dialog open; the tap at (0, -2) hits the
		// button.
		Program.Tap(0, 3);
		Assert.NotNull(GameObject.Find("DIALOG"));
		Program.Tap(0, -2);
		Assert.Null(GameObject.Find("DIALOG"));
		Assert.Equal(2, m.loadlevel);
		Assert.NotNull(GameObject.Find("icon_2"));
	}

	[Fact]
	public void HintsOutlineEachPieceWhereItBelongsForAWhile() {
		main m = Open(90);
		string[] level = File.ReadAllLines(Path.Combine(Application.dataPath, "StreamingAssets", "90.txt"));
		for (int id = 1; id <= 4; id++) m.hint();
		for (int id = 1; id <= 4; id++) {
			// Each outline cell's world position is turned back into the file's coordinates with x
			// + 2 and 5 − y. A cell at (1, 3) is written as i1x3y2.
			var cells = GameObject.Find(id + "_hint").transform.Cast<Transform>().Select(c => "i" + id + "x" + (c.position.x + 2) + "y" + (5 - c.position.y));
			Assert.Equal(level.Where(l => l.StartsWith("i" + id)).OrderBy(l => l), cells.OrderBy(l => l));
		}
		Program.Wait(2);
		Assert.Null(GameObject.Find("1_hint"));
	}

	[Fact]
	public void TheRatePromptOpensOnThe21stLoadUntilRated() {
		main m = Open(1);
		// The Open plus 19 reloads make 20 loads with no prompt. The next reload is the 21st, and
		// its prompt is then tapped.
		Reload(m, 19);
		Assert.Null(GameObject.Find("rateme"));
		Reload(m, 1);
		Program.Tap(4.5f, 5);
		Assert.Equal(1, PlayerPrefs.GetInt("rateme"));
		Assert.Contains("open url https://example.com/rate", output.ToString());
		// Hidden here so that the 21 further loads can show the prompt is not opened again once
		// rated.
		m.rateme.SetActive(false);
		Reload(m, 21);
		Assert.Null(GameObject.Find("rateme"));
	}

	[Fact]
	public void AdsShowABannerAnInterstitialAfterAHintAndARectangleOnCompletion() {
		main m = Open(1);
		Assert.Contains("ad ADMOB_BANNER_UNIT_ID: show banner", output.ToString());
		m.hint();
		Reload(m, 1);
		Assert.Contains("ad ADMOB_INTERSTITIAL_UNIT_ID: show interstitial", output.ToString());
		SolveLevel1();
		Assert.Contains("ad ADMOB_COMPLETE_UNIT_ID: load MediumRectangle banner at Bottom, hidden", output.ToString());
	}

	[Fact]
	public void TheInterstitialComesOnThe11thLoad() {
		main m = Open(1);
		// The Open plus 9 reloads make 10 loads with no interstitial; the 11th brings it.
		Reload(m, 9);
		Assert.DoesNotContain("show interstitial", output.ToString());
		Reload(m, 1);
		Assert.Contains("ad ADMOB_INTERSTITIAL_UNIT_ID: show interstitial", output.ToString());
	}

	[Fact]
	public void VolumeStartsOnAndATapTurnsItOffAndSavesIt() {
		SpriteRenderer button = GameObject.Find("volume").GetComponent<SpriteRenderer>();
		Assert.Equal((1f, "sound_on"), (AudioListener.volume, button.sprite.name));
		// The volume button's place, as Program.Menu puts it.
		Program.Tap(4, -3.5f);
		Assert.Equal((0f, "sound_off", 0), (AudioListener.volume, button.sprite.name, PlayerPrefs.GetInt("volume")));
	}

	[Fact]
	public void TheSavedVolumeIsRestoredByTheNextStart() {
		PlayerPrefs.SetInt("first", 1);
		// Both values as an earlier run would leave them. Start rebuilds the menu, which reads
		// them back.
		PlayerPrefs.SetInt("volume", 0);
		Program.Start();
		Assert.Equal((0f, "sound_off"), (AudioListener.volume, GameObject.Find("volume").GetComponent<SpriteRenderer>().sprite.name));
	}

	[Fact]
	public void TheLogoStaysUntilThePanelIsHiddenWhichQuits() {
		Assert.True(ValraTiaPanel.isFirst());
		Program.Wait(2.5f);
		Assert.NotNull(GameObject.Find("logo"));
		Program.Wait(1);
		Assert.Null(GameObject.Find("logo"));
		// Cleared so the final assertion sees only the quit caused by hiding the panel.
		Engine.quit = false;
		// These points are tested against GUI rectangles in raw pointer coordinates, not in world
		// units.
		Program.Tap(50, 15);
		Assert.True(ValraTiaPanel.isShow());
		Program.Tap(150, 15);
		Assert.Equal((false, false, true), (ValraTiaPanel.isShow(), ValraTiaPanel.isFirst(), Engine.quit));
		Program.Start();
		Assert.Null(GameObject.Find("logo"));
	}

	[Fact]
	public void AnalyticsSendsTheSampleHitsInOrder() {
		// The hits were printed while the constructor built the menu. Trim drops the carriage
		// return that splitting on '\n' leaves with Windows line ends.
		string[] hits = output.ToString().Split('\n').Where(l => l.StartsWith("analytics UA-0000000-1 puzzle 0.0.1: ")).ToArray();
		Assert.Equal(new[] { "session start", "app view SampleScreen", "event eventCategory/eventAction label eventLabel value 1234", "session end" }, hits.Select(h => h.Split(": ")[1].Trim()));
	}

	[Fact]
	public void WithoutAutoConnectAnalyticsWaitsForConnect() {
		CGoogleAnalytics ga = new GameObject("ga").AddComponent<CGoogleAnalytics>();
		ga.autoConnect = false;
		Assert.Null(ga.analytics);
		ga.Connect();
		Assert.NotNull(ga.analytics);
	}

	[Fact]
	public void TheDebugViewShowsTheBoard() {
		main m = Open(1);
		m.debug = true;
		Place(1, 0, 1);
		// The debug view names a text per cell as d, x and y, showing that cell's game.pole value:
		// 1 where the piece lies and 0 beside it.
		Assert.Equal(("1", "0"), (GameObject.Find("d6x5").GetComponent<TextMesh>().text, GameObject.Find("d7x5").GetComponent<TextMesh>().text));
	}
}
