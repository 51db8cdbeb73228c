// A stand-in for the game's server: its data file (decks, card skills, languages, quality names, default settings).
using System;
using System.Collections.Generic;
using System.IO;
using Kernel;
using Kernel.Deck_;
using Kernel.Deck_.Card_;

public class ServerData
{
    public Dictionary<Guid, Deck> decks;
    public Dictionary<string, string> creatureTypeDisplayNameMap;
    public Dictionary<Guid, List<Deck_Card_Skill>> skills;
    public Dictionary<Guid, string> languages;
    public Dictionary<string, string> localization;
    public Dictionary<string, string> defaultSettings;

    public static ServerData data;

    public static void createObj(string path)
    {
        data = JSON.deserialize<ServerData>(File.ReadAllText(path));
    }
}
