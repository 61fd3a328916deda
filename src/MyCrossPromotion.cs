/*
 * Drives uGUI cross-promotion images chosen by GameObject name. Start wires the Button to OnClick
 * and shows the sprite cached in Constants for that slot. A click opens
 * Constants.CrossPromotionGameUrl, logs an analytics event and asks the AdsManager to reload the
 * promotion ads.
 */
using UnityEngine;
using UnityEngine.UI;
using Flurry = Analytics.Flurry;

public class MyCrossPromotion : MonoBehaviour {
	
	private Button thisButton;
	
	// Use this for initialization
	void Start () {
		
		GetComponent<Button>().onClick.AddListener(() => { OnClick(gameObject.name); });
		
		if(gameObject.name == "MenuAds" && Constants.MenuAdsSprite != null) {
			
			GetComponent<Image>().sprite = Constants.MenuAdsSprite;
			
		} else if(gameObject.name == "SubMenuBanner" && Constants.SubmenuSprite != null) {
			
			GetComponent<Image>().sprite = Constants.SubmenuSprite;
			
		} else if(gameObject.name == "QuitMenuAd") {
			
			if(Constants.QuitAdsSprite != null) {
				GetComponent<Image>().sprite = Constants.QuitAdsSprite;
			} else {
				GetComponent<Image>().enabled = false;
			}
			
		} else {
			// Any other name, or MenuAds or SubMenuBanner with no cached sprite, hides the whole
			// parent object; QuitMenuAd hides only its Image.
			transform.parent.gameObject.SetActive(false);
		}
		
	}
	
	void Update () {
		
	}
	
	/// <summary>
	/// Reapplies the current MenuAdsSprite, e.g. after it changes following Start.
	/// </summary>
	public void SetMenuAdsImage() {
		GetComponent<Image>().sprite = Constants.MenuAdsSprite;
	}
	
	void OnClick(string name) {
		
		switch(name) {
			
		case "MenuAds" :
			Application.OpenURL(Constants.CrossPromotionGameUrl);
			
			Flurry.Instance.LogEvent("MenuIconClicked");
			
			GameObject.FindGameObjectWithTag("AdsManager").GetComponent<AdsManager>().LoadMyCrossPromotionAds();
			
			break;
			
		case "SubMenuBanner":
			
			Application.OpenURL(Constants.CrossPromotionGameUrl);
			Flurry.Instance.LogEvent("SubmenuIconClicked");
			
			GameObject.FindGameObjectWithTag("AdsManager").GetComponent<AdsManager>().LoadMyCrossPromotionAds();
			
			break;
			
			case "QuitMenuAd":
			
			Application.OpenURL(Constants.CrossPromotionGameUrl);
			Flurry.Instance.LogEvent("QuickAdClicked");
			
			GameObject.FindGameObjectWithTag("AdsManager").GetComponent<AdsManager>().LoadMyCrossPromotionAds();
			
			break;
			
			case "NextButton" :
			
			break;

			default :
			//Do nothing
			break;
			
		}
	}
	
	void EnableMenuAds() {
		
	}
}
