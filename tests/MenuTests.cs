/*
 * Tests drive the first scene through the host's text commands ("key", "click", "set", "wait"),
 * then check tagged or named objects, stored preferences, audio volume and the engine's log. xUnit
 * builds a new instance for each test, so the constructor calls Host.Start before every test. Run
 * replays a command sequence, and Image reads a sprite name.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Scene 0 as the host starts it, driven by the host's commands.
public class MenuTests {

	public MenuTests() {
		Host.Start();
	}

	/// <summary>
	/// Commands run in order, so each one sees the state the previous one left.
	/// </summary>
	static void Run(params string[] commands) {
		foreach(string command in commands) Host.Run(command);
	}

	/// <summary>
	/// GameObject.Find returns null for a missing name, so a missing object, component or sprite
	/// throws here rather than failing an assertion.
	/// </summary>
	static string Image(string name) {
		return GameObject.Find(name).GetComponent<Image>().sprite.name;
	}

	[Fact]
	public void StartKeepsOneAdsManagerAndShowsTheFirstPromotion() {
		Assert.Single(GameObject.FindGameObjectsWithTag("AdsManager"));
		Assert.Equal("Promotions/OneIcon", Image("MenuAds"));

		// Reloading scene 0 and advancing one frame checks that starting the menu again still
		// leaves a single tagged ads manager.
		Engine.LoadScene(0);
		Engine.Frame();

		Assert.Single(GameObject.FindGameObjectsWithTag("AdsManager"));
	}

	[Fact]
	public void BackKeyOpensOneQuitDialogOnTheMainMenuOnly() {
		// A second escape must not stack another dialog, so exactly one quit menu remains.
		Run("key escape", "key escape");
		Assert.Single(GameObject.FindGameObjectsWithTag("QuitMenu"));

		// Play replaces the main menu with level selection, where escape opens no dialog.
		Run("click PlayButton", "key escape");
		Assert.Null(GameObject.FindGameObjectWithTag("QuitMenu"));
	}

	[Fact]
	public void QuitDialogCancelClosesItAndQuitEnds() {
		Run("key escape", "click Cancel");
		Assert.Null(GameObject.FindGameObjectWithTag("QuitMenu"));
		Assert.NotNull(GameObject.FindGameObjectWithTag("MainMenu"));
		Assert.False(Engine.quit);

		Run("key escape", "click Quit");
		Assert.True(Engine.quit);
	}

	[Fact]
	public void PlaySwapsTheMainMenuForLevelSelectionAndClosesTheQuitDialog() {
		Run("key escape", "click PlayButton");

		Assert.Null(GameObject.FindGameObjectWithTag("MainMenu"));
		Assert.Null(GameObject.FindGameObjectWithTag("QuitMenu"));
		Assert.NotNull(GameObject.FindGameObjectWithTag("LevelSelection"));
	}

	[Fact]
	public void RateUsAndMoreAppsOpenTheStore() {
		Run("click RateUsButton", "click MoreAppsButton");

		// Each button adds one OpenURL entry to Engine.log, in click order.
		Assert.Equal(new[] { "OpenURL market://details?id=com.example.wipeout.bikeracer", "OpenURL market://search?q=pub:Sample+Studio" }, Engine.log);
	}

	[Fact]
	public void MusicButtonTogglesAndAWakingMenuRestoresTheMute() {
		Run("click MusicButton");
		Assert.Equal(0, AudioListener.volume);
		Assert.Equal("musicoff", GameObject.Find("MusicIcon").GetComponent<UISprite>().spriteName);
		Assert.Equal("musicoff", GameObject.Find("MusicButton").GetComponent<UIButton>().pressedSprite);
		Assert.Equal(1, PlayerPrefs.GetInt("MusicStatus", 0));

		Run("click MusicButton");
		Assert.Equal(1, AudioListener.volume);
		Assert.Equal("musicon", GameObject.Find("MusicIcon").GetComponent<UISprite>().spriteName);
		Assert.Equal(0, PlayerPrefs.GetInt("MusicStatus", 0));

		// Storing MusicStatus 1 directly and then leaving and re-entering the main menu shows that
		// the menu applies the stored mute when it reappears, not just on a click.
		Run("set MusicStatus 1", "click PlayButton", "click BackButton");
		Assert.Equal(0, AudioListener.volume);
		Assert.Equal("musicoff", GameObject.Find("MusicIcon").GetComponent<UISprite>().spriteName);
	}

	[Fact]
	public void LevelSelectionSetsTheFirstLevelThenScrollsToTheCurrentOne() {
		Run("click PlayButton");
		// With no CurrentLevel stored, opening level selection stores 1.
		Assert.Equal(1, PlayerPrefs.GetInt("CurrentLevel", 0));

		Run("set CurrentLevel 5", "click BackButton", "click PlayButton");
		// For level 5, the panel shifts left by 800 so that button 5 lands at world x 0.
		Assert.Equal("(-800.00, 40.00, 0.00)", GameObject.Find("LevelPanel").transform.localPosition.ToString());
		Assert.Equal(0, GameObject.Find("5").transform.position.x);
	}

	[Fact]
	public void LevelSelectionDoesNotScrollUpToLevelThree() {
		Run("set CurrentLevel 3", "click PlayButton");

		// Level 3 leaves the panel at x 0, so scrolling starts only above it.
		Assert.Equal("(0.00, 40.00, 0.00)", GameObject.Find("LevelPanel").transform.localPosition.ToString());
	}

	[Fact]
	public void OnlyLevelsUpToOnePastTheUnlockedOnesStart() {
		// With 3 unlocked, level 5 is ignored and CurrentLevel keeps its default of 1.
		Run("set UnlockedLevels 3", "click PlayButton", "click 5");
		Assert.NotNull(GameObject.FindGameObjectWithTag("LevelSelection"));
		Assert.Equal(1, PlayerPrefs.GetInt("CurrentLevel", 0));

		// Level 4, one past the unlocked count, closes selection and starts loading.
		Run("click 4");
		Assert.Null(GameObject.FindGameObjectWithTag("LevelSelection"));
		Assert.NotNull(GameObject.Find("Loading(Clone)"));
		Assert.Equal(4, PlayerPrefs.GetInt("CurrentLevel", 0));
	}

	[Fact]
	public void BackReturnsToTheMainMenuAndNextStartsTheSelectedLevel() {
		Run("set CurrentLevel 2", "click PlayButton", "click BackButton");
		Assert.NotNull(GameObject.FindGameObjectWithTag("MainMenu"));
		Assert.Null(GameObject.FindGameObjectWithTag("LevelSelection"));

		Run("click PlayButton", "click NextButton");
		Assert.NotNull(GameObject.Find("Loading(Clone)"));
		Assert.Equal(2, Constants.selectedLevel);
	}

	[Fact]
	public void LoadingFollowsTheLoadIntoTheGameScene() {
		// After 0.02 seconds the bar and label both show 60 percent, and the icon has turned to
		// 357 degrees.
		Run("click PlayButton", "click 1", "wait 0.02");
		Assert.Equal(0.6f, GameObject.Find("LoadingBar").GetComponent<UISprite>().fillAmount);
		Assert.Equal("60%", GameObject.Find("LoadingProgress").GetComponent<UILabel>().text);
		Assert.Equal(357, GameObject.Find("LoadingIcon").transform.eulerAngles.z);

		// A further 0.1 seconds completes the load, replacing the loading screen with the game
		// manager and the first level, still with one ads manager.
		Run("wait 0.1");
		Assert.Null(GameObject.Find("Loading(Clone)"));
		Assert.NotNull(GameObject.Find("GameManager"));
		Assert.NotNull(GameObject.Find("Level01(Clone)"));
		Assert.Single(GameObject.FindGameObjectsWithTag("AdsManager"));
	}

	[Fact]
	public void PromotionClicksOpenTheGameLogAndLoadTheNextInTurn() {
		Run("click MenuAds");
		Assert.Equal("Promotions/TwoIcon", Image("MenuAds"));
		Run("click MenuAds");
		Assert.Equal("Promotions/OneIcon", Image("MenuAds"));
		// The quit dialog's ad and the level selection banner continue the same one-then-two
		// rotation, and each click logs its own Flurry event.
		Run("key escape", "click QuitMenuAd", "click Cancel", "click PlayButton", "click SubMenuBanner");

		Assert.Equal(new[] {
			"OpenURL market://details?id=com.example.promotion.one", "Flurry MenuIconClicked",
			"OpenURL market://details?id=com.example.promotion.two", "Flurry MenuIconClicked",
			"OpenURL market://details?id=com.example.promotion.one", "Flurry QuickAdClicked",
			"OpenURL market://details?id=com.example.promotion.two", "Flurry SubmenuIconClicked" }, Engine.log);
	}

	[Fact]
	public void BannersWithoutASpriteHideTheirParentButTheQuitAdOnlyItsImage() {
		// The sprites are cleared before any menu opens, so every banner sees null.
		Constants.MenuAdsSprite = null;
		Constants.SubmenuSprite = null;
		Constants.QuitAdsSprite = null;

		Run("click PlayButton");
		Assert.Null(GameObject.Find("SubMenuAds"));
		Run("click BackButton", "key escape");
		Assert.Null(GameObject.Find("MenuAdsBanner"));
		Assert.False(GameObject.Find("QuitMenuAd").GetComponent<Image>().enabled);
	}
}
