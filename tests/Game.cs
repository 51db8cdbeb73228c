/*
 * Runs the client in-process for the UI tests. boot starts the local GameServer once and sets
 * GAME_SERVER to its address; load clears the output sink and cached settings and opens a scene.
 * until, signIn, open and text wrap Host calls in assertions whose messages carry the scene name
 * and a screen dump. The assembly attribute turns off parallel runs, since every test shares this
 * static state and one port.
 */
using System;
using System.Diagnostics;
using System.Threading;
using System.Threading.Tasks;
using Kernel.ServerCommunication.REGISTRATION_;
using Microsoft.AspNetCore.Builder;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// the game as the player runs it, against the server stand-in on this machine; the client's state is static, as under Unity
public static class Game
{
    private const int port = 2413;
    private static bool ready;
    private static WebApplication server;

    private static void boot()
    {
        // Later calls reuse the running server and the scenes already registered.
        if (ready) { return; }
        Environment.SetEnvironmentVariable("GAME_SERVER", "localhost:" + port);
        server = GameServer.start(port);
        Scenes.register();
        ready = true;
    }

    public static void load(string sceneName)
    {
        boot();
        Host.output = message => { };
        // Drops settings kept from an earlier test before the scene starts.
        ClientMetadata.actualSettings = null;
        Host.start(sceneName);
        Host.runFrames(2);
    }

    // сервер остановлен (его соединения разорваны) на время действия, затем запускается заново без пользователей
    public static void withoutServer(Action action)
    {
        boot();
        Task.Run(() => server.StopAsync(new CancellationTokenSource(1000).Token)).Wait();
        // The finally block restarts the server even when the action throws, so later tests still
        // find one on this port; Task.Run keeps both blocking waits off the test's synchronization
        // context.
        try { action(); }
        finally { server = Task.Run(() => GameServer.start(port)).Result; }
    }

    public static void until(Func<bool> condition, double seconds = 10)
    {
        var timer = Stopwatch.StartNew();
        while (!condition())
        {
            // One frame runs per failed check; once the limit passes, 10 seconds by default, the
            // test fails with the scene name and screen dump.
            Assert.True(timer.Elapsed.TotalSeconds < seconds, "timed out in " + Host.sceneName + "\n" + Host.screen());
            Host.runFrames(1);
        }
    }

    // новый пользователь на сервере, вход через сцену авторизации до главного меню
    public static string signIn(string login = null)
    {
        boot();
        if (login == null)
        {
            // Eight hex digits of a new Guid keep logins apart on the shared server; the user is
            // registered by a direct call to Users_Manager, not over HTTP.
            login = "user" + Guid.NewGuid().ToString("N").Substring(0, 8);
            Users_Manager.registration(new REGISTRATION_Input { login = login, password = "Secret#123" });
        }
        load(ClientMetadata.sceneName_Authorization);
        Host.type("Login", login);
        Host.type("Password", "Secret#123");
        Host.click("SignIn");
        until(() => Host.sceneName == ClientMetadata.sceneName_MainMenu);
        Host.runFrames(1);
        return login;
    }

    public static void open(string buttonPath, string sceneName)
    {
        // A false result from Host.click fails the test, naming the missing path and printing the
        // screen.
        Assert.True(Host.click(buttonPath), "no " + buttonPath + "\n" + Host.screen());
        until(() => Host.sceneName == sceneName);
        Host.runFrames(1);
    }

    public static string text(string path)
    {
        GameObject gameObject = Host.find(path);
        Assert.True(gameObject != null, "no " + path + "\n" + Host.screen());
        return gameObject.GetComponent<Text>().text;
    }
}
