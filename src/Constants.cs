using UnityEngine;

/// <summary>
/// Game state shared by every scene. Statics outlive scene loads, so GameManager resets the run
/// state when a level starts.
/// </summary>
public class Constants {

	public static int selectedLevel;
	public static int scenetoload;
	public static int activePlayer;
	public static int CheckPointLeft;
	// 1 for a fall into the sea or a hurdle hit; RatingManager shows the failed menu's banner by it.
	public static int gameOverReason;

	public static bool isParkingComplete;
	public static bool isGameOver;
	public static bool isGamePause;
	public static bool isCameraAnimation;

	public static float steeringInput;
	public static float reverseInput;
	public static float brakeInput;
	public static float gearInput;
	public static float accelInput;
	public static float GameStartTime;

	public static int[] healthStatus;
	// Time limit in seconds of each of the 25 levels, level 1 at index 0.
	public static int[] timePerLevel = { 60, 60, 60, 60, 60, 60, 60, 60, 60, 60, 60, 60, 60, 60, 60, 60, 60, 60, 60, 60, 60, 60, 60, 60, 60 };
	public static int[] starsPerLevel = new int[25];

	// The promoted game AdsManager loaded last, with its three banner images.
	public static string CrossPromotionGameUrl;
	public static Sprite MenuAdsSprite;
	public static Sprite SubmenuSprite;
	public static Sprite QuitAdsSprite;
}
