/*
 * Shows one modal window at a time on the settings canvas, built by ModalWindowFactory from the
 * caller's data.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;


public class SettingsView_CanvasElements {

    private GameObject canvas;
    private ModalWindowFactory windowFactory;
    private GameObject modalWindowObject;

    public SettingsView_CanvasElements(Dictionary<string, GameObject> canvasElementObjects) {
        // The canvas that modals are parented to, taken from the "canvas" entry.
        canvas = canvasElementObjects.ContainsKey("canvas") ? canvasElementObjects["canvas"] : null;
        windowFactory = new ModalWindowFactory();
    }

    public void renderModalWindow(ModalFactory_Data modalFactory_Data) {
        // Destroys any open modal first. The second and close actions are overridden so that those
        // buttons only dismiss the modal.
        closeModalWindow();
        modalFactory_Data.secondAction = closeModalWindow;
        modalFactory_Data.closeAction = closeModalWindow;

        modalWindowObject = windowFactory.getModalWindowData(modalFactory_Data);
        modalWindowObject.transform.SetParent(canvas.transform, false);

        // Stretches the modal's Background child to the canvas size so that it covers the whole
        // canvas.
        modalWindowObject.transform.Find("Background").gameObject.GetComponent<RectTransform>().sizeDelta = canvas.GetComponent<RectTransform>().sizeDelta;
    }

    private void closeModalWindow() {
        if (modalWindowObject == null) {
            return;
        }

        UnityEngine.Object.Destroy(modalWindowObject);
        modalWindowObject = null;
    }
}
