// The host: does the part of the Unity engine that loads the game's scenes and prefabs, feeds its
// input and reports physics contacts. Scenes and prefabs are built here in code, with the names,
// tags and fields the scripts look up; commands come one a line on standard input.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Utility;

public static class Host {

	// Trigger contacts the active Player stays in; OnTriggerStay is sent each frame.
	static readonly List<string> stays = new List<string>();

	public static void Main() {
		Start();
		string line;
		while(!Engine.quit && (line = Console.ReadLine()) != null) {
			Console.WriteLine("> " + line);
			try {
				Run(line);
			} catch(Exception e) {
				Console.WriteLine("cannot run that: " + e.Message);
			}
		}
	}

	public static void Start() {
		Engine.Reset();
		stays.Clear();
		Engine.Register("AdsManager", () => { GameObject ads = Make("AdsManager", null, "AdsManager"); ads.AddComponent<AdsManager>(); return ads; });
		Engine.Register("Menu/MainMenu", MainMenu);
		Engine.Register("Menu/QuitMenu", () => {
			GameObject menu = Make("QuitMenu", null, "QuitMenu");
			foreach(string name in new[] { "Quit", "Cancel" }) {
				GameObject button = Make(name, menu);
				button.AddComponent<Button>();
				button.AddComponent<QuitButtonListener>();
			}
			Banner("QuitMenuAd", menu);
			return menu;
		});
		Engine.Register("Menu/LevelSelection", () => {
			GameObject menu = Make("LevelSelection", null, "LevelSelection");
			GameObject panel = Make("LevelPanel", menu);
			panel.transform.localPosition = new Vector3(0, 40, 0);
			panel.AddComponent<UIPanel>();
			panel.AddComponent<UIScrollView>().canMoveHorizontally = true;
			for(int level = 1; level <= 25; level++) {
				GameObject button = Make("" + level, panel);
				button.transform.localPosition = new Vector3(200 * (level - 1), 0, 0);
				button.AddComponent<LevelSelectionListener>();
			}
			Make("BackButton", menu).AddComponent<LevelSelectionListener>();
			Make("NextButton", menu).AddComponent<LevelSelectionListener>();
			Banner("SubMenuBanner", Make("SubMenuAds", menu));
			return menu;
		});
		Engine.Register("Menu/Loading", () => {
			GameObject menu = Make("Loading");
			Loading loading = menu.AddComponent<Loading>();
			loading.loadingIconCircle = Make("LoadingIcon", menu).transform;
			loading.loadingBar = Make("LoadingBar", menu).AddComponent<UISprite>();
			loading.loadingProgress = Make("LoadingProgress", menu).AddComponent<UILabel>();
			return menu;
		});
		Engine.Register("Menu/LevelClearMenu", () => {
			GameObject menu = Make("LevelClearMenu");
			GameObject[] stars = { Make("Star1", menu), Make("Star2", menu), Make("Star3", menu) };
			foreach(GameObject star in stars) star.SetActive(false);
			menu.AddComponent<RatingManager>().stars = stars;
			return menu;
		});
		Engine.Register("Menu/LevelFailedMenu", () => {
			GameObject menu = Make("LevelFailedMenu");
			menu.AddComponent<RatingManager>();
			Make("Accident", menu, "Accident");
			Make("TimeOut", menu, "TimeOut");
			return menu;
		});
		foreach(string path in new[] { "Menu/RateUsMenu", "Description", "Spark", "WaterSplash", "Effect" }) {
			Engine.Register(path, () => Make(path.Substring(path.IndexOf('/') + 1)));
		}
		for(int level = 1; level <= 25; level++) {
			string name = "Level0" + level;
			Engine.Register("Levels/" + name, () => Level(name));
		}
		Engine.Register(0, () => {
			Make("StartGame").AddComponent<StartGame>();
			MainMenu();
		});
		Engine.Register(1, GameScene);
		Engine.LoadScene(0);
		Engine.Frame();
	}

	static GameObject Make(string name, GameObject parent = null, string tag = "Untagged") {
		GameObject o = new GameObject(name) { tag = tag };
		if(parent != null) o.transform.parent = parent.transform;
		return o;
	}

	static void Banner(string name, GameObject parent) {
		GameObject banner = Make(name, parent);
		banner.AddComponent<Image>();
		banner.AddComponent<Button>();
		banner.AddComponent<MyCrossPromotion>();
	}

	static GameObject MainMenu() {
		GameObject menu = Make("MainMenu", null, "MainMenu");
		foreach(string name in new[] { "PlayButton", "RateUsButton", "MoreAppsButton" }) {
			Make(name, menu).AddComponent<MainMenuListener>();
		}
		GameObject music = Make("MusicButton", menu);
		music.AddComponent<MainMenuListener>();
		music.AddComponent<UIButton>();
		Make("MusicIcon", music).AddComponent<UISprite>().spriteName = "musicon";
		Banner("MenuAds", Make("MenuAdsBanner", menu));
		return menu;
	}

