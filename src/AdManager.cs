/*
 * Lazily creates one shared AdManager, which shows an interstitial only when the ad service
 * reports one ready.
 */
using UnityEngine.Advertisements;

public class AdManager {

	private static AdManager instance;

	public static AdManager Instance {
		get {
			if(instance == null){
				instance = new AdManager();
			}
			return instance;
		}
	}

	public bool IsReadyInterstitial(){
		return Advertisement.IsReady();
	}

	public void ShowInterstitial(){
		if(IsReadyInterstitial()){
			Advertisement.Show();
		}
	}
}
