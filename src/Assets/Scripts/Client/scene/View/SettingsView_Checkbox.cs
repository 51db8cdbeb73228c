using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SettingsView_Checkbox {

    private GameObject fullScreenToggle;
    private GameObject backgroundMode;

    public SettingsView_Checkbox(Dictionary<string, GameObject> dropdownObjects) {
        fullScreenToggle = dropdownObjects.ContainsKey("fullScreenToggle") ? dropdownObjects["fullScreenToggle"] : null;
        backgroundMode = dropdownObjects.ContainsKey("backgroundMode") ? dropdownObjects["backgroundMode"] : null;
    }

    public void reloadCheckboxValue(SettingsElements checkboxIndex, bool newValue) {
        switch (checkboxIndex) {
            case SettingsElements.FullScreenToggle:
                fullScreenToggle.GetComponent<Toggle>().isOn = newValue;
                break;

            case SettingsElements.BackgroundMode:
                backgroundMode.GetComponent<Toggle>().isOn = newValue;
                break;
        }
    }
}
