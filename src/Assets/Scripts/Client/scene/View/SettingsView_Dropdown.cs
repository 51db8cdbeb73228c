/*
 * Refills one of the three settings dropdowns (resolution, quality or language) with a list of
 * labels and a selected position. The dropdown is chosen by a SettingsElements value.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SettingsView_Dropdown {

    private GameObject resolutionDropdown;
    private GameObject qualityDropdown;
    private GameObject languageDropdown;

    public SettingsView_Dropdown(Dictionary<string, GameObject> dropdownObjects) {
        resolutionDropdown = dropdownObjects.ContainsKey("resolutionDropdown") ? dropdownObjects["resolutionDropdown"] : null;
        qualityDropdown = dropdownObjects.ContainsKey("qualityDropdown") ? dropdownObjects["qualityDropdown"] : null;
        languageDropdown = dropdownObjects.ContainsKey("languageDropdown") ? dropdownObjects["languageDropdown"] : null;
    }

    public void reloadDropdownPossibleValues(SettingsElements elementIndex, List<string> possibleValues, int currentDropdownIndex) {
        Dropdown currentDropdown = null;
        switch (elementIndex) {
            case SettingsElements.ResolutionDropdown:
                currentDropdown = resolutionDropdown.GetComponent<Dropdown>();
                break;

            case SettingsElements.QualityDropdown:
                currentDropdown = qualityDropdown.GetComponent<Dropdown>();
                break;

            case SettingsElements.LanguageDropdown:
                currentDropdown = languageDropdown.GetComponent<Dropdown>();
                break;
        }

        // Options are replaced before value is set, so the index refers to the new list.
        // RefreshShownValue then updates the caption. Setting value raises onValueChanged when the
        // index changes.
        currentDropdown.ClearOptions();
        currentDropdown.AddOptions(possibleValues);
        currentDropdown.value = currentDropdownIndex;
        currentDropdown.RefreshShownValue();
    }
}
