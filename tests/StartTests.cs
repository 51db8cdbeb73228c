/*
 * Checks sign-in, registration and the main menu through the UI: each test opens a scene, types
 * into named input fields, clicks buttons, and compares the shown message and current scene.
 * Game.signIn returns the login it used, so the sign-in test can reuse an existing account with a
 * wrong password. Game.withoutServer runs a block with the server unreachable, to check the
 * message shown when it cannot be reached. Registration tests fill the same six fields through one
 * helper, and the rule cases are data rows that each break one rule.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class StartTests
{
    [Fact]
    public void signInOpensTheMainMenuAndAWrongPasswordIsRefused()
    {
        string login = Game.signIn();

        // An existing login with a wrong password must show an error and leave the client on the
        // authorization scene.
        Game.load(ClientMetadata.sceneName_Authorization);
        Host.type("Login", login);
        Host.type("Password", "Wrong#123");
        Host.click("SignIn");
        Game.until(() => Host.find("ErrorMessage") != null);
        Assert.Equal("Учетной записи не существует", Game.text("ErrorMessage"));
        Assert.Equal(ClientMetadata.sceneName_Authorization, Host.sceneName);

        // With the server unreachable, the same click must give a different error; the text is
        // read after the block ends.
        Game.withoutServer(() =>
        {
            Host.click("SignIn");
            Game.until(() => Host.find("ErrorMessage") != null);
        });
        Assert.Equal("Сервер недоступен", Game.text("ErrorMessage"));
    }

    [Fact]
    public void tabMovesTheSelectionThroughTheFormAndBackToTheFirst()
    {
        Game.load(ClientMetadata.sceneName_Authorization);
        // Six Tab presses cover the five controls and wrap around to Login.
        string[] expected = { "Login", "Password", "SignIn", "Registration", "Cancel", "Login" };
        foreach (string name in expected)
        {
            Host.press(KeyCode.Tab);
            Host.runFrames(1);
            Assert.Equal(name, EventSystem.current.currentSelectedGameObject.name);
        }
    }

    /// <summary>
    /// Loads a fresh registration scene on each call, types all six fields in order and submits.
    /// </summary>
    private static void fill(string nick, string login, string password, string repeat, string firstName, string lastName)
    {
        Game.load(ClientMetadata.sceneName_Registration);
        Host.type("Nick", nick);
        Host.type("Login", login);
        Host.type("Password", password);
        Host.type("RepeatPassword", repeat);
        Host.type("FirstName", firstName);
        Host.type("LastName", lastName);
        Host.click("Create");
    }

    [Fact]
    public void registerReturnsToSignInAndATakenLoginIsRefused()
    {
        // "reg" plus eight hex digits of a new Guid keeps the login new on each run, so the first
        // registration succeeds.
        string login = "reg" + System.Guid.NewGuid().ToString("N").Substring(0, 8);
        fill("Vasya", login, "Secret#123", "Secret#123", "Вася", "Пупкин");
        Game.until(() => Host.sceneName == ClientMetadata.sceneName_Authorization);
        // One frame after the scene switch, then the success message is read from the
        // authorization scene.
        Host.runFrames(1);
        Assert.Equal("Регистрация прошла успешно!", Game.text("ErrorMessage"));

        // The same login with different details must be refused.
        fill("Petya", login, "Secret#123", "Secret#123", "Петя", "Иванов");
        Game.until(() => Host.find("ErrorMessage") != null);
        Assert.Equal("Этот логин уже занят!", Game.text("ErrorMessage"));
    }

    /// <summary>
    /// Each row breaks one registration rule and expects its own message, with the client still on
    /// the registration scene.
    /// </summary>
    [Theory]
    [InlineData("Vasya", "vasya", "", "", "Вася", "Пупкин", "Заполните все поля!")]
    [InlineData("Vasya", "vasya", "Secret#123", "Secret#124", "Вася", "Пупкин", "Пароли не совпадают!")]
    [InlineData("Vasya", "vasya", "Sec#1", "Sec#1", "Вася", "Пупкин", "Пароль не может быть меньше 8ми символов!")]
    [InlineData("Vasya", "vasya", "secret123", "secret123", "Вася", "Пупкин", "Пароль должен содержать хотя бы один специальный символ или букву в верхнем регистре.")]
    [InlineData("1Vasya", "vasya", "Secret#123", "Secret#123", "Вася", "Пупкин", "Никнейм и Логин не могут начинаться с цифр.")]
    [InlineData("Vasya!", "vasya", "Secret#123", "Secret#123", "Вася", "Пупкин", "Никнейм не может содержать спецсимволов.")]
    [InlineData("Vasya", "vas ya", "Secret#123", "Secret#123", "Вася", "Пупкин", "Логин не может содержать спецсимволов и пробелов.")]
    [InlineData("Vasya", "vasya", "Secret#123", "Secret#123", "Вася2", "Пупкин", "Имя и Фамилия не могут содержать спецсимволы и цифры.")]
    public void registrationRulesShowTheirMessage(string nick, string login, string password, string repeat, string firstName, string lastName, string message)
    {
        fill(nick, login, password, repeat, firstName, lastName);
        Host.runFrames(1);
        Assert.Equal(message, Game.text("ErrorMessage"));
        Assert.Equal(ClientMetadata.sceneName_Registration, Host.sceneName);
    }

    [Fact]
    public void registrationFieldsHoldThirtyCharacters()
    {
        Game.load(ClientMetadata.sceneName_Registration);
        // Forty characters are typed, and the field keeps 30.
        Host.type("Nick", new string('a', 40));
        Assert.Equal(30, Host.find("Nick").GetComponent<InputField>().text.Length);
    }

    [Fact]
    public void mainMenuLabelsGrowOnHoverAndExitQuits()
    {
        Game.signIn();
        // Hovering raises the label's font size from 14 to 18, and leaving restores 14.
        Host.enter("Canvas/Settings");
        Assert.Equal(18, Host.find("Canvas/Settings/Text").GetComponent<Text>().fontSize);
        Host.exit("Canvas/Settings");
        Assert.Equal(14, Host.find("Canvas/Settings/Text").GetComponent<Text>().fontSize);

        // Exit is checked through Host.quitting.
        Host.click("Canvas/Exit");
        Assert.True(Host.quitting);
    }
}
