using UnityEngine;

/// <summary>
/// Lives on the AdsManager prefab, which StartGame creates once; it is kept across scene loads.
/// </summary>
public class AdsManager : MonoBehaviour {

	private int nextPromotion;

	void Awake () {
		DontDestroyOnLoad(gameObject);
	}

	/// <summary>
	/// Takes the next line of Resources/CrossPromotion.txt, wrapping round: the store URL, then the
	/// menu icon, sub-menu banner and quit ad sprites, separated by spaces.
	/// </summary>
	public void LoadMyCrossPromotionAds() {
		string[] promotions = (Resources.Load("CrossPromotion") as TextAsset).text.Trim().Split('\n');
		string[] promotion = promotions[nextPromotion % promotions.Length].Trim().Split(' ');
		nextPromotion++;
		
		Constants.CrossPromotionGameUrl = promotion[0];
		Constants.MenuAdsSprite = Resources.Load(promotion[1]) as Sprite;
		Constants.SubmenuSprite = Resources.Load(promotion[2]) as Sprite;
		Constants.QuitAdsSprite = Resources.Load(promotion[3]) as Sprite;
		
		GameObject menuAds = GameObject.Find("MenuAds");
		if(menuAds != null) {
			menuAds.GetComponent<MyCrossPromotion>().SetMenuAdsImage();
		}
	}
}
