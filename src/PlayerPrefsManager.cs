/*
 * Keeps the attempt count, coin total and unlock flags in PlayerPrefs; the counters read the
 * stored value and write the changed one straight back.
 */
using UnityEngine;

public class PlayerPrefsManager {

	const string ATTEMPT_NUM = "attempt_num";
	const string TOTAL_COINS = "total_coins";
	const string LEVEL_UNLOCKED = "level_unlocked_";
	const string ZONE_UNLOCKED = "zone_unlocked_";

	public static void AddAttemptNum(){
		SetAttemptNum(GetAttemptNum() + 1);
	}

	public static void SetAttemptNum(int num){
		PlayerPrefs.SetInt(ATTEMPT_NUM, num);
	}

	public static int GetAttemptNum(){
		return PlayerPrefs.GetInt(ATTEMPT_NUM, 0);
	}

	/// <summary>
	/// Adds n to the saved total; each coin picked up calls it with 1.
	/// </summary>
	public static void SetCoins(int n){
		PlayerPrefs.SetInt(TOTAL_COINS, GetTotalCoins() + n);
	}

	public static void RemoveCoins(int n){
		// No lower bound: removing 7 from 5 saves -2.
		PlayerPrefs.SetInt(TOTAL_COINS, GetTotalCoins() - n);
	}

	public static int GetTotalCoins(){
		return PlayerPrefs.GetInt(TOTAL_COINS, 0);
	}

	public static void UnlockLevel(int level){
		// Key and number join, e.g. level 3 gives "level_unlocked_3" set to 1.
		PlayerPrefs.SetInt(LEVEL_UNLOCKED + level, 1);
	}

	public static void UnlockZone(int zone){
		PlayerPrefs.SetInt(ZONE_UNLOCKED + zone, 1);
	}
}
