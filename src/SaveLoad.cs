/*
 * Saves the player's options to GameSettings.dat in Unity's persistent data folder with
 * BinaryFormatter, copying each field between gc.sessionDataBig and a SettingsSaveData object.
 * LoadSettings reads the file through SettingsSerializationBinder, which rejects types outside a
 * small allow-list. Any failure while loading deletes the file, and CreateFile writes defaults in
 * its place. CreateFile writes the defaults, calls LoadSettings to apply them, then flags the
 * menu's first startup and a controls reset. A stored version that differs from gc.version causes
 * a rewrite, and a version listed in buildsToBeCleared also resets the settings and invalidates
 * the saved game.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using System;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using Rewired;

public class SaveLoad : MonoBehaviour {
  GameController gc;
  /// <summary>
  /// Starts empty and is filled only by SetBuildsToBeCleared, so that method must run before
  /// LoadSettings for any version to be cleared.
  /// </summary>
  public List<string> buildsToBeCleared = new List<string> ();

	// Use this for initialization
	void Awake () {
    // LoadSettings and CreateFile fetch the singleton again themselves, so they still work if they
    // are called before this Awake has set gc.
    gc = GameController.gameController;
	}

  /// <summary>
  /// Appends on every call, so repeated calls leave duplicates; the Contains check in LoadSettings
  /// gives the same answer either way.
  /// </summary>
  public void SetBuildsToBeCleared()
  {
    buildsToBeCleared.Add ("IGF Alpha");
    buildsToBeCleared.Add ("Alpha 2");
    buildsToBeCleared.Add ("Alpha 3");
    buildsToBeCleared.Add ("Alpha 4");
    buildsToBeCleared.Add ("Alpha 5");
    buildsToBeCleared.Add ("Alpha 6");
    buildsToBeCleared.Add ("Alpha 7");
    buildsToBeCleared.Add ("Alpha 8");
    buildsToBeCleared.Add ("Alpha 9");
    buildsToBeCleared.Add ("Alpha 10");
    buildsToBeCleared.Add ("Alpha 11");
    buildsToBeCleared.Add ("Alpha 12");
    buildsToBeCleared.Add ("Alpha 13");
  }

  public void SaveSettings()
  {
    BinaryFormatter bf = new BinaryFormatter();
    // File.Create replaces any existing file, so each save rewrites every setting from the current
    // session values.
    FileStream file = File.Create (Application.persistentDataPath + "/GameSettings.dat");
    SettingsSaveData data = new SettingsSaveData();

    data.lightingType = gc.sessionDataBig.lightingType;
    data.musicVolume = gc.sessionDataBig.musicVolume;
    data.SFXVolume = gc.sessionDataBig.SFXVolume;
    data.screenShakeDisabled = gc.sessionDataBig.screenShakeDisabled;
    data.freezeFramesDisabled = gc.sessionDataBig.freezeFramesDisabled;
    data.damageNumbersDisabled = gc.sessionDataBig.damageNumbersDisabled;
    data.objectGlowDisabled = gc.sessionDataBig.objectGlowDisabled;
    data.autoSortInventory = gc.sessionDataBig.autoSortInventory;
    data.bloodEnabled = gc.sessionDataBig.bloodEnabled;
    data.splitScreenMode = gc.sessionDataBig.splitScreenMode;
    data.vSyncEnabled = gc.sessionDataBig.vSyncEnabled;
    data.monitorNum = gc.sessionDataBig.monitorNum;
    data.cameraSpeedKeyboard = gc.sessionDataBig.cameraSpeedKeyboard;
    data.cameraSpeedG1 = gc.sessionDataBig.cameraSpeedG1;
    data.cameraSpeedG2 = gc.sessionDataBig.cameraSpeedG2;
    data.vibrationG1 = gc.sessionDataBig.vibrationG1;
    data.vibrationG2 = gc.sessionDataBig.vibrationG2;
    data.buttonImagesG1 = gc.sessionDataBig.buttonImagesG1;
    data.buttonImagesG2 = gc.sessionDataBig.buttonImagesG2;
    data.minimapSetting = gc.sessionDataBig.minimapSetting;
    data.resNum = gc.sessionDataBig.resNum;
    data.fullScreen = gc.sessionDataBig.fullScreen;
    //Twitch
    data.twitchOn = gc.sessionDataBig.twitchOn;
    data.twitchName = gc.sessionDataBig.twitchName;
    data.twitchChannel = gc.sessionDataBig.twitchChannel;
    data.twitchOAuth = gc.sessionDataBig.twitchOAuth;
    data.twitchVoteDuration = gc.sessionDataBig.twitchVoteDuration;
    data.twitchTraits = gc.sessionDataBig.twitchTraits;
    data.twitchLevelFeelings = gc.sessionDataBig.twitchLevelFeelings;
    data.twitchRewards = gc.sessionDataBig.twitchRewards;

    data.fanTranslationsOn = gc.sessionDataBig.fanTranslationsOn;

    data.player1Controller = gc.sessionDataBig.player1Controller;
    data.player2Controller = gc.sessionDataBig.player2Controller;
    data.player1Keyboard = gc.sessionDataBig.player1Keyboard;
    data.player1Gamepad = gc.sessionDataBig.player1Gamepad;
    data.player2Gamepad = gc.sessionDataBig.player2Gamepad;
    // LoadSettings compares this stamp with gc.version to detect a file written by another build.
    data.currentVersion = gc.version;

    bf.Serialize (file, data);
    file.Close ();
  }

  public void LoadSettings()
  {
    gc = GameController.gameController;
    if (File.Exists (Application.persistentDataPath + "/GameSettings.dat")) 
    {
      try
      {
        BinaryFormatter bf = new BinaryFormatter ();
        // A type the binder refuses throws during Deserialize, which lands in the catch below and
        // replaces the file with defaults.
        bf.Binder = new SettingsSerializationBinder ();
        SettingsSaveData data;
        // The using block closes the stream before the version check, because SaveSettings and
        // CreateFile recreate this same path.
        using (FileStream file = File.Open (Application.persistentDataPath + "/GameSettings.dat", FileMode.Open))
        {
          data = (SettingsSaveData)bf.Deserialize (file);
        }

        gc.sessionDataBig.lightingType = data.lightingType;
        gc.sessionDataBig.musicVolume = data.musicVolume;
        gc.sessionDataBig.SFXVolume = data.SFXVolume;
        gc.sessionDataBig.screenShakeDisabled = data.screenShakeDisabled;
        gc.sessionDataBig.freezeFramesDisabled = data.freezeFramesDisabled;
        gc.sessionDataBig.damageNumbersDisabled = data.damageNumbersDisabled;
        gc.sessionDataBig.objectGlowDisabled = data.objectGlowDisabled;
        gc.sessionDataBig.autoSortInventory = data.autoSortInventory;
        gc.sessionDataBig.bloodEnabled = data.bloodEnabled;
        gc.sessionDataBig.splitScreenMode = data.splitScreenMode;
        gc.sessionDataBig.vSyncEnabled = data.vSyncEnabled;
        gc.sessionDataBig.monitorNum = data.monitorNum;
        gc.sessionDataBig.cameraSpeedKeyboard = data.cameraSpeedKeyboard;
        gc.sessionDataBig.cameraSpeedG1 = data.cameraSpeedG1;
        gc.sessionDataBig.cameraSpeedG2 = data.cameraSpeedG2;
        gc.sessionDataBig.vibrationG1 = data.vibrationG1;
        gc.sessionDataBig.vibrationG2 = data.vibrationG2;
        gc.sessionDataBig.buttonImagesG1 = data.buttonImagesG1;
        gc.sessionDataBig.buttonImagesG2 = data.buttonImagesG2;
        gc.sessionDataBig.minimapSetting = data.minimapSetting;
        gc.sessionDataBig.fullScreen = data.fullScreen;
        //Twitch
        gc.sessionDataBig.twitchOn = data.twitchOn;
        gc.sessionDataBig.twitchName = data.twitchName;
        gc.sessionDataBig.twitchChannel = data.twitchChannel;
        gc.sessionDataBig.twitchOAuth = data.twitchOAuth;
        gc.sessionDataBig.twitchVoteDuration = data.twitchVoteDuration;
        gc.sessionDataBig.twitchTraits = data.twitchTraits;
        gc.sessionDataBig.twitchLevelFeelings = data.twitchLevelFeelings;
        gc.sessionDataBig.twitchRewards = data.twitchRewards;
        gc.sessionDataBig.fanTranslationsOn = data.fanTranslationsOn;

        // The fanTranslationsOn value read from the file is overridden here, so it always follows
        // gc.translationFiles.
        if (gc.translationFiles == true) {
          gc.sessionDataBig.fanTranslationsOn = true;
        } else {
          gc.sessionDataBig.fanTranslationsOn = false;
        }

        // Recomputes data.resNum from the current screen size in the same way as CreateFile.
        Resolution[] resolutions = Screen.resolutions;
        int resNum = 0;
        foreach (Resolution resolution in resolutions)
        {
          if (resolution.width == Screen.width && resolution.height == Screen.height)
          {
            data.resNum = resNum;
          }
          resNum++;
        }

        gc.sessionDataBig.player1Controller = data.player1Controller;
        gc.sessionDataBig.player2Controller = data.player2Controller;
        gc.sessionDataBig.player1Keyboard = data.player1Keyboard;
        gc.sessionDataBig.player1Gamepad = data.player1Gamepad;
        gc.sessionDataBig.player2Gamepad = data.player2Gamepad;

        // Example: a file stamped "Alpha 5" loaded by a different build is rewritten, then reset
        // to defaults with the save invalidated; a file stamped with an unlisted older name is
        // only rewritten with the current values.
        if (data.currentVersion != gc.version || data.currentVersion == null) {
          // The old stamp is kept here because SaveSettings overwrites the file with gc.version.
          string tempVersion = data.currentVersion;
          SaveSettings ();
          if (buildsToBeCleared.Contains(tempVersion) || tempVersion == null) {
            CreateFile ();
            gc.saveGame.Invalidate ();
          }
        }
      }
      catch
      {
        // Any exception from opening, deserializing or applying the data arrives here, so a
        // corrupt or rejected file is replaced rather than retried.
        Debug.LogError ("Failed to Load File, Creating New One");
        File.Delete (Application.persistentDataPath + "/GameSettings.dat");
        CreateFile();
      }
    }
    else
    {
      // No file yet, as on a first run; CreateFile both writes and applies the defaults.
      CreateFile();
    }
  }

  public void CreateFile()
  {
    gc = GameController.gameController;
    BinaryFormatter bf = new BinaryFormatter();
    FileStream file = File.Create (Application.persistentDataPath + "/GameSettings.dat");
    SettingsSaveData data = new SettingsSaveData();
    // Default values written to the file on a first run or after a reset.
    data.lightingType = "Full";
    data.musicVolume = 60;
    data.SFXVolume = 70;
    data.screenShakeDisabled = false;
    data.freezeFramesDisabled = false;
    data.damageNumbersDisabled = false;
    data.objectGlowDisabled = false;
    data.autoSortInventory = true;
    data.bloodEnabled = true;
    data.splitScreenMode = "FullAndSplit";
    data.vSyncEnabled = true;
    data.monitorNum = 0;
    data.cameraSpeedKeyboard = 0.10f;
    data.cameraSpeedG1 = 0.025f;
    data.cameraSpeedG2 = 0.025f;
    data.vibrationG1 = 100;
    data.vibrationG2 = 100;
    data.buttonImagesG1 = "Recommended";
    data.buttonImagesG2 = "Recommended";
    data.minimapSetting = "AlwaysOn";
    data.fullScreen = true;
    //Twitch
    data.twitchOn = false;
    data.twitchName = string.Empty;
    data.twitchChannel = string.Empty;
    data.twitchOAuth = string.Empty; 
    data.twitchVoteDuration = 30;
    data.twitchTraits = true;
    data.twitchLevelFeelings = true;
    data.twitchRewards = true;

    data.fanTranslationsOn = false;

    if (gc.translationFiles == true) {
      data.fanTranslationsOn = true;
    }

    // Keeps the index of the last entry in Screen.resolutions whose width and height match the
    // screen, ignoring refresh rate. Example: the list 1280x720, 1920x1080@60, 1920x1080@144 with
    // a 1920x1080 screen ends at 2. With no match, resNum keeps its field default.
    Resolution[] resolutions = Screen.resolutions;
    int resNum = 0;
    foreach (Resolution resolution in resolutions)
    {
      if (resolution.width == Screen.width && resolution.height == Screen.height)
      {
        data.resNum = resNum;
      }
      resNum++;
    }
    data.currentVersion = gc.version;

    bf.Serialize(file, data);
    // The stream must be closed before LoadSettings reopens the path; loading then copies these
    // defaults into sessionDataBig through the normal path.
    file.Close ();
    LoadSettings ();
    // Both branches expect a MainGUI object with the named child holding a MenuGUI; if either is
    // missing, this chain throws.
    if (gc.demoMode) {
      GameObject.Find ("MainGUI").transform.FindChild ("DemoMenu").GetComponent<MenuGUI> ().firstStartup = true;
    } else {
      GameObject.Find ("MainGUI").transform.FindChild ("MainMenu").GetComponent<MenuGUI> ().firstStartup = true;
    }
    // Both flags are set only when defaults are written, so they mark a fresh start.
    gc.playerControl.resetControls = true;
  }

  /// <summary>
  /// Coroutine that waits three seconds, then reloads the default Rewired joystick, keyboard and
  /// mouse maps for players 0 and 1.
  /// </summary>
  IEnumerator CreateFile2()
  {
    yield return new WaitForSeconds (3);
    ReInput.players.GetPlayer (0).controllers.maps.LoadDefaultMaps (ControllerType.Joystick);
    ReInput.players.GetPlayer (0).controllers.maps.LoadDefaultMaps (ControllerType.Keyboard);
    ReInput.players.GetPlayer (0).controllers.maps.LoadDefaultMaps (ControllerType.Mouse);
    ReInput.players.GetPlayer (1).controllers.maps.LoadDefaultMaps (ControllerType.Joystick);
    ReInput.players.GetPlayer (1).controllers.maps.LoadDefaultMaps (ControllerType.Keyboard);
    ReInput.players.GetPlayer (1).controllers.maps.LoadDefaultMaps (ControllerType.Mouse);
    Debug.Log ("HERE");
  }
}

/// <summary>
/// Limits what BinaryFormatter may create from the settings, unlocks and saved game files.
/// </summary>
sealed class SettingsSerializationBinder : SerializationBinder {
  /// <summary>
  /// Both names come from the file being read; they are joined into an assembly-qualified name. A
  /// type that cannot be resolved or is not allowed throws instead of being created, which stops
  /// the whole Deserialize call.
  /// </summary>
  public override Type BindToType (string assemblyName, string typeName)
  {
    Type type = Type.GetType (typeName + ", " + assemblyName);
    if (type == null || !IsAllowed (type))
      throw new SerializationException ("Unexpected type in saved file: " + typeName);
    return type;
  }

  /// <summary>
  /// Arrays are judged by their element type and generics only as List&lt;T&gt; with allowed
  /// arguments, so int[] and List&lt;string&gt; pass while a Dictionary fails. Otherwise only
  /// primitives, string, or types from the same assembly as SettingsSaveData pass, so a DateTime is
  /// rejected.
  /// </summary>
  static bool IsAllowed (Type type)
  {
    if (type.IsArray)
      return IsAllowed (type.GetElementType ());
    if (type.IsGenericType)
      return type.GetGenericTypeDefinition () == typeof(List<>) && type.GetGenericArguments ().All (IsAllowed);
    return type.IsPrimitive || type == typeof(string) || type.Assembly == typeof(SettingsSaveData).Assembly;
  }
}
