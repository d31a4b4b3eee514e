// The start: loads the game's scene, runs its frames at real speed and reads one tap a line from its input.
//   Class.Method [arg]      calls that method of the scene's component of that class (or a static one)
//   type Class.field text   puts text into a Text field, as typing into an input box does
//   slide Class.field N     moves a Slider to N (0 to 1), as a drag does
//   back                    presses the back key
//   wait N                  runs N seconds of frames
//   pause, resume           sends the app to the background (no frames run there) and back
//   quit                    quits as the app would (the end of the input quits too)
// After each line it prints each Text that changed and each panel shown or hidden.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using EngineHost;
using UnityEngine;
using UnityEngine.UI;

static class Program
{
    static readonly Dictionary<UnityEngine.Object, string> screen = new Dictionary<UnityEngine.Object, string>();
    static readonly Stopwatch clock = Stopwatch.StartNew();
    static double lastFrame;
    static bool paused;

    static void Main()
    {
        var lines = new BlockingCollection<string>();
        new Thread(() =>
        {
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                lines.Add(line);
            }
            lines.CompleteAdding();
        }) { IsBackground = true }.Start();

        Engine.LoadScene(typeof(Homebase).Assembly, Path.Combine(AppContext.BaseDirectory, "scene.txt"));
        PrintChanges();
        while (!Application.quitRequested)
        {
            if (lines.TryTake(out string line, 33))
            {
                if (line.Trim() == "quit")
                {
                    break;
                }
                Tap(line.Trim());
                Frame();
                PrintChanges();
            }
            else if (lines.IsCompleted)
            {
                break;
            }
            Frame();
        }
        Engine.Quit();
        PrintChanges();
    }

    static void Frame()
    {
        double now = clock.Elapsed.TotalSeconds;
        if (!paused)
        {
            Engine.Frame((float)Math.Min(now - lastFrame, 0.1));
        }
        lastFrame = now;
    }

    static void Tap(string line)
    {
        string[] words = line.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            return;
        }
        try
        {
            if (words[0] == "back")
            {
                Input.PressKey(KeyCode.Escape);
            }
            else if (words[0] == "pause" || words[0] == "resume")
            {
                paused = words[0] == "pause";
                Engine.Pause(paused);
            }
            else if (words[0] == "wait")
            {
                double until = clock.Elapsed.TotalSeconds + double.Parse(words[1], CultureInfo.InvariantCulture);
                while (clock.Elapsed.TotalSeconds < until && !Application.quitRequested)
                {
                    Thread.Sleep(33);
                    Frame();
                }
            }
            else if (words[0] == "type" || words[0] == "slide")
            {
                string[] path = words[1].Split('.');
                object field = Engine.Get(path[0]).GetType().GetField(path[1]).GetValue(Engine.Get(path[0]));
                if (field is Slider slider)
                {
                    slider.value = float.Parse(words[2], CultureInfo.InvariantCulture);
                }
                else
                {
                    ((Text)field).text = words.Length > 2 ? words[2] : "";
                }
            }
            else
            {
                Call(words[0], words.Length > 1 ? string.Join(" ", words.Skip(1)) : null);
            }
        }
        catch (Exception e)
        {
            Console.WriteLine("! " + (e is TargetInvocationException ? e.InnerException : e));
        }
    }

    static void Call(string target, string argument)
    {
        int dot = target.LastIndexOf('.');
        string className = target.Substring(0, dot), methodName = target.Substring(dot + 1);
        object component = Engine.Get(className);
        Type type = component?.GetType() ?? typeof(Homebase).Assembly.GetTypes().FirstOrDefault(t => t.Name == className);
        MethodInfo method = type?.GetMethods().FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length == (argument == null ? 0 : 1));
        if (method == null)
        {
            Console.WriteLine("! no method " + target + (argument == null ? "()" : "(arg)"));
            return;
        }
        object[] args = argument == null ? null
            : new[] { Convert.ChangeType(argument, method.GetParameters()[0].ParameterType, CultureInfo.InvariantCulture) };
        method.Invoke(method.IsStatic ? null : component, args);
    }

    static void PrintChanges()
    {
        foreach (UnityEngine.Object item in Engine.Objects)
        {
            string now = item is Text text ? text.text : item is GameObject panel ? (panel.activeSelf ? "shown" : "hidden") : null;
            if (now == null || (screen.TryGetValue(item, out string before) ? before == now : now == "" || now == "hidden"))
            {
                continue;
            }
            screen[item] = now;
            Console.WriteLine(item is Text ? item.name + " = " + now : item.name + " " + now);
        }
    }
}
