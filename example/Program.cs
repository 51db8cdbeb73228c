// The player: registers the game's scenes and prefabs as Unity would load them, starts at the sign-in scene
// and takes typed commands: show, click PATH [right], enter PATH, exit PATH, type PATH TEXT, choose PATH N,
// key KEY, wait SECONDS, quit.
using System;
using System.Collections.Concurrent;
using System.Threading;
using UnityEngine;

internal static class Program
{
    /// <summary>
    /// Main keeps all game work on this thread: a background thread only queues console lines, and
    /// the loop below either runs one typed command or, when none arrives within 15 ms, advances
    /// one frame. The loop ends when Host.quitting is set, or when input has closed and the queue
    /// is drained.
    /// </summary>
    private static void Main()
    {
        Console.InputEncoding = System.Text.Encoding.UTF8;
        Console.OutputEncoding = System.Text.Encoding.UTF8;
        Scenes.register();
        Host.start(ClientMetadata.sceneName_Authorization);
        Host.runFrames(3);
        Console.WriteLine("сцена " + Host.sceneName);

        // команды читаются в своём потоке, кадры идут всё время, как в Unity
        var commands = new BlockingCollection<string>();
        // IsBackground lets the process exit while this thread is still blocked in ReadLine.
        // ReadLine returns null at end of input, and CompleteAdding then lets commands.IsCompleted
        // turn true once the queue is empty.
        new Thread(() =>
        {
            string input;
            while ((input = Console.ReadLine()) != null) { commands.Add(input); }
            commands.CompleteAdding();
        }) { IsBackground = true }.Start();

        string scene = Host.sceneName;
        while (!Host.quitting && !commands.IsCompleted)
        {
            string line;
            if (commands.TryTake(out line, 15))
            {
                // Only a FormatException from Convert in choose or wait is caught here; any other
                // exception leaves Main.
                try
                {
                    execute(line.Trim());
                }
                catch (FormatException)
                {
                    Console.WriteLine("нужно число: " + line);
                }
                Host.wait(0.3);
            }
            else
            {
                Host.frame();
            }
            // The scene can change after a command or after a frame, so this check runs after both
            // branches and prints each new name once.
            if (Host.sceneName != scene)
            {
                scene = Host.sceneName;
                Console.WriteLine("сцена " + scene);
            }
        }
    }

    private static void execute(string line)
    {
        // The limit of three parts keeps the TEXT of type whole: "type Login my name" gives
        // ["type", "Login", "my name"].
        string[] words = line.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) { return; }
        string path = words.Length > 1 ? words[1] : "";
        // found starts true, so show, key, wait and quit never report a missing object.
        bool found = true;
        switch (words[0])
        {
            case "show": Console.Write(Host.screen()); break;
            case "click": found = Host.click(path, words.Length > 2 && words[2] == "right"); break;
            case "enter": found = Host.enter(path); break;
            case "exit": found = Host.exit(path); break;
            case "type": found = Host.type(path, words.Length > 2 ? words[2] : ""); break;
            // Without N, the && stops before Convert runs and the path is reported as not found.
            case "choose": found = words.Length > 2 && Host.choose(path, Convert.ToInt32(words[2])); break;
            case "key":
                KeyCode key;
                if (Enum.TryParse(path, true, out key)) { Host.press(key); } else { Console.WriteLine("нет клавиши " + path); }
                break;
            case "wait": Host.wait(Convert.ToDouble(path, System.Globalization.CultureInfo.InvariantCulture)); break;
            case "quit": Application.Quit(); break;
            default: Console.WriteLine("неизвестная команда: " + words[0]); break;
        }
        if (!found) { Console.WriteLine("нет объекта " + path); }
    }
}
