/*
 * UI tests of the scenes reached from the main menu. Each one signs in a fresh user through Game,
 * then drives a scene by object paths through Host. They cover the bestiary's deck buttons, text
 * filter and large card preview; the deck editor's paging, copy counts, cost rows and counter
 * colours; loading, applying, confirming and failing to save settings; quality names in both
 * directions; and CardFactory's substituted values and its error card. The expected counts and
 * texts depend on the decks, localization and default settings in the server's data.json.
 */
using System;
using System.Linq;
using Assets.Scenes.Bestiary.BestiaryManager_.BEHAVIOR;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MainMenuScenesTests
{
    private static readonly string undeadCost3 = "b2000002-0000-4000-8000-000000000004";

    /// <summary>
    /// Counts components of type T on the object at path and its children, so a list's size is the
    /// number of its card behaviours.
    /// </summary>
    private static int count<T>(string path) { return Host.find(path).GetComponentsInChildren<T>().Length; }

    [Fact]
    public void bestiaryShowsEachDeckFiltersAndShowsACardLarge()
    {
        Game.signIn();
        Game.open("Canvas/Bestiary", ClientMetadata.sceneName_Bestiary);
        Assert.Equal(9, count<CardBehavior>("Canvas/CardList"));

        Host.click("Canvas/undead");
        Assert.Equal(13, count<CardBehavior>("Canvas/CardList"));
        // The Color32 is cast to Color so that both sides compare as 0 to 1 floats; 240 becomes
        // 240/255, about 0.941.
        Assert.Equal((Color)new Color32(240, 185, 55, 255), Host.find("Canvas/undead").GetComponent<Image>().color);
        Assert.Equal("Скелет Призрак", Game.text("CardList/b2000002-0000-4000-8000-000000000009/activityType"));

        // Typing into the filter narrows the thirteen undead cards to two, and an empty filter
        // brings all thirteen back.
        Host.type("Canvas/Filter", "СКЕ");
        Assert.Equal(2, count<CardBehavior>("Canvas/CardList"));
        Host.type("Canvas/Filter", "");
        Assert.Equal(13, count<CardBehavior>("Canvas/CardList"));

        Host.click("CardList/b2000002-0000-4000-8000-000000000012");
        Assert.Equal("Проклятие", Game.text("CardPreview/preview-b2000002-0000-4000-8000-000000000012/name"));
        // The previewed card has no damage element, so Host.find gives null for it.
        Assert.Null(Host.find("CardPreview/preview-b2000002-0000-4000-8000-000000000012/damage"));
        Assert.Equal("Чёрная метка на враге.", Game.text("Canvas/CardDescription"));

        Game.open("Canvas/Back", ClientMetadata.sceneName_MainMenu);
    }

    [Fact]
    public void deckEditorPagesCardsAndComposesADeck()
    {
        Game.signIn();
        Game.open("Canvas/DeckEditor", ClientMetadata.sceneName_DeckEditor);
        Assert.Equal("Страница 1 из 2", Game.text("Canvas/PageText"));
        // On the first page the left arrow does not exist, and on the last page the right arrow
        // does not exist.
        Assert.Null(Host.find("Canvas/LeftPage"));
        Host.click("Canvas/RightPage");
        Assert.Equal("Страница 2 из 2", Game.text("Canvas/PageText"));
        Assert.Equal(3, count<DeckEditor_ClickCard_BEHAVIOR>("Canvas/Cards"));
        Assert.Null(Host.find("Canvas/RightPage"));
        // Goes back to the first page before the card clicks that follow.
        Host.click("Canvas/LeftPage");

        // This click opens the card's larger view, which is checked by its name and then closed
        // through the popup.
        Host.click("Cards/" + undeadCost3, true);
        Assert.Equal("Вурдалак", Game.text("CardContainer/" + undeadCost3 + "/name"));
        Host.click("PopUpMoreInfoCard/Close");

        // From EditDeck on, each click on a card in Cards adds one copy: two clicks give Count 2
        // and the counter 2/30.
        Host.click("SelectDeckPanel/EditDeck");
        Host.click("Cards/" + undeadCost3);
        Host.click("Cards/" + undeadCost3);
        Assert.Equal("2", Game.text("DeckCards/" + undeadCost3 + "/Count"));
        Assert.Equal("3", Game.text("DeckCards/" + undeadCost3 + "/ManaCost"));
        Assert.Equal("2/30", Game.text("ViewCardDeckPanel/CountCards"));
        // Below thirty cards the counter is yellow; the next test covers 30 and 31.
        Assert.Equal(Color.yellow, Host.find("ViewCardDeckPanel/CountCards").GetComponent<Text>().color);
        // The Cost3 row counts deck cards of mana cost 3: both copies cost 3, so its Count reads 2
        // and its Slider reads 2.
        Assert.Equal("2", Game.text("Cost3/Count"));
        Assert.Equal(2, Host.find("Cost3/Scale").GetComponent<Slider>().value);

        // Entering the deck entry brings the card up in SelectCardPanel; clicking the entry
        // removes one copy, so 2 becomes 1 and the counter reads 1/30.
        Host.enter("DeckCards/" + undeadCost3);
        Assert.NotNull(Host.find("SelectCardPanel/" + undeadCost3));
        Host.click("DeckCards/" + undeadCost3);
        Assert.Equal("1", Game.text("DeckCards/" + undeadCost3 + "/Count"));
        Assert.Equal("1/30", Game.text("ViewCardDeckPanel/CountCards"));

        // Edits the client's own deck data in place. With prices set to "0 0", the next added copy
        // is counted in the Cost1 row, so a cost of 0 falls into the lowest row.
        ClientMetadata.getDeckByDeckId(ClientMetadata.undeadGuid).cards[Guid.Parse(undeadCost3)].prices = "0 0";
        Host.click("Cards/" + undeadCost3);
        Assert.Equal("1", Game.text("Cost1/Count"));

        Game.open("Canvas/Back", ClientMetadata.sceneName_MainMenu);
    }

    [Fact]
    public void deckCounterTurnsGreenAtThirtyAndRedAbove()
    {
        Game.signIn();
        Game.open("Canvas/DeckEditor", ClientMetadata.sceneName_DeckEditor);
        Host.click("SelectDeckPanel/EditDeck");
        // Thirty copies of one card turn the counter green. A 31st copy is still accepted and
        // reads 31/30 in red, so the editor caps neither copies nor deck size.
        for (int i = 0; i < 30; i++) { Host.click("Cards/" + undeadCost3); }
        Assert.Equal(Color.green, Host.find("ViewCardDeckPanel/CountCards").GetComponent<Text>().color);
        Host.click("Cards/" + undeadCost3);
        Assert.Equal("31/30", Game.text("ViewCardDeckPanel/CountCards"));
        Assert.Equal(Color.red, Host.find("ViewCardDeckPanel/CountCards").GetComponent<Text>().color);
    }

    private static Dropdown dropdown(string name) { return Host.find("Canvas/" + name).GetComponent<Dropdown>(); }

    [Fact]
    public void settingsOpenOnTheUsersSettingsApplyAndAreSaved()
    {
        string login = Game.signIn();
        Game.open("Canvas/Settings", ClientMetadata.sceneName_Settings);
        // Resolution 2, quality 3 and full screen come from the default settings that registration
        // copies to every new user.
        Assert.Equal(2, dropdown("Resolution").value);
        Assert.Equal(3, dropdown("Quality").value);
        // Host.screen lists each control by path, kind, options and value; this checks the six
        // quality names and the selected index 3.
        Assert.Contains("Canvas/Quality  dropdown [Очень низкое | Низкое | Среднее | Высокое | Очень высокое | Ультра] 3", Host.screen());
        Assert.True(Host.find("Canvas/FullScreen").GetComponent<Toggle>().isOn);

        Host.choose("Canvas/Resolution", 0);
        // Choosing a resolution applies it at once: option 0 sets Screen.width to 1280 before
        // anything is saved.
        Assert.Equal(1280, Screen.width);
        Host.click("Canvas/BackgroundMode");
        Assert.True(Application.runInBackground);

        Host.click("Canvas/Close");
        Assert.Equal("Выйти и сохранить", Game.text("Canvas/ModalWindow/Title"));
        // SecondButton dismisses the confirmation and keeps the scene, while FirstButton below
        // saves and returns to the main menu.
        Host.click("ModalWindow/Buttons/SecondButton");
        Assert.Null(Host.find("Canvas/ModalWindow"));
        Assert.Equal(ClientMetadata.sceneName_Settings, Host.sceneName);
        Host.click("Canvas/Close");
        Host.click("ModalWindow/Buttons/FirstButton");
        Game.until(() => Host.sceneName == ClientMetadata.sceneName_MainMenu);
        Host.runFrames(5);

        // The same login signs in again and must see the saved resolution 0 and background mode
        // on.
        Game.signIn(login);
        Game.open("Canvas/Settings", ClientMetadata.sceneName_Settings);
        Assert.Equal(0, dropdown("Resolution").value);
        Assert.True(Host.find("Canvas/BackgroundMode").GetComponent<Toggle>().isOn);

        // An empty action just restarts the server, which now has no users. The save below reaches
        // an updateUserSettings that matches no user id and answers with a noMatches warning, so
        // the client stays in Settings behind an error modal.
        Game.withoutServer(() => { });
        Host.click("Canvas/Close");
        Host.click("ModalWindow/Buttons/FirstButton");
        Game.until(() => Game.text("Canvas/ModalWindow/Title") == "Ошибка");
        Assert.Equal(ClientMetadata.sceneName_Settings, Host.sceneName);
        // The error modal's first button leads back to the main menu.
        Game.open("ModalWindow/Buttons/FirstButton", ClientMetadata.sceneName_MainMenu);
    }

    [Fact]
    public void qualityNamesAreFormattedBothWays()
    {
        Game.signIn();
        // Puts "verylow" straight into the client's settings: the stored name opens as dropdown
        // index 0, and choosing index 4 stores "veryhigh".
        ClientMetadata.getActualSettings()["Client.GameSetting.Quality"] = "verylow";
        Game.open("Canvas/Settings", ClientMetadata.sceneName_Settings);
        Assert.Equal(0, dropdown("Quality").value);

        Host.choose("Canvas/Quality", 4);
        Assert.Equal("veryhigh", ClientMetadata.getActualSettings()["Client.GameSetting.Quality"]);
    }

    [Fact]
    public void settingsWithoutTheUsersValuesOpenOnTheFirstOnes()
    {
        Game.signIn();
        // With the settings emptied, every dropdown opens on index 0, and the scene writes the
        // first resolution, 1280x720, back into the settings.
        ClientMetadata.getActualSettings().Clear();
        Game.open("Canvas/Settings", ClientMetadata.sceneName_Settings);
        Assert.Equal(0, dropdown("Resolution").value);
        Assert.Equal(0, dropdown("Quality").value);
        Assert.Equal(0, dropdown("Language").value);
        Assert.Equal("1280x720", ClientMetadata.getActualSettings()["Client.GameSetting.Resolution"]);
    }

    [Fact]
    public void cardFactoryColoursSubstitutesAndMakesAnErrorCardForAnUnknownCard()
    {
        Game.signIn();
        var factory = new CardFactory(CardSide.face, 1f);
        // Substitute values are given as strings and replace what the card shows, as the health
        // text 1 confirms; each characteristic also gets its own colour.
        var substitute = new CardFactory_Substitute { cost = "5", damage = "1", health = "1" };
        GameObject card = factory.getCardByCardInfo(ClientMetadata.plantsGuid, new Guid("a1000001-0000-4000-8000-000000000001"), "card", substitute);
        Func<string, TextMeshProUGUI> characteristic = name => card.transform.Find(name + "/text").GetComponent<TextMeshProUGUI>();
        Assert.Equal(Color.green, characteristic("price").color);
        Assert.Equal(Color.white, characteristic("damage").color);
        Assert.Equal(Color.red, characteristic("health").color);
        Assert.Equal("1", characteristic("health").text);

        // An id that is in no deck still yields a card object, named Error and carrying a fixed
        // description, rather than null.
        GameObject error = factory.getCardByCardInfo(ClientMetadata.plantsGuid, Guid.NewGuid(), "card");
        Assert.Equal("Error", error.name);
        Assert.Equal("This is not normal :)", error.transform.Find("description/text").GetComponent<Text>().text);
    }
}
