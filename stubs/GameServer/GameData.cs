/*
 * Stand-in for the game: the one game state the gateway answers from (game.json). Answers are looked
 * up by section ("global", "dialog", "city") and key: first "<key>:<arguments>", then "<key>" alone.
 * A string "@now", "@now+N" or "@now-N" in an answer becomes the server time in seconds (N seconds
 * later or earlier), counted as the program counts it.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using FluorineFx;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public class GameData
    {
        private readonly JObject root;

        public GameData(JObject root)
        {
            this.root = root;
        }

        public static GameData Load(string path)
        {
            return new GameData(JObject.Parse(File.ReadAllText(path)));
        }

        public JObject Account => (JObject)root["account"];

        public int Uid => (int)Account["uid"];

        public int Sid => (int)Account["sid"];

        public string Passport => (string)Account["passport"];

        public string GatewayPath => (string)Account["gateway"];

        public string SwfPath => (string)Account["swf"];

        public string Destination => (string)Account["destination"];

        public string Operation => (string)Account["operation"];

        /// <summary>First element of a fault reply (what the program's AP.Isfault compares).</summary>
        public string FaultMarker => (string)root["fault"];

        /// <summary>Key of the DES-encrypted heads, when the program sends them so.</summary>
        public string DesKey => (string)Account["desKey"];

        /// <summary>The server time: seconds since the program's base date (DateTime.MinValue while that date is a placeholder).</summary>
        public static long Now()
        {
            return DateTime.Now.Ticks / 10000L / 1000L;
        }

        public bool TryAnswer(string section, string key, IEnumerable<object> args, out object answer)
        {
            JObject table = root[section] as JObject;
            JToken found = table?[key + ":" + string.Join(",", args.Select(Text))] ?? table?[key];
            answer = found == null ? null : ToAmf(found);
            return found != null;
        }

        /// <summary>Request arguments as the keys write them: lists in brackets, numbers invariant, bools lower-case.</summary>
        public static string Text(object o)
        {
            if (o is object[] list)
            {
                return "[" + string.Join(",", list.Select(Text)) + "]";
            }
            if (o is bool b)
            {
                return b ? "true" : "false";
            }
            return Convert.ToString(o, CultureInfo.InvariantCulture);
        }

        private static object ToAmf(JToken t)
        {
            switch (t.Type)
            {
                case JTokenType.Object:
                    ASObject o = new ASObject();
                    foreach (JProperty p in ((JObject)t).Properties())
                    {
                        o[p.Name] = ToAmf(p.Value);
                    }
                    return o;
                case JTokenType.Array:
                    return t.Select(ToAmf).ToArray();
                case JTokenType.Integer:
                    long n = (long)t;
                    return n >= int.MinValue && n <= int.MaxValue ? (object)(int)n : n;
                case JTokenType.Float:
                    return (double)t;
                case JTokenType.Boolean:
                    return (bool)t;
                case JTokenType.String:
                    string s = (string)t;
                    if (s.StartsWith("@now"))
                    {
                        return Now() + (s.Length > 4 ? long.Parse(s.Substring(4), NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture) : 0);
                    }
                    return s;
                default:
                    return null;
            }
        }
    }
}
