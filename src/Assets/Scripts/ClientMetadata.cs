/*
 * Holds client-wide state in static fields shared by all scenes: scene paths, the user info from
 * authorization, the selected deck and enemy ids, the first game message and the end-of-match
 * window type. createObj resets the mutable game fields. The hero and card lookups go through
 * getDeckByDeckId, so they return null when the user info or an id is absent. The settings helpers
 * read localization and settings from the same user info, which must be set before they are
 * called.
 */
using Kernel;
using Kernel.Deck_;
using Kernel.Deck_.Card_;
using Kernel.Deck_.Hero_;
using Kernel.ServerCommunication.WebSocket_Messages.GameToClient_interfaces;
using Kernel.ServerCommunication.AUTHORIZATION_;
using System;
using System.Collections.Generic;

//! используется только объектом продюсером
internal static class ClientMetadata
{
    public const string serverVersion = "523fsdl5g24lF$F$Fqo31";
    /// <summary>
    /// Scene paths, presumably used for scene loading.
    /// </summary>
    public const string sceneName_Authorization = "Scenes/Аuthorization/Аuthorization";
    public const string sceneName_Registration = "Scenes/Registration/Registration";
    public const string sceneName_BeforeGame = "Scenes/BeforeGame/BeforeGame";
    public const string sceneName_MainMenu = "Scenes/MainMenu/MainMenu";
    public const string sceneName_Game = "Scenes/Game/Game";
    public const string sceneName_EndMatch = "Scenes/EndMatch/EndMatch";
    public const string sceneName_Bestiary = "Scenes/Bestiary/Bestiary";
    public const string sceneName_Settings = "Scenes/Settings/Settings";
    public const string sceneName_DeckEditor = "Scenes/DeckEditor/DeckEditor";

    /// <summary>
    /// Null after createObj, so every deck, card and hero lookup returns null until it is assigned.
    /// </summary>
    public static AUTHORIZATION_Output_UserInfo userInfo;
    public static Guid beforeGame_selectedDeckId;
    public static bool isRegistrationSuccessful = false; // трогает регистрации и на авторизации

    public const float marginRight = 50f;
    public const float distanceToHeroAvatar = 300f;
    public static Guid enemyId;

    // зато может быть использован самой игрой
    public static IGameToClient firstGameToClient;

    public static MatchEndType matchEndWindow;




    public static Guid plantsGuid = new Guid("3C4CA930-0222-4344-91A8-4FE0D3E81C5B");
    public static Guid undeadGuid = new Guid("9FF6A2C0-EB5C-4F46-9760-B4AADBD39340");


    /// <summary>
    /// Resets the user info, ids, first message and match-end type. isRegistrationSuccessful and
    /// the two settings dictionaries are not touched.
    /// </summary>
    public static void createObj()
    {
        userInfo = null;
        beforeGame_selectedDeckId = ID.dummyGuid;
        enemyId = ID.dummyGuid;
        firstGameToClient = null;
        matchEndWindow = MatchEndType.empty;
    }

    /// <summary>
    /// Null when the deck is not found, otherwise the deck's hero.
    /// </summary>
    public static Deck_Hero getHeroByDeckId(Guid deckId)
    {
        Deck deck = getDeckByDeckId(deckId);
        if (deck == null) { return null; }
        return deck.hero;
    }

    /// <summary>
    /// Two-step lookup: null when the deck is missing, then null when the card id is not among that
    /// deck's cards.
    /// </summary>
    public static Deck_Card getCardByDeckIdCardId(Guid deckId, Guid cardId)
    {
        Deck deck = getDeckByDeckId(deckId);
        if (deck == null) { return null; } 
        if (!deck.cards.ContainsKey(cardId)) { return null; }
        return deck.cards[cardId];
    }

    /// <summary>
    /// Only userInfo is null-checked. userInfo.decks and its value map are read directly.
    /// </summary>
    public static Deck getDeckByDeckId(Guid deckId)
    {
        if (userInfo == null) { return null; }
        Dictionary<Guid, Deck> decks = userInfo.decks.value;
        if (!decks.ContainsKey(deckId)) { return null; }
        return decks[deckId];
    }

    /* - - - - - - - - - - - - - - UI- - - - - - - - - - - - - - - */

    public static Dictionary<string, string> qualityPossibleValues;
    public static Dictionary<string, string> actualSettings;

    /// <summary>
    /// Rebuilds the dictionary on every call and replaces the static field, so earlier references
    /// keep the old instance.
    /// </summary>
    public static Dictionary<string, string> getQualityPossibleValues()
    {
        qualityPossibleValues = new Dictionary<string, string>();
        string veryLowKey = "Client.GameSetting.Quality.VeryLow.DisplayName";
        string lowKey = "Client.GameSetting.Quality.Low.DisplayName";
        string mediumKey = "Client.GameSetting.Quality.Medium.DisplayName";
        string highKey = "Client.GameSetting.Quality.High.DisplayName";
        string veryHighKey = "Client.GameSetting.Quality.VeryHigh.DisplayName";
        string ultraKey = "Client.GameSetting.Quality.Ultra.DisplayName";
        List<string> qualitySettingsNameList = new List<string>
        {
            veryLowKey,
            lowKey,
            mediumKey,
            highKey,
            veryHighKey,
            ultraKey
        };
        dataAddingToQualityPossibleValues(qualityPossibleValues, qualitySettingsNameList);
        return qualityPossibleValues;
    }

    private static void dataAddingToQualityPossibleValues(Dictionary<string, string> qualityPossibleValues, List<string> qualitySettingsNameList)
    {
        foreach (string qualityName in qualitySettingsNameList)
        {
            // Each of the six keys gets its localized display name, or "" when the localization
            // has no entry. This dereferences userInfo, so it must not be null.
            qualityPossibleValues[qualityName] = userInfo.localization.ContainsKey(qualityName) ? userInfo.localization[qualityName] : "";
        }
    }

    /// <summary>
    /// Copies userInfo.settings only on the first call, which needs userInfo to be set. Later calls
    /// return the same instance, so edits made through it persist, and later changes to
    /// userInfo.settings are not seen.
    /// </summary>
    public static Dictionary<string, string> getActualSettings()
    {
        if (actualSettings == null)
        {
            actualSettings = new Dictionary<string, string>();
            foreach (KeyValuePair<string, string> pair in userInfo.settings)
            {
                actualSettings[pair.Key] = pair.Value;
            }
        }
        return actualSettings;
    }
}
