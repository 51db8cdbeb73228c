/*
 * Cycles keyboard focus through the Selectable children of this object each time Tab is pressed,
 * wrapping from the last back to the first. Start caches the children once, in hierarchy order, so
 * controls added later are not in the cycle. Update first resyncs its stored position from
 * whatever the EventSystem currently has selected. It then hands the next control to
 * moveToNextSelectedGameObject, which activates it and makes it the selected object.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class TabNavigation : MonoBehaviour {

    private EventSystem system;
    private IList<Selectable> items;
    private int indexOfGameObject;

    void Start() {
        items = GetComponentsInChildren<Selectable>();
        system = EventSystem.current;
        indexOfGameObject = -1;
    }

    private void moveToNextSelectedGameObject(Selectable nextSelectedGameObject) {

        // Input fields get a synthetic click so they enter edit mode, and buttons get a select
        // event so they show as highlighted. Either way the object is then made the EventSystem
        // selection.
        Button nextButton = nextSelectedGameObject.GetComponent<Button>();
        InputField nextInputField = nextSelectedGameObject.GetComponent<InputField>();

        if (nextInputField != null) {
            nextInputField.OnPointerClick(new PointerEventData(system));

        } else if (nextButton != null) {
            nextButton.OnSelect(new PointerEventData(system));
        }

        system.SetSelectedGameObject(nextSelectedGameObject.gameObject, new BaseEventData(system));
    }

    void Update() {

        GameObject selectedGameObject = system.currentSelectedGameObject;

        if (Input.GetKeyDown(KeyCode.Tab)) {

            if (selectedGameObject == null) {
                indexOfGameObject = -1;

            } else {
                Selectable selectedElement = selectedGameObject.GetComponent<Selectable>();
                // IndexOf returns -1 for a selected object outside this group, so the next step
                // moves to the first item.
                int index = items.IndexOf(selectedElement);

                if (indexOfGameObject != index) {
                    indexOfGameObject = index;
                }
            }

            if (indexOfGameObject == (items.Count - 1)) {
                indexOfGameObject = 0;
                Selectable nextSelectedGameObject = items[0];
                moveToNextSelectedGameObject(nextSelectedGameObject);
            } else {
                indexOfGameObject++;
                Selectable nextSelectedGameObject = items[indexOfGameObject];
                moveToNextSelectedGameObject(nextSelectedGameObject);
            }
        }

        // Clearing the index whenever nothing is selected, such as after a click on empty space,
        // makes the next Tab start at the first item.
        if (selectedGameObject == null) {
            indexOfGameObject = -1;
        }
    }
}
