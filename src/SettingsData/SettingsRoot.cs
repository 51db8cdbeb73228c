/*
 * Collects the settings screen's UI references, assigned in the Inspector, into a nested
 * dictionary during Awake. The outer key is the kind ("dropdown", "checkbox", "canvasElement") and
 * the inner key is the field name. The result is handed to SettingsManager.createObj.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SettingsData
{
    public class SettingsRoot : MonoBehaviour
    {
        /// <summary>
        /// Fields left unassigned in the Inspector are null and go into the dictionary as null.
        /// </summary>
        [SerializeField]
        private GameObject resolutionDropdown;
        [SerializeField]
        private GameObject qualityDropdown;
        [SerializeField]
        private GameObject languageDropdown;
        [SerializeField]
        private GameObject fullScreenToggle;
        [SerializeField]
        private GameObject backgroundMode;
        [SerializeField]
        private GameObject canvas;

        private void Awake()
        {
            Dictionary<string, Dictionary<string, GameObject>> gameObjects = new Dictionary<string, Dictionary<string, GameObject>>
            {
                {
                    "dropdown", new Dictionary<string, GameObject>
                    {
                        { "resolutionDropdown", resolutionDropdown },
                        { "qualityDropdown", qualityDropdown },
                        { "languageDropdown", languageDropdown }
                    }
                },
                {
                    "checkbox", new Dictionary<string, GameObject>
                    {
                        { "fullScreenToggle", fullScreenToggle },
                        { "backgroundMode", backgroundMode }
                    }
                },
                {
                    "canvasElement", new Dictionary<string, GameObject>
                    {
                        { "canvas", canvas }
                    }
                },
            };
            // Awake runs once per instance when the object is loaded, so each scene load passes a
            // freshly built dictionary.
            SettingsManager.createObj(gameObjects);
        }
    }
}
