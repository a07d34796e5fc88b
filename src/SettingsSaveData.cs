/// <summary>
/// What SaveLoad writes to GameSettings.dat and reads back.
/// </summary>
[System.Serializable]
public class SettingsSaveData
{
	/// <summary>
	/// Comparing this string against the running build is up to the code that reads the file;
	/// nothing here checks it.
	/// </summary>
	public string currentVersion;
	/// <summary>
	/// Modes such as lighting, split screen, button images and minimap are stored as text rather
	/// than enum numbers, so renaming a mode leaves older files holding the old text.
	/// </summary>
	public string lightingType;
	public int musicVolume;
	public int SFXVolume;
	public bool screenShakeDisabled;
	public bool freezeFramesDisabled;
	public bool damageNumbersDisabled;
	public bool objectGlowDisabled;
	public bool autoSortInventory;
	public bool bloodEnabled;
	public string splitScreenMode;
	public bool vSyncEnabled;
	public int monitorNum;
	public float cameraSpeedKeyboard;
	public float cameraSpeedG1;
	public float cameraSpeedG2;
	public int vibrationG1;
	public int vibrationG2;
	public string buttonImagesG1;
	public string buttonImagesG2;
	public string minimapSetting;
	public int resNum;
	public bool fullScreen;
	public bool twitchOn;
	public string twitchName;
	public string twitchChannel;
	public string twitchOAuth;
	public int twitchVoteDuration;
	public bool twitchTraits;
	public bool twitchLevelFeelings;
	public bool twitchRewards;
	public bool fanTranslationsOn;
	public string player1Controller;
	public string player2Controller;
	/// <summary>
	/// These are nested objects, so ControllerScheme must be serializable as well for the file to
	/// save.
	/// </summary>
	public ControllerScheme player1Keyboard;
	public ControllerScheme player1Gamepad;
	public ControllerScheme player2Gamepad;
}
