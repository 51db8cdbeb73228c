/*
 * Loads the user's stored client settings, shows them in the settings screen and applies them to
 * the running game, then sends them to the server when the screen is left. createObj must run
 * first, because it fills the shared settings dictionary and the VIEW wrapper that every other
 * method reads. Each dropdown and toggle is filled with its choices and the stored selection, and
 * that selection is applied at once. The public setters apply a value and record it in settings as
 * the string the server stores. Closing asks for confirmation, posts the whole dictionary and
 * returns to the main menu.
 */
using Kernel;
using Kernel.ServerCommunication;
using Kernel.ServerCommunication.UPDATE_USER_SETTINGS_;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

public static class SettingsManager {

    /// <summary>
    /// Holds string values under keys like Client.GameSetting.Resolution. The setters overwrite
    /// entries in place, and this same dictionary object is sent on save.
    /// </summary>
    private static Dictionary<string, string> settings;
    /// <summary>
    /// Maps keys of the form Client.GameSetting.Quality.&lt;Level&gt;.DisplayName to display names,
    /// and its values fill the quality dropdown in enumeration order.
    /// </summary>
    private static Dictionary<string, string> qualityPosibleValuesSettings;
    private static SettingsView_Destributor VIEW;

    public static void createObj(Dictionary<string, Dictionary<string, GameObject>> rootObjects) {
        settings = ClientMetadata.getActualSettings();
        qualityPosibleValuesSettings = ClientMetadata.getQualityPossibleValues();

        VIEW = new SettingsView_Destributor(rootObjects);

        int currentResolutionIndex;
        List<string> resolutionPossibleValues = getResolutionPossibleValues(out currentResolutionIndex);
        VIEW.dropdowns.reloadDropdownPossibleValues(SettingsElements.ResolutionDropdown, resolutionPossibleValues, currentResolutionIndex);
        // Applying the index found here also rewrites the stored resolution, so a stored value
        // that is missing from Screen.resolutions is replaced by the first listed one.
        setResolution(currentResolutionIndex);

        int currentQualityIndex;
        List<string> qualityPossibleValues = getQualityPossibleValues(out currentQualityIndex);
        VIEW.dropdowns.reloadDropdownPossibleValues(SettingsElements.QualityDropdown, qualityPossibleValues, currentQualityIndex);
        setQuality(currentQualityIndex);

        int currentLanguageIndex;
        List<string> languagePossibleValues = getLanguagePossibleValues(out currentLanguageIndex);
        VIEW.dropdowns.reloadDropdownPossibleValues(SettingsElements.LanguageDropdown, languagePossibleValues, currentLanguageIndex);
        setLanguage(currentLanguageIndex);

        // The toggles use the private appliers rather than the public setters, so their stored
        // values stay exactly as loaded.
        bool isFullScreenOn = convertBooleanSetting("Client.GameSetting.FullScreen");
        VIEW.checkboxes.reloadCheckboxValue(SettingsElements.FullScreenToggle, isFullScreenOn);
        setFullScreen(isFullScreenOn);

        bool isBackgroundOn = convertBooleanSetting("Client.GameSetting.BackgroundMode");
        VIEW.checkboxes.reloadCheckboxValue(SettingsElements.BackgroundMode, isBackgroundOn);
        setRunInBackground(isBackgroundOn);
    }

    private static bool convertBooleanSetting(string settingKey) {
        // Only the exact string "1" counts as true; a missing key or any other text gives false.
        string setting = settings.ContainsKey(settingKey) ? settings[settingKey] : "";
        return setting == "1";
    }


    public static void setResolution(int resolutionIndex) {
        // resolutionIndex must be a valid index into Screen.resolutions, which is also the
        // dropdown position because the labels are built from that array in the same order. A 1920
        // by 1080 mode is stored as "1920x1080", the format getResolutionPossibleValues matches
        // against.
        Resolution screenResolution = Screen.resolutions[resolutionIndex];
        Screen.SetResolution(screenResolution.width, screenResolution.height, Screen.fullScreen);

        string settingValue = screenResolution.width + "x" + screenResolution.height;
        settings["Client.GameSetting.Resolution"] = settingValue;
    }

    public static void setFullScreenValue(bool fullScreenValue) {
        setFullScreen(fullScreenValue);

        string settingValue = "0";
        if (fullScreenValue) {
            settingValue = "1";
        }
        settings["Client.GameSetting.FullScreen"] = settingValue;
    }

    public static void setQuality(int qualityIndex) {
        // Assumes the quality dropdown lists levels in the same order as QualitySettings.names. A
        // level named "Very High" is stored as "veryhigh" after trimming, removing spaces and
        // lowercasing.
        QualitySettings.SetQualityLevel(qualityIndex);

        string settingValue = QualitySettings.names[qualityIndex].Trim().Replace(" ", "").ToLower();
        settings["Client.GameSetting.Quality"] = settingValue;
    }

    public static void setLanguage(int languageIndex) {
        // Dropdown entries come from the values of this same languages dictionary, so position
        // languageIndex among its keys is the language shown at that position. The Guid is stored
        // in its default string form.
        Guid key = ClientMetadata.userInfo.languages.Keys.ElementAt(languageIndex);
        settings["Client.GameSetting.Language"] = key.ToString();
    }

    public static void setBackgroundMode(bool backgroundModeValue) {
        setRunInBackground(backgroundModeValue);

        string settingValue = backgroundModeValue ? "1" : "0";
        settings["Client.GameSetting.BackgroundMode"] = settingValue;
    }

    private static void setRunInBackground(bool backgroundModeValue) {
        Application.runInBackground = backgroundModeValue;
    }

