/*
 * Builds modal dialogs from a prefab. ModalFactory_Data describes a window's type, its texts and
 * three click actions. ModalWindowFactory loads the prefab, instantiates it once as a template,
 * then clones it and fills the clone for each request. The window type decides which buttons are
 * activated, their captions and colours, and whether the red error styling and icon are applied.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Класс для описания модальных окон.
/// </summary>
public class ModalFactory_Data
{
    /// <summary>
    /// Chooses the layout in fillModalWindowData. A value not handled by its switch still gets
    /// texts and listeners, but no button is activated there.
    /// </summary>
    public ModalWindowType type;

    public string titleText;
    public string textWindow;
    /// <summary>
    /// Attached to the first, second and close buttons for every type. An action on a button the
    /// type leaves inactive cannot be clicked.
    /// </summary>
    public UnityAction firstAction;
    public UnityAction secondAction;
    public UnityAction closeAction;
}

public class ModalWindowFactory
{
    private GameObject template;

    /// <summary>
    /// The template is a live instance in the scene, created once per factory.
    /// </summary>
    public ModalWindowFactory()
    {
        string path = "Prefabs/ModalWindow/ModalWindow";
        template = UnityEngine.Object.Instantiate(Resources.Load<GameObject>(path));
    }

    public GameObject getModalWindowData(ModalFactory_Data modal)
    {
        // Each call returns a new filled clone, and the template itself stays unchanged.
        GameObject gameObject = UnityEngine.Object.Instantiate(template);
        fillModalWindowData(gameObject, modal);
        return gameObject;
    }

    private void fillModalWindowData(GameObject gameObject, ModalFactory_Data modal)
    {
        // также возьмем кнопки, чтобы привязать события

        GameObject buttons = gameObject.transform.Find("Buttons").gameObject;
        GameObject firstButton = buttons.transform.Find("FirstButton").gameObject;
        Button firstButton_component = firstButton.GetComponent<Button>();
        Text firstButtonText = firstButton.transform.Find("Text").gameObject.GetComponent<Text>();
        firstButton_component.onClick.AddListener(modal.firstAction);

        GameObject secondButton = buttons.transform.Find("SecondButton").gameObject;
        Button secondButton_component = secondButton.GetComponent<Button>();
        Text secondButtonText = secondButton.transform.Find("Text").gameObject.GetComponent<Text>();
        secondButton_component.onClick.AddListener(modal.secondAction);

        GameObject closeButton = gameObject.transform.Find("CloseButton").gameObject;
        Button closeButton_component = closeButton.GetComponent<Button>();
        closeButton_component.onClick.AddListener(modal.closeAction);


        // A green fill for the first button and a grey fill for the second.
        Color firstButtonedColor = new Color32(0, 131, 56, 255);
        Color secondButtonedColor = new Color32(118, 118, 118, 255);

        gameObject.name = "ModalWindow";
        GameObject title = gameObject.transform.Find("Title").gameObject;
        // Null title or content text is shown as "".
        title.GetComponent<Text>().text = modal.titleText == null ? "" : modal.titleText;
        gameObject.transform.Find("ContentText").gameObject.GetComponent<Text>().text = modal.textWindow == null ? "" : modal.textWindow;

        switch (modal.type)
        {
            // Confirmation shows both buttons, with "yes" on the first and "no" on the second.
            case ModalWindowType.confirmation:
                {
                    firstButtonText.text = "Да";
                    firstButton_component.GetComponent<Image>().color = firstButtonedColor;
                    firstButton.SetActive(true);

                    secondButtonText.text = "Нет";
                    secondButton_component.GetComponent<Image>().color = secondButtonedColor;
                    secondButton.SetActive(true);
                }; break;
            // Notification shows only the first button, captioned "OK".
            case ModalWindowType.notification:
                {
                    firstButtonText.text = "Хорошо";
                    firstButton_component.GetComponent<Image>().color = firstButtonedColor;
                    firstButton.SetActive(true);
                }; break;
            // Error shows only the second button, captioned "OK", and also turns on the error icon
            // and colours the title and both side borders red.
            case ModalWindowType.error:
                {
                    secondButtonText.text = "Ок";
                    secondButton_component.GetComponent<Image>().color = secondButtonedColor;
                    secondButton.SetActive(true);

                    gameObject.transform.Find("ErrorIcon").gameObject.SetActive(true);
                    title.GetComponent<Text>().color = Color.red;
                    GameObject borderL = gameObject.transform.Find("BorderLeft").gameObject;
                    GameObject borderR = gameObject.transform.Find("BorderRigth").gameObject;
                    borderL.GetComponent<Image>().color = Color.red;
                    borderR.GetComponent<Image>().color = Color.red;
                }; break;
        }
    }
}
