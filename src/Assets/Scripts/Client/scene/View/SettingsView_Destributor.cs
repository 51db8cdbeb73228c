/*
 * Splits the nested object dictionary from the settings scene into its "dropdown", "checkbox" and
 * "canvasElement" groups and builds one view wrapper per group. SettingsManager reaches each
 * control through these three public fields.
 */
using System.Collections.Generic;
using UnityEngine;

public class SettingsView_Destributor {

    public SettingsView_Dropdown dropdowns;
    public SettingsView_Checkbox checkboxes;
    public SettingsView_CanvasElements canvasElements;

    public SettingsView_Destributor(Dictionary<string, Dictionary<string, GameObject>> settingsGameObjects) {
        // A missing group is passed on to its view as null.
        Dictionary<string, GameObject> dropdownObjects = settingsGameObjects.ContainsKey("dropdown") ? settingsGameObjects["dropdown"] : null;
        dropdowns = new SettingsView_Dropdown(dropdownObjects);

        Dictionary<string, GameObject> checkboxObjects = settingsGameObjects.ContainsKey("checkbox") ? settingsGameObjects["checkbox"] : null;
        checkboxes = new SettingsView_Checkbox(checkboxObjects);

        Dictionary<string, GameObject> canvasElements = settingsGameObjects.ContainsKey("canvasElement") ? settingsGameObjects["canvasElement"] : null;
        this.canvasElements = new SettingsView_CanvasElements(canvasElements);
    }
}
