// The player's scenes opened from the main menu: the bestiary, the deck editor and the settings.
using Assets.Scenes.Bestiary;
using Assets.Scenes.DeckEditor;
using SettingsData;
using UnityEngine;
using UnityEngine.UI;

internal static partial class Scenes
{
    /// <summary>
    /// Here the script's references are public fields set directly rather than through serialize.
    /// The plant and undead buttons are both wired to the script and stored in it.
    /// </summary>
    private static GameObject[] bestiary()
    {
        GameObject canvas = node("Canvas");
        BestiaryRoot root = node("BestiaryRoot").AddComponent<BestiaryRoot>();
        root.cardListContent = node("CardList", canvas);
        // The preview's transform must be a RectTransform for the cast that sizes it to 390 by
        // 570.
        root.cardPreview = node("CardPreview", canvas);
        ((RectTransform)root.cardPreview.transform).sizeDelta = new Vector2(390, 570);
        root.cardDescription = label("CardDescription", canvas).gameObject;
        root.plantButton = button("plants", canvas, "Растения", root.onClickPlantButton);
        root.undeadButton = button("undead", canvas, "Нежить", root.onClickUndeadButton);
        root.filterInputField = add<InputField>("Filter", canvas).gameObject;
        button("Back", canvas, "Назад", root.onClickBackButton);
        return new GameObject[] { canvas, root.gameObject };
    }

    /// <summary>
    /// Two scripts share the scene: DeckEditor_Root receives every panel, template and label
    /// through serialize, while each button calls a method of DeckEditor_OnClickButtons_BEHAVIOR.
    /// Both script objects are returned beside the canvas.
    /// </summary>
    private static GameObject[] deckEditor()
    {
        GameObject canvas = node("Canvas");
        DeckEditor_Root root = node("DeckEditor_Root").AddComponent<DeckEditor_Root>();
        DeckEditor_OnClickButtons_BEHAVIOR buttons = node("Buttons").AddComponent<DeckEditor_OnClickButtons_BEHAVIOR>();

        GameObject selectDeckPanel = node("SelectDeckPanel", canvas);
        serialize(root, "selectDeckPanel", selectDeckPanel);
        serialize(root, "decksContent", node("Decks", selectDeckPanel));
        serialize(root, "decksTemplate", deckTile());
        button("EditDeck", selectDeckPanel, "Создать колоду", buttons.switchToEditDeckMode);

        serialize(root, "cardsContent", node("Cards", canvas));
        serialize(root, "pageText", label("PageText", canvas).gameObject);
        serialize(root, "leftPageButton", button("LeftPage", canvas, "<", buttons.renderLeft));
        serialize(root, "rightPageButton", button("RightPage", canvas, ">", buttons.renderRight));
        button("Back", canvas, "Назад", buttons.onClickBackButton);

        GameObject popUp = node("PopUpMoreInfoCard", canvas, false);
        GameObject container = node("CardContainer", popUp);
        serialize(root, "popUpMoreInfoCard", popUp);
        serialize(root, "card\u0421ontainer", container);
        serialize(root, "card", node("Card", container));
        GameObject close = button("Close", popUp, "X", buttons.closeMoreCardInfo);
        // Close thus has two listeners: closeMoreCardInfo on the button script and a lambda that
        // hides the pop-up itself.
        close.GetComponent<Button>().onClick.AddListener(() => popUp.SetActive(false));
        serialize(root, "selectCardPanel", node("SelectCardPanel", canvas));

        // The deck view starts hidden, as does the pop-up, while the deck choice panel starts
        // visible.
        GameObject viewCardDeckPanel = node("ViewCardDeckPanel", canvas, false);
        serialize(root, "viewCardDeckPanel", viewCardDeckPanel);
        button("SelectDeck", viewCardDeckPanel, "К колодам", buttons.selectDeckMode);
        GameObject cardTile = node("CardTile");
        label("Title", cardTile);
        label("Count", cardTile);
        label("ManaCost", cardTile);
        cardTile.AddComponent<DeckEditor_CardTile_BEHAVIOR>();
        serialize(root, "cardTemplate", cardTile);
        serialize(root, "cardContentTile", node("DeckCards", viewCardDeckPanel));
        // The starting text ends in 30, the value that Constans.createObj gives cardsCountInDeck.
        serialize(root, "countCards", label("CountCards", viewCardDeckPanel, "0/30").gameObject);
        // Seven entries give objects Cost1 to Cost7 and fields infographicFirst to
        // infographicSeventh: i = 0 yields "Cost1" and "infographicFirst". Each holds a Count
        // label starting at "0" and a Slider named Scale.
        string[] infographics = { "First", "Second", "Third", "Fourth", "Fifth", "Sixth", "Seventh" };
        for (int i = 0; i < infographics.Length; i++)
        {
            GameObject infographic = node("Cost" + (i + 1), viewCardDeckPanel);
            label("Count", infographic, "0");
            add<Slider>("Scale", infographic);
            serialize(root, "infographic" + infographics[i], infographic);
        }
        return new GameObject[] { canvas, root.gameObject, buttons.gameObject };
    }

