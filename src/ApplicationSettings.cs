/*
 * Caches the sound, music and vibration switches in static fields backed by PlayerPrefs. Getters
 * load them lazily once, each defaulting to enabled when no key is stored; setters update the
 * cache and write 1 or 0 under the same keys.
 */
using UnityEngine;
 
public class ApplicationSettings {
	//Private Variables
	static bool isSettingsLoaded = false;
	static bool isSoundsEnabled = true;
	static bool isMusicEnabled = true;
	static bool isVibrationEnabled = true;
	
	//Initialization methods
	public static void LoadSettings(){
		// Loads only once per run, so PlayerPrefs writes made outside these setters are not picked
		// up afterwards.
		if (isSettingsLoaded) return;
		isSettingsLoaded = true;
		isSoundsEnabled = PlayerPrefs.GetInt ("OptionsSound", 1) == 1;
		isMusicEnabled = PlayerPrefs.GetInt ("OptionsMusic", 1) == 1;
		isVibrationEnabled = PlayerPrefs.GetInt ("OptionsVibration", 1) == 1;
	}
		
	//Get methods
	public static bool IsSoundsEnabled(){
		if (!isSettingsLoaded) LoadSettings();
		return isSoundsEnabled;
	}
	
	public static bool IsMusicEnabled(){
		if (!isSettingsLoaded) LoadSettings();
		return isMusicEnabled;
	}
	
	public static bool IsVibrationEnabled(){
		if (!isSettingsLoaded) LoadSettings();
		return isVibrationEnabled;
	}
 
	//Set methods
	public static void SetSoundsEnabled(bool iValue){
		isSoundsEnabled = iValue;
		PlayerPrefs.SetInt("OptionsSound", iValue ? 1 : 0);
	}
	
	
	public static void SetMusicEnabled(bool iValue){
		isMusicEnabled = iValue;
		PlayerPrefs.SetInt("OptionsMusic", iValue ? 1 : 0);
	}
	
	public static void SetVibrationEnabled(bool iValue){
		isVibrationEnabled = iValue;
		PlayerPrefs.SetInt("OptionsVibration", iValue ? 1 : 0);
	}
}