    private static void setFullScreen(bool fullScreenValue) {
        Screen.fullScreen = fullScreenValue;
    }



    private static List<string> getResolutionPossibleValues(out int currentResolutionIndex) {
        List<string> resolutionPossibleValues = new List<string>();

        Resolution[] resolutions = Screen.resolutions;
        string resolutionSetting = "Client.GameSetting.Resolution";

        for (int i = 0; i < resolutions.Length; ++i) {
            string setting = resolutions[i].width + "x" + resolutions[i].height;
            resolutionPossibleValues.Add(setting);
        }

        string currentResolution = settings.ContainsKey(resolutionSetting) ? settings[resolutionSetting] : "";
        // IndexOf finds the first entry with that text, so when two modes share a size the first
        // one wins. A stored value not in the list gives -1, which is clamped to 0.
        currentResolutionIndex = Math.Max(resolutionPossibleValues.IndexOf(currentResolution), 0);

        return resolutionPossibleValues;
    }

    private static List<string> getQualityPossibleValues(out int currentQualityIndex) {
        List<string> qualityPossibleValues = new List<string>();
        currentQualityIndex = 0;

        string qualitySetting = "Client.GameSetting.Quality";

        string qualityValue = settings.ContainsKey(qualitySetting) ? settings[qualitySetting] : "";
        string formatedQualityValue = "";

        // Rebuilds the capitalised level name from the stored lowercase one. "veryhigh" becomes
        // "VeryHigh" by upper-casing characters 0 and 4, while "high" becomes "High". The result
        // is looked up as Client.GameSetting.Quality.VeryHigh.DisplayName, and a miss gives index
        // 0.
        if (qualityValue.Length > 0) {
            if (qualityValue.Length > 4 && qualityValue.Substring(0, 4).Equals("very")) {
                formatedQualityValue = char.ToUpper(qualityValue[0]) + qualityValue.Substring(1, 3) + char.ToUpper(qualityValue[4]) + qualityValue.Substring(5);

            } else {
                formatedQualityValue = char.ToUpper(qualityValue[0]) + qualityValue.Substring(1);
            }
        }
       
        string currentQuality = "Client.GameSetting.Quality." + formatedQualityValue + ".DisplayName";
        currentQualityIndex = Math.Max(qualityPosibleValuesSettings.Keys.ToList().IndexOf(currentQuality), 0);

        foreach (string item in qualityPosibleValuesSettings.Values) {
            qualityPossibleValues.Add(item);
        }

        return qualityPossibleValues;

    }

    private static List<string> getLanguagePossibleValues(out int currentLanguageIndex) {
        List<string> languagesPossibleValues = new List<string>();

        foreach (string item in ClientMetadata.userInfo.languages.Values) {
            languagesPossibleValues.Add(item);
        }

        string currentLanguage = "Client.GameSetting.Language";
        string currentLanguageValue = settings.ContainsKey(currentLanguage) ? settings[currentLanguage] : "";
        Guid currentLanguageKey;
        // The TryParse result is ignored, and whatever Guid it leaves is used only for the lookup.
        // A key not found in the list falls back to index 0.
        Guid.TryParse(currentLanguageValue, out currentLanguageKey);
        currentLanguageIndex = Math.Max(ClientMetadata.userInfo.languages.Keys.ToList().IndexOf(currentLanguageKey), 0);

        return languagesPossibleValues;
    }



    private static void callBackCloseButton<T>(T responceObj) where T : UPDATE_USER_SETTINGS_Output {

        // API passes null when the request failed. On null, or on a WARNING or ERROR reply, a
        // notification modal reports that the save failed, and its button still leaves the
        // settings scene without saving.
        if (responceObj == null || responceObj.message.type.Equals(MESSAGE_TYPE.WARNING) || responceObj.message.type.Equals(MESSAGE_TYPE.ERROR)) {
            VIEW.canvasElements.renderModalWindow(new ModalFactory_Data { type = ModalWindowType.notification, titleText = "Ошибка", textWindow = "Не удалось сохранить настройки", firstAction = closeSettingWindow });
            return;
        }

        // A CONFIRMATION reply leaves the screen, and any other message type keeps the user on it.
        if (responceObj.message.type.Equals(MESSAGE_TYPE.CONFIRMATION)) {
            closeSettingWindow();
            return;
        }
    }

    public static void onClickCloseButton() {

        // An empty settings dictionary has nothing to save, so the scene closes without asking.
        if (settings.Count == 0) {
            closeSettingWindow();
            return;
        }

        ModalFactory_Data modalFactoryData = new ModalFactory_Data();
        modalFactoryData.type = ModalWindowType.confirmation;
        modalFactoryData.titleText = "Выйти и сохранить";
        modalFactoryData.textWindow = "Вы действительно хотите выйти и сохранить изменения?";
        // Only the confirm action is set here, because renderModalWindow wires the remaining
        // buttons to just close the modal.
        modalFactoryData.firstAction = closeSceneAndCallAPI;

        VIEW.canvasElements.renderModalWindow(modalFactoryData);
    }

    private static void closeSettingWindow() {

        SceneManager.LoadScene("Scenes/MainMenu/MainMenu");
    }

    private static void closeSceneAndCallAPI() {

        // The live settings dictionary is sent together with the current user's guid. The scene
        // changes only in callBackCloseButton, once the server replies.
        var input = new UPDATE_USER_SETTINGS_Input {
            userId = ClientMetadata.userInfo.guid,
            newSettings = settings,
        };

        API.callUpdateUserSettings<UPDATE_USER_SETTINGS_Input, UPDATE_USER_SETTINGS_Output>(input, callBackCloseButton);
    }

}
