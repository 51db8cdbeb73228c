/// <summary>
/// Declares shared enums for modal window kinds, settings controls, HTTP request methods, match
/// outcomes and which side of a card is shown.
/// </summary>
public enum ModalWindowType
{
    confirmation,
    notification,
    error
}
public enum SettingsElements
{
    ResolutionDropdown,
    QualityDropdown,
    LanguageDropdown,
    FullScreenToggle,
    BackgroundMode
}
public enum APIRequesType
{
    GET,
    POST,
    PUT,
    DELETE
}

public enum MatchEndType
{
    empty,
    victory,
    defeat
}
public enum CardSide
{
    empty,
    shirt,
    face
}
