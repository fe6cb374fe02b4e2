/*
 * Shows the stored coin total in this Text, re-reading it from PlayerPrefsManager every frame so
 * changes show at once.
 */
using UnityEngine;
using UnityEngine.UI;

public class NumberOfCoins : MonoBehaviour {

	private int coins;
	private Text coinsText;

	void Start () {
		coins = PlayerPrefsManager.GetTotalCoins();
		coinsText = GetComponent<Text>();
		coinsText.text = coins.ToString();
	}
	
	// Update is called once per frame
	void Update () {
		UpdateCoins();
	}

	void UpdateCoins(){
		coins = PlayerPrefsManager.GetTotalCoins();
		coinsText.text = coins.ToString();
	}
}
