// Does Android's part at start, and nothing more: points the app's web addresses at the server it
// is given, launches SplashActivity, then passes each line typed on standard input to the touch
// screen (StandIn.Screen), or as the push server to OneSignal, until standard input closes:
//   <text>         touch what shows that text (a button, row, tab, toolbar item, dialog button)
//   type <text>    type the text into the search bar and press search
//   hold <row>     long-press a row to show its actions
//   back           the back button
//   screen         print the screen again
//   push <json>    deliver a notification with that additional data, as received
//   open [<action id>] <json>  deliver it as opened, by its body or by that action button
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using App2.Droid;
using App2.Helpers;
using Com.OneSignal;
using Newtonsoft.Json;
using StandIn;

namespace Launcher
{
    static class Program
    {
        static void Main(string[] args)
        {
            if (args.Length != 1)
            {
                Console.Error.WriteLine("usage: Launcher <server address, e.g. http://127.0.0.1:8085/>");
                Environment.Exit(2);
            }

            var address = args[0].TrimEnd('/');
            Aplicativo.URLLista = address + "/lista.json";
            Aplicativo.URLVersao = address + "/versao.json";
            Aplicativo.URLApi = address + "/api";

            Application.Context.StartActivity(new Intent(Application.Context, typeof(SplashActivity)));

            string line;
            while ((line = Console.ReadLine()) != null)
            {
                line = line.Trim();
                var space = line.IndexOf(' ');
                var word = space < 0 ? line : line.Substring(0, space);
                var rest = space < 0 ? "" : line.Substring(space + 1).Trim();

                if (line.Length == 0)
                    continue;
                else if (word == "type")
                    Screen.Type(rest);
                else if (word == "hold")
                    Screen.Hold(rest);
                else if (line == "back")
                    Screen.Back();
                else if (line == "screen")
                    Screen.Print();
                else if (word == "push" || word == "open")
                {
                    var brace = rest.IndexOf('{');
                    var actionID = brace > 0 ? rest.Substring(0, brace).Trim() : null;
                    Dictionary<string, object> data;
                    try { data = JsonConvert.DeserializeObject<Dictionary<string, object>>(brace < 0 ? "" : rest.Substring(brace)); }
                    catch (JsonException) { data = null; }

                    if (data == null)
                        Console.WriteLine("[Push] not a JSON object: " + rest);
                    else if (word == "push")
                        MainThread.Run(() => OneSignal.Current.DeliverReceived(data));
                    else
                        MainThread.Run(() => OneSignal.Current.DeliverOpened(data, actionID));
                }
                else
                    Screen.Touch(line);
            }
        }
    }
}