	static GameObject Level(string name) {
		GameObject level = Make(name);
		for(int i = 1; i <= 3; i++) {
			Make("CheckPoint" + i, level, "CheckPoint").AddComponent<Collider>();
		}
		Make("Sea", level, "Sea").AddComponent<Collider>();
		Make("Hurdle", level, "Hurdle");
		Make("ParkingLot", level).AddComponent<Collider>();
		Make("lights", level, "lights").AddComponent<Collider>();
		Make("Capsule", level).AddComponent<CapsuleMove>();
		Make("Cylinder", level).AddComponent<CylinderMovement>().speed = 90;
		RotatingBar bar = Make("RotatingBar", level).AddComponent<RotatingBar>();
		bar.speed = 2;
		bar.y = 45;
		return level;
	}

	static void GameScene() {
		GameManager manager = Make("GameManager").AddComponent<GameManager>();
		UILabel label = Make("CheckPointLabel", Make("HudMenu", null, "HudMenu")).AddComponent<UILabel>();
		FollowTarget follow = Make("MainCamera", null, "MainCamera").AddComponent<FollowTarget>();
		manager.Players = new[] { Vehicle("Bike", label), Vehicle("Car", label) };
		manager.Players[1].SetActive(false);
		follow.target = manager.Players[0].transform;
		manager.Effect = Resources.Load("Effect") as GameObject;
		SoundManager sound = Make("SoundManager").AddComponent<SoundManager>();
		sound.gameObject.AddComponent<AudioSource>();
		sound.collision = new AudioClip { name = "collision" };
		sound.winningSound = new AudioClip { name = "winningSound" };
		sound.failSound = new AudioClip { name = "failSound" };
	}

	static GameObject Vehicle(string name, UILabel label) {
		GameObject vehicle = Make(name, null, "Player");
		vehicle.AddComponent<Rigidbody>();
		MyCarControl control = vehicle.AddComponent<MyCarControl>();
		control.checkPointSound = vehicle.AddComponent<AudioSource>();
		control.checkPointLabel = label;
		control.WaterSplash = Resources.Load("WaterSplash") as GameObject;
		return vehicle;
	}

	public static void Run(string line) {
		string[] word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if(word.Length == 0) return;
		GameObject player = GameObject.FindGameObjectWithTag("Player");
		GameObject target = word.Length > 1 ? GameObject.Find(word[1]) : null;
		switch(word[0]) {
		case "click":
			if(target.GetComponent<Button>() != null) target.GetComponent<Button>().onClick.Invoke();
			else target.SendMessage("OnClick");
			break;
		case "key":
			Engine.ReleaseKey(KeyCode.Escape);
			break;
		case "wait":
			for(int frames = (int)Math.Round(float.Parse(word[1], CultureInfo.InvariantCulture) / 0.02f); frames > 0; frames--) {
				foreach(GameObject contact in stays.Select(GameObject.Find).Where(o => o != null)) {
					GameObject.FindGameObjectWithTag("Player").SendMessage("OnTriggerStay", contact.GetComponent<Collider>());
				}
				Engine.Frame();
			}
			return;
		case "enter":
			player.SendMessage("OnTriggerEnter", target.GetComponent<Collider>());
			break;
		case "stay":
			stays.Add(word[1]);
			break;
		case "exit":
			stays.Remove(word[1]);
			player.SendMessage("OnTriggerExit", target.GetComponent<Collider>());
			break;
		case "hit":
			player.SendMessage("OnCollisionEnter", new Collision { gameObject = target });
			break;
		case "speed":
			player.GetComponent<Rigidbody>().velocity = new Vector3(float.Parse(word[1], CultureInfo.InvariantCulture), 0, 0);
			break;
		case "send":
			target.SendMessage(word[2], word.Length > 3 ? (object)int.Parse(word[3]) : null);
			break;
		case "set":
			PlayerPrefs.SetInt(word[1], int.Parse(word[2]));
			break;
		case "show":
			Show();
			return;
		default:
			Console.WriteLine("unknown command: " + line);
			return;
		}
		// Two frames pass after an input: what it created starts in the second.
		Engine.Frame();
		Engine.Frame();
	}

	static void Show() {
		foreach(GameObject o in Engine.objects.Where(o => o.activeInHierarchy)) {
			string line = o.name;
			for(Transform t = o.transform.parent; t != null; t = t.parent) line = t.gameObject.name + "/" + line;
			line += " [" + o.tag + "] " + o.transform.position + " " + o.transform.eulerAngles;
			if(o.GetComponent<UILabel>() != null) line += " text=" + o.GetComponent<UILabel>().text;
			if(o.GetComponent<UISprite>() != null) line += " sprite=" + o.GetComponent<UISprite>().spriteName + " fill=" + o.GetComponent<UISprite>().fillAmount;
			if(o.GetComponent<Image>() != null) line += " image=" + (!o.GetComponent<Image>().enabled ? "hidden" : o.GetComponent<Image>().sprite ? o.GetComponent<Image>().sprite.name : "none");
			Console.WriteLine(line);
		}
		Console.WriteLine("volume=" + AudioListener.volume + " timeScale=" + Time.timeScale + " " + string.Join(" ", Engine.saved.Select(p => p.Key + "=" + p.Value)));
	}
}
