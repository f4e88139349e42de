/*
 * Static properties that read or write a PlayerPrefs key on every access, so values persist
 * between sessions and nothing is cached here.
 */
using UnityEngine;

public class Prefs : MonoBehaviour {

	/// <summary>
	/// Stored inverted: a missing key reads as 0, which means true, and setting true writes 0.
	/// </summary>
	public static bool FirstStart {
		get {
			int value = PlayerPrefs.GetInt("FirstStart");
			return (value == 0)? true : false;
		}
		set {
			int val = (value == true)? 0 : 1;
			PlayerPrefs.SetInt("FirstStart", val);
		}
	}

	/// <summary>
	/// NoAds and NoAdsFirst store 1 for true and 0 for false, so a missing key reads as false.
	/// </summary>
	public static bool NoAds {
		get {
			int value = PlayerPrefs.GetInt("NoAds");
			return (value == 1)? true : false;
		}
		set {
			int val = (value == true)? 1 : 0;
			PlayerPrefs.SetInt("NoAds", val);
		}
	}

	public static bool NoAdsFirst {
		get {
			int value = PlayerPrefs.GetInt("NoAdsFirst");
			return (value == 1)? true : false;
		}
		set {
			int val = (value == true)? 1 : 0;
			PlayerPrefs.SetInt("NoAdsFirst", val);
		}
	}

	public static int GameSound {
		get { 
			return PlayerPrefs.GetInt("GameSound");
		} 
		set {
			PlayerPrefs.SetInt("GameSound", value); 
		}
	}

	public static int GameCamera {
		get { 
			return PlayerPrefs.GetInt("GameCamera");
		} 
		set {
			PlayerPrefs.SetInt("GameCamera", value); 
		}
	}

	/// <summary>
	/// A stored 0, including a missing key, is replaced by 1 and written back, so a fresh install
	/// reads level 1.
	/// </summary>
	public static int GameLevel {
		get { 
			int value = PlayerPrefs.GetInt("GameLevel");
			if(value == 0) { 
				PlayerPrefs.SetInt("GameLevel", 1); 
				value = PlayerPrefs.GetInt("GameLevel");
			}
			return value;
		} 
		set {
			PlayerPrefs.SetInt("GameLevel", value); 
		}
	}

	public static int GameScore {
		get { 
			return PlayerPrefs.GetInt("GameScore");
		} 
		set {
			PlayerPrefs.SetInt("GameScore", value); 
		}
	}

	public static int GameSelectedBall 
	{
		get { 
			return PlayerPrefs.GetInt("GameSelectedBall");
		} 
		set {
			PlayerPrefs.SetInt("GameSelectedBall", value); 
		}
	}
}
