// The player's scenes of a match: the deck choice with the search of an opponent, the match and its result.
using Assets.Scenes.BeforeGame;
using Assets.Scenes.BeforeGame.BeforeGame_Manager_;
using Assets.Scenes.BeforeGame.BeforeGame_Manager_.BEHAVIOR;
using Assets.Scenes.Game;
using Assets.Scenes.Game.GameManager_.BEHAVIOR.canvas.Controls;
using Assets.Scenes.Game.GameManager_.BEHAVIOR.field;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

internal static partial class Scenes
{
    /// <summary>
    /// The deck choice panel holds the deck list, an info panel and a card panel, and the last two
    /// start hidden. The tile templates stay outside the canvas, and the opponent controls also
    /// start hidden.
    /// </summary>
    private static GameObject[] beforeGame()
    {
        GameObject canvas = node("Canvas");
        BeforeGame_Root root = node("BeforeGame_Root").AddComponent<BeforeGame_Root>();

        GameObject panelChoiceDeck = node("PanelChoiceDeck", canvas);
        serialize(root, "panelChoiceDeck", panelChoiceDeck);
        serialize(root, "decksContent", node("Decks", panelChoiceDeck));
        // Scenes. is needed because the local deckTile hides the method of the same name inside
        // its own initializer.
        GameObject deckTile = Scenes.deckTile();
        node("Border", deckTile, false);
        // The template carries an inactive Border child and a BeforeGame_DeckTile_BEHAVIOR.
        deckTile.AddComponent<BeforeGame_DeckTile_BEHAVIOR>();
        serialize(root, "decksTemplate", deckTile);
        serialize(root, "numberDecks", label("NumberDecks", panelChoiceDeck).gameObject);

        GameObject infoPanel = node("InfoPanel", panelChoiceDeck, false);
        serialize(root, "infoPanel", infoPanel);
        serialize(root, "avatarHero", add<Image>("AvatarHero", infoPanel).gameObject);
        serialize(root, "characteristicsHero", label("CharacteristicsHero", infoPanel).gameObject);
        serialize(root, "descriptionHero", label("DescriptionHero", infoPanel).gameObject);
        serialize(root, "helperFirst", add<Image>("HelperFirst", infoPanel).gameObject);
        serialize(root, "helperSecond", add<Image>("HelperSecond", infoPanel).gameObject);
        serialize(root, "helperThird", add<Image>("HelperThird", infoPanel).gameObject);

        GameObject cardsPanel = node("CardsPanel", panelChoiceDeck, false);
        serialize(root, "cardsPanel", cardsPanel);
        serialize(root, "cardsContent", node("Cards", cardsPanel));
        GameObject cardTile = node("CardTile");
        cardTile.AddComponent<Image>();
        label("Title", cardTile);
        label("Quantity", cardTile);
        cardTile.AddComponent<BeforeGame_CardTileTemplate_BEHAVIOR>();
        serialize(root, "cardTemplate", cardTile);
        serialize(root, "largeCard", node("LargeCard", panelChoiceDeck));

        // This control is an inactive Text with a behavior component, built without button(), so
        // it has no Button and no onClick listener.
        GameObject choiceOpponentButton = label("ChoiceOpponent", canvas, "Найти соперника", false).gameObject;
        choiceOpponentButton.AddComponent<BeforeGame_ChoiseButton_BEHAVIOR>();
        serialize(root, "choiceOpponentButton", choiceOpponentButton);
        // The search view starts hidden and holds a spinner and a Cancel label, each with its own
        // behavior component.
        GameObject searchOpponent = node("SearchOpponent", canvas, false);
        node("Spinner", searchOpponent).AddComponent<BeforeGame_Spinner_BEHAVIOR>();
        label("Cancel", searchOpponent, "Отмена").gameObject.AddComponent<BeforeGame_CancelButton_BEHAVIOR>();
        serialize(root, "searchOpponent", searchOpponent);
        return new GameObject[] { canvas, root.gameObject };
    }

    /// <summary>
    /// Builds a hero node with Avatar, Health and Mithril children and returns them through out
    /// parameters; game passes root fields directly as those out arguments.
    /// </summary>
    private static GameObject hero(string name, GameObject parent, out GameObject avatar, out GameObject health, out GameObject mithril)
    {
        GameObject hero = node(name, parent);
        avatar = add<Image>("Avatar", hero).gameObject;
        health = label("Health", hero).gameObject;
        mithril = label("Mithril", hero).gameObject;
        return hero;
    }

    /// <summary>
    /// GameRoot's references are public fields set directly, except effectsCreatureTemplate, which
    /// goes through serialize. Only the canvas, the field root, the script object and an
    /// EventSystem are returned. Figure, TilesOfTheChoice, PortalArea and EffectsCreature are built
    /// at the top level but not returned.
    /// </summary>
    private static GameObject[] game()
    {
        GameObject canvas = node("Canvas");
        GameRoot root = node("GameRoot").AddComponent<GameRoot>();
        root.canvas = canvas;
        root.rootCanvas = node("MoreInfo", canvas);
        root.myHalf = node("MyHalf", canvas);
        root.myHand = node("MyHand", root.myHalf);
        root.myHero = hero("MyHero", root.myHalf, out root.myHeroAvatar, out root.myHealth, out root.myMithril);
        root.enemyHalf = node("EnemyHalf", canvas);
        root.enemyHand = node("EnemyHand", root.enemyHalf);
        root.enemyHero = hero("EnemyHero", root.enemyHalf, out root.enemyHeroAvatar, out root.enemyHealth, out root.enemyMithril);
        // The phase button is an Image that starts inactive, with its behavior attached.
        root.phaseButton = add<Image>("PhaseButton", canvas, false).gameObject;
        root.phaseButton.AddComponent<PhaseButton_BEHAVIOR>();
        label("CloseButton", canvas, "X").gameObject.AddComponent<CloseButton_BEHAVIOR>();

        root.rootField = node("Field");
        root.figure = node("Figure");
        add<Renderer>("picture", root.figure);
        node("sleep", root.figure);
        add<TextMesh>("damage", root.figure);
        add<TextMesh>("health", root.figure);
        node("activeIndicator", root.figure, false);
        root.prefabTilesOfTheChoice = node("TilesOfTheChoice");
        // Seven tiles, the value that Constans.createObj gives locationIndexMax, are named
        // "tile~0" to "tile~6" in ID's Type~Guid form. So ID.getIdInfo("tile~3") gives Type "tile"
        // and Guid "3".
        for (int i = 0; i < 7; i++) { add<TilesOfTheChoice_Tile_BEHAVIOR>("tile~" + i, root.prefabTilesOfTheChoice); }
        root.portalArea = node("PortalArea");
        GameObject effectsCreature = node("EffectsCreature");
        label("text", effectsCreature);
        serialize(root, "effectsCreatureTemplate", effectsCreature);
        return new GameObject[] { canvas, root.rootField, root.gameObject, node("EventSystem").AddComponent<EventSystem>().gameObject };
    }

    private static GameObject[] endMatch()
    {
        GameObject canvas = node("Canvas");
        // EndMatch_click sits on the canvas itself, and both the win label and the lose label
        // start active.
        canvas.AddComponent<EndMatch_click>();
        EndMatch_root root = node("EndMatch_root").AddComponent<EndMatch_root>();
        root.winForm = label("WinForm", canvas, "Победа!").gameObject;
        root.loseForm = label("LoseForm", canvas, "Поражение").gameObject;
        return new GameObject[] { canvas, root.gameObject };
    }
}
