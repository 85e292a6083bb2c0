// The start: does the engine's part on the stand-ins in stubs/, driven by lines from standard input (README).
using System;
using System.Globalization;
using System.Reflection;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        // Both components go into the scene before any command runs, in the same order that
        // GameTests builds it.
        new GameObject().AddComponent<MainMenuUiMessageBox>();
        new GameObject().AddComponent<CurrencyBehaviour>();
        object[] targets = { Evledex4Unity.Instance, AdVedioCallBack.Instance, AdPayCallback.Instance };
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // Empty entries are dropped, so extra spaces do no harm and a blank line gives no
            // words, which Call rejects.
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 3 && words[0] == "touch")
            {
                Vector2 position = new Vector2 { x = float.Parse(words[1], CultureInfo.InvariantCulture), y = float.Parse(words[2], CultureInfo.InvariantCulture) };
                // The touch waits in Input until the frames below run, and Frame clears it at the
                // end of the first one.
                Input.mTouches.Add(new Touch { phase = TouchPhase.Began, position = position });
            }
            else if (!Call(targets, words))
            {
                Console.WriteLine("+++ no such method: " + line);
                // Skipping the frames leaves any queued touch in place for the next command.
                continue;
            }
            // Frames repeat while a coroutine or a UnitySendMessage message is pending, so SDK
            // answers arrive before the next line is read.
            while (PlayerLoop.Frame())
            {
            }
        }
    }

    private static bool Call(object[] targets, string[] words)
    {
        foreach (object target in targets)
        {
            foreach (MethodInfo method in target.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
            {
                ParameterInfo[] parameters = method.GetParameters();
                object[] args = new object[parameters.Length];
                if (words.Length == 0 || method.Name != words[0] || args.Length != words.Length - 1) continue;
                try
                {
                    for (int i = 0; i < args.Length; i++)
                    {
                        // If a word doesn't convert, such as text for an int, the search moves on
                        // to the next candidate method.
                        args[i] = Convert.ChangeType(words[i + 1], parameters[i].ParameterType, CultureInfo.InvariantCulture);
                    }
                }
                catch (Exception)
                {
                    continue;
                }
                object result = method.Invoke(target, args);
                // Return values are printed, such as the price string from SetPrice.
                if (method.ReturnType != typeof(void)) Console.WriteLine(result);
                return true;
            }
        }
        return false;
    }
}