    // подпись настройки меняет цвет при наведении
    private static void settingLabel(string name, GameObject parent, string caption)
    {
        // The label's plain color and its hover color are set on the pointer-actions component;
        // the hover color is given as 8-bit RGBA.
        SettingsBehaviour_PointerActions pointerActions = label(name, parent, caption).gameObject.AddComponent<SettingsBehaviour_PointerActions>();
        pointerActions.ownColor = Color.white;
        pointerActions.afterMouseHoverColor = new Color32(240, 185, 55, 255);
    }

    private static GameObject[] settings()
    {
        GameObject canvas = node("Canvas");
        SettingsRoot root = node("SettingsRoot").AddComponent<SettingsRoot>();
        SettingsBehavior behavior = node("SettingsBehavior").AddComponent<SettingsBehavior>();

        settingLabel("ResolutionLabel", canvas, "Разрешение");
        Dropdown resolution = add<Dropdown>("Resolution", canvas);
        // Each dropdown passes its new index, and each toggle its new bool, to the matching
        // SettingsBehavior setter.
        resolution.onValueChanged.AddListener(behavior.setResolution);
        settingLabel("QualityLabel", canvas, "Качество");
        Dropdown quality = add<Dropdown>("Quality", canvas);
        quality.onValueChanged.AddListener(behavior.setQuality);
        settingLabel("LanguageLabel", canvas, "Язык");
        Dropdown language = add<Dropdown>("Language", canvas);
        language.onValueChanged.AddListener(behavior.setLanguage);
        settingLabel("FullScreenLabel", canvas, "Полный экран");
        Toggle fullScreen = add<Toggle>("FullScreen", canvas);
        fullScreen.onValueChanged.AddListener(behavior.setFullScreenValue);
        settingLabel("BackgroundModeLabel", canvas, "Работа в фоне");
        Toggle backgroundMode = add<Toggle>("BackgroundMode", canvas);
        backgroundMode.onValueChanged.AddListener(behavior.setBackgroundMode);
        button("Close", canvas, "Закрыть", behavior.onClickCloseButton);

        // SettingsRoot gets the same controls as GameObjects, plus the canvas. The background-mode
        // toggle goes into a field named backgroundMode, without the suffix the other fields have.
        serialize(root, "resolutionDropdown", resolution.gameObject);
        serialize(root, "qualityDropdown", quality.gameObject);
        serialize(root, "languageDropdown", language.gameObject);
        serialize(root, "fullScreenToggle", fullScreen.gameObject);
        serialize(root, "backgroundMode", backgroundMode.gameObject);
        serialize(root, "canvas", canvas);
        return new GameObject[] { canvas, root.gameObject, behavior.gameObject };
    }
}
