/*
 * Main menu button handlers. Awake runs static setup for after login. Start connects the websocket
 * and loads the pre-game scene only when the connection succeeds. The other buttons load their
 * scenes or quit the application.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Kernel;

public class MainMenu : MonoBehaviour
{
    private void Awake()
    {
        InitializerStatics.initializeAfterAuthorization();
    }

    private void onConnectCallback(bool value)
    {
        // A failed connection leaves the player on the menu without any message.
        if (!value) return;
        SceneManager.LoadScene("Scenes/BeforeGame/BeforeGame");
    }

    public void startGameButton()
    {
        API.connectWebSocket(onConnectCallback);
    }

    public void exitButton()
    {
        Application.Quit();
    }

    public void bestiary()
    {
        SceneManager.LoadScene("Scenes/Bestiary/Bestiary");
    }

    public void openSettings()
    {
        SceneManager.LoadScene("Scenes/Settings/Settings");
    }

    public void openDeckEditor()
    {
        SceneManager.LoadScene("Scenes/DeckEditor/DeckEditor");
    }
}
