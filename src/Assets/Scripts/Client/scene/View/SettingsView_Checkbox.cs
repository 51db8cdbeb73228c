/*
 * Holds the full-screen and background-mode toggle objects found by name, and sets their checked
 * state for the matching SettingsElements value.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SettingsView_Checkbox {

    private GameObject fullScreenToggle;
    private GameObject backgroundMode;

    public SettingsView_Checkbox(Dictionary<string, GameObject> checkboxObjects) {
        fullScreenToggle = checkboxObjects.ContainsKey("fullScreenToggle") ? checkboxObjects["fullScreenToggle"] : null;
        backgroundMode = checkboxObjects.ContainsKey("backgroundMode") ? checkboxObjects["backgroundMode"] : null;
    }

    public void reloadCheckboxValue(SettingsElements checkboxIndex, bool newValue) {
        switch (checkboxIndex) {
            // Any other SettingsElements value is ignored. Setting isOn raises the Toggle's
            // onValueChanged event when the value actually changes.
            case SettingsElements.FullScreenToggle:
                fullScreenToggle.GetComponent<Toggle>().isOn = newValue;
                break;

            case SettingsElements.BackgroundMode:
                backgroundMode.GetComponent<Toggle>().isOn = newValue;
                break;
        }
    }
}
