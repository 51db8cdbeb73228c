// The player's scenes: what Unity's scene files and prefabs would hold, and no more than the scripts
// reference, look up or wire. Each scene is built anew when it is loaded.
using System.Reflection;
using Assets.Scenes.MainMenu;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

internal static partial class Scenes
{
    /// <summary>
    /// Scene builders are passed uncalled, while the three prefabs are built right here and
    /// registered as finished objects under their paths.
    /// </summary>
    public static void register()
    {
        Host.registerScene(ClientMetadata.sceneName_Authorization, authorization);
        Host.registerScene(ClientMetadata.sceneName_Registration, registration);
        Host.registerScene(ClientMetadata.sceneName_MainMenu, mainMenu);
        Host.registerScene(ClientMetadata.sceneName_Bestiary, bestiary);
        Host.registerScene(ClientMetadata.sceneName_DeckEditor, deckEditor);
        Host.registerScene(ClientMetadata.sceneName_Settings, settings);
        Host.registerScene(ClientMetadata.sceneName_BeforeGame, beforeGame);
        Host.registerScene(ClientMetadata.sceneName_Game, game);
        Host.registerScene(ClientMetadata.sceneName_EndMatch, endMatch);

        Host.registerResource("Prefabs/CardTemplate/CardTemplate_Face", cardFace());
        Host.registerResource("Prefabs/CardTemplate/CardTemplate_Shirt", cardShirt());
        Host.registerResource("Prefabs/ModalWindow/ModalWindow", modalWindow());
    }

    /* - - - - - - - - - - - - - - помощники - - - - - - - - - - - - - - */

    private static GameObject node(string name, GameObject parent = null, bool active = true)
    {
        // The parent is set before the active state is applied. With a null parent the object
        // stays at the top level, as the tiles and templates in this class do.
        var gameObject = new GameObject(name);
        if (parent != null) { gameObject.transform.SetParent(parent.transform); }
        gameObject.SetActive(active);
        return gameObject;
    }

    /// <summary>
    /// Returns the component, not its object; callers that need the GameObject, for serialize or
    /// SetActive, take .gameObject.
    /// </summary>
    private static T add<T>(string name, GameObject parent, bool active = true) where T : Component
    {
        return node(name, parent, active).AddComponent<T>();
    }

    private static Text label(string name, GameObject parent, string value = "", bool active = true)
    {
        Text text = add<Text>(name, parent, active);
        text.text = value;
        return text;
    }

    /// <summary>
    /// The button's object carries an Image and a Button that has action as its click listener, and
    /// its caption sits in a child Text named "Text".
    /// </summary>
    private static GameObject button(string name, GameObject parent, string caption, UnityAction action)
    {
        GameObject gameObject = node(name, parent);
        gameObject.AddComponent<Image>();
        gameObject.AddComponent<Button>().onClick.AddListener(action);
        label("Text", gameObject, caption);
        return gameObject;
    }

    // плитка колоды: название и аватар героя
    private static GameObject deckTile()
    {
        // The tile has no parent; callers store it as a template instead of placing it under a
        // canvas.
        GameObject tile = node("DeckTile");
        label("Title", tile);
        add<Image>("Avatar", tile);
        return tile;
    }

