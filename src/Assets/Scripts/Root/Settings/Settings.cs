/*
 * Forwards the settings screen's UI events to the static SettingsManager unchanged. These cover
 * resolution, fullscreen, quality, language, background mode and close.
 */
using UnityEngine;

public class SettingsBehavior : MonoBehaviour
{
    /// <summary>
    /// The index comes from the UI control, and SettingsManager decides what each index means.
    /// </summary>
    public void setResolution(int resolutionIndex)
    {
        SettingsManager.setResolution(resolutionIndex);
    }

    public void setFullScreenValue(bool fullScreenValue)
    {
        SettingsManager.setFullScreenValue(fullScreenValue);
    }

    public void setQuality(int qualityIndex)
    {
        SettingsManager.setQuality(qualityIndex);
    }

    public void setLanguage(int languageIndex)
    {
        SettingsManager.setLanguage(languageIndex);
    }

    public void setBackgroundMode(bool backgroundModeValue)
    {
        SettingsManager.setBackgroundMode(backgroundModeValue);
    }

    public void onClickCloseButton()
    {
        SettingsManager.onClickCloseButton();
    }
}
