// A stand-in for the game's server: its HTTP endpoints and the WebSocket of the match, every body in Kernel.JSON.
using System;
using System.IO;
using System.Threading.Tasks;
using Kernel;
using Kernel.ServerCommunication.AUTHORIZATION_;
using Kernel.ServerCommunication.REGISTRATION_;
using Kernel.ServerCommunication.UPDATE_USER_SETTINGS_;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Logging;

public static class GameServer
{
    public static WebApplication start(int port)
    {
        JSON.createObj();
        ServerData.createObj(Path.Combine(AppContext.BaseDirectory, "data.json"));
        Users_Manager.createObj();

        WebApplicationBuilder builder = WebApplication.CreateBuilder();
        builder.Logging.SetMinimumLevel(LogLevel.Warning);
        WebApplication app = builder.Build();
        app.Urls.Add("https://localhost:" + port);

        app.MapPost("/authorization", async (HttpRequest request) => reply(Users_Manager.authorization(await read<AUTHORIZATION_Input>(request))));
        app.MapPost("/registration", async (HttpRequest request) => reply(Users_Manager.registration(await read<REGISTRATION_Input>(request))));
        app.MapPost("/updateUserSettings", async (HttpRequest request) => reply(Users_Manager.updateUserSettings(await read<UPDATE_USER_SETTINGS_Input>(request))));

        app.UseWebSockets();
        app.Map("/game", async (HttpContext context) =>
        {
            if (!context.WebSockets.IsWebSocketRequest) { return Results.BadRequest(); }
            await Match_Manager.serve(await context.WebSockets.AcceptWebSocketAsync());
            return Results.Empty;
        });

        app.StartAsync().Wait();
        Console.WriteLine("GameServer stand-in: https://localhost:" + port);
        return app;
    }

    private static async Task<T> read<T>(HttpRequest request)
    {
        using (var reader = new StreamReader(request.Body))
        {
            return JSON.deserialize<T>(await reader.ReadToEndAsync());
        }
    }

    private static IResult reply(object output)
    {
        return Results.Content(JSON.serialize(output), "application/json");
    }
}