    // сериализованное поле скрипта, как его выставляет загрузчик сцены Unity
    private static void serialize(object script, string fieldName, object value)
    {
        // The name must exactly match an instance field of the script's runtime type, public or
        // not. GetField returns null for any other name, and the SetValue call then throws
        // NullReferenceException.
        script.GetType().GetField(fieldName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(script, value);
    }

    /* - - - - - - - - - - - - - - префабы - - - - - - - - - - - - - - */

    private static GameObject cardFace()
    {
        // price, damage and health each wrap a TextMeshProUGUI child named "text", while
        // description wraps a plain Text child of the same name, so these four are told apart only
        // by their parent.
        GameObject card = node("CardTemplate_Face");
        add<Image>("background", card);
        add<Image>("picture", card);
        label("name", card).fontSize = 24;
        add<TextMeshProUGUI>("text", node("price", card)).fontSize = 30;
        label("activityType", card).fontSize = 18;
        add<TextMeshProUGUI>("text", node("damage", card)).fontSize = 30;
        add<TextMeshProUGUI>("text", node("health", card)).fontSize = 30;
        label("text", node("description", card)).fontSize = 16;
        add<Image>("iconName", node("stamp", card));
        return card;
    }

    private static GameObject cardShirt()
    {
        GameObject card = node("CardTemplate_Shirt");
        card.AddComponent<Image>();
        return card;
    }

    private static GameObject modalWindow()
    {
        // FirstButton and SecondButton start inactive with empty captions, ErrorIcon also starts
        // inactive, and only CloseButton shows, with its "X".
        GameObject window = node("ModalWindow");
        add<Image>("Background", window);
        add<Image>("BorderLeft", window);
        add<Image>("BorderRigth", window);
        label("Title", window);
        label("ContentText", window);
        GameObject buttons = node("Buttons", window);
        button("FirstButton", buttons, "", null).SetActive(false);
        button("SecondButton", buttons, "", null).SetActive(false);
        button("CloseButton", window, "X", null);
        add<Image>("ErrorIcon", window, false);
        return window;
    }

    /* - - - - - - - - - - - - - - сцены - - - - - - - - - - - - - - */

    private static GameObject[] authorization()
    {
        // The three form buttons call the Authorization script directly. The inputs and the hidden
        // error label reach the script only through serialize, and an EventSystem is returned as a
        // third top-level object.
        GameObject canvas = node("Canvas");
        Authorization root = node("Authorization").AddComponent<Authorization>();
        GameObject form = node("Form", canvas);
        form.AddComponent<TabNavigation>();
        GameObject login = add<InputField>("Login", form).gameObject;
        GameObject password = add<InputField>("Password", form).gameObject;
        button("SignIn", form, "Войти", root.onClickSingInButton);
        button("Registration", form, "Регистрация", root.onClickRegistrationButton);
        button("Cancel", form, "Выход", root.cancelButton);
        GameObject errorMessage = label("ErrorMessage", canvas, "", false).gameObject;

        serialize(root, "loginInputField", login);
        serialize(root, "passwordInputField", password);
        serialize(root, "errorMessage", errorMessage);
        return new GameObject[] { canvas, root.gameObject, node("EventSystem").AddComponent<EventSystem>().gameObject };
    }

    private static GameObject[] registration()
    {
        GameObject canvas = node("Canvas");
        RegistrationRoot root = node("RegistrationRoot").AddComponent<RegistrationRoot>();
        // Each name sets both the object name and the script field, e.g. "RepeatPassword" fills
        // registrationRepeatPasswordField. Contains("Password") matches both Password and
        // RepeatPassword, so these two also get the minimum-length listener, added after the trim
        // listener.
        string[] fields = { "Nick", "Login", "Password", "RepeatPassword", "FirstName", "LastName" };
        foreach (string name in fields)
        {
            InputField field = add<InputField>(name, canvas);
            // field is declared inside the loop body, so each lambda captures its own input and
            // not the last one.
            field.onEndEdit.AddListener(text => root.trimWhiteSpace(field));
            if (name.Contains("Password")) { field.onEndEdit.AddListener(text => root.checkMinCharacterLimit(field)); }
            serialize(root, "registration" + name + "Field", field.gameObject);
        }
        serialize(root, "registrationErrorMessage", label("ErrorMessage", canvas, "", false).gameObject);
        button("Create", canvas, "Создать", root.createButton);
        button("Back", canvas, "Назад", root.backButton);
        return new GameObject[] { canvas, root.gameObject };
    }

    private static GameObject[] mainMenu()
    {
        GameObject canvas = node("Canvas");
        MainMenu root = node("MainMenu").AddComponent<MainMenu>();
        // Every menu button also gets a MainMenu_HoverHandler; only the canvas and the script
        // object are returned.
        button("StartGame", canvas, "Начать игру", root.startGameButton).AddComponent<MainMenu_HoverHandler>();
        button("Bestiary", canvas, "Бестиарий", root.bestiary).AddComponent<MainMenu_HoverHandler>();
        button("Settings", canvas, "Настройки", root.openSettings).AddComponent<MainMenu_HoverHandler>();
        button("DeckEditor", canvas, "Редактор колод", root.openDeckEditor).AddComponent<MainMenu_HoverHandler>();
        button("Exit", canvas, "Выход", root.exitButton).AddComponent<MainMenu_HoverHandler>();
        return new GameObject[] { canvas, root.gameObject };
    }
}
