// Stand-in for the Unity engine's phone-platform calls (UnityEngine.Social with
// UnityEngine.SocialPlatforms, AndroidJavaClass/AndroidJavaObject), written from the game's
// calls. Sign-in always succeeds and the best score of each board is kept in memory; the one
// Java call the game makes (the default locale's language name in US English) is answered from
// this machine's locale (LC_ALL, else LC_MESSAGES, else LANG).
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        bool authenticated { get; }

        void Authenticate(Action<bool> callback);
    }
}

namespace UnityEngine
{
    public static class Social
    {
        private class LocalUser : ILocalUser
        {
            public bool authenticated { get; set; }

            /// <summary>Succeeds; records "leaderboard: signed in" when it signs in.</summary>
            public void Authenticate(Action<bool> callback)
            {
                if (!authenticated)
                {
                    authenticated = true;
                    Host.Report("leaderboard: signed in");
                }
                if (callback != null)
                {
                    callback(true);
                }
            }
        }

        private static readonly LocalUser user = new LocalUser();
        private static readonly List<string> boards = new List<string>();
        private static readonly Dictionary<string, long> best = new Dictionary<string, long>();

        public static ILocalUser localUser { get { return user; } }

        /// <summary>Keeps the best score reported for each board; always succeeds.</summary>
        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            long old;
            if (!best.TryGetValue(board, out old))
            {
                boards.Add(board);
                best[board] = score;
            }
            else if (score > old)
            {
                best[board] = score;
            }
            if (callback != null)
            {
                callback(true);
            }
        }

        /// <summary>Records "leaderboard: BOARD: SCORE" for each board, in the order first reported.</summary>
        public static void ShowLeaderboardUI()
        {
            if (boards.Count == 0)
            {
                Host.Report("leaderboard: no scores");
            }
            foreach (string board in boards)
            {
                Host.Report("leaderboard: " + board + ": " + best[board]);
            }
        }

        internal static void Reset()
        {
            user.authenticated = false;
            boards.Clear();
            best.Clear();
        }
    }

    /// <summary>
    /// Answers only java.util.Locale: getDefault, US, and getDisplayLanguage (in English).
    /// Anything else throws NotSupportedException.
    /// </summary>
    public class AndroidJavaObject : IDisposable
    {
        internal readonly string className;
        internal string language; // set on Locale objects: "zh", "en"...

        public AndroidJavaObject(string className, params object[] args)
        {
            this.className = className;
        }

        public T Call<T>(string methodName, params object[] args)
        {
            if (language != null && methodName == "getDisplayLanguage" && typeof(T) == typeof(string))
            {
                return (T)(object)EnglishName(language);
            }
            throw Unsupported(methodName);
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            if (className == "java/util/Locale" && methodName == "getDefault" && typeof(T) == typeof(AndroidJavaObject))
            {
                return (T)(object)Locale(MachineLanguage());
            }
            throw Unsupported(methodName);
        }

        public T GetStatic<T>(string fieldName)
        {
            if (className == "java/util/Locale" && fieldName == "US" && typeof(T) == typeof(AndroidJavaObject))
            {
                return (T)(object)Locale("en");
            }
            throw Unsupported(fieldName);
        }

        public void Dispose()
        {
        }

        private Exception Unsupported(string member)
        {
            return new NotSupportedException("AndroidJavaObject stand-in: " + className + "." + member);
        }

        private static AndroidJavaObject Locale(string language)
        {
            AndroidJavaObject locale = new AndroidJavaObject("java/util/Locale");
            locale.language = language;
            return locale;
        }

        /// <summary>The language part of LC_ALL, else LC_MESSAGES, else LANG ("zh_CN.UTF-8" -> "zh").</summary>
        private static string MachineLanguage()
        {
            string value = null;
            foreach (string name in new[] { "LC_ALL", "LC_MESSAGES", "LANG" })
            {
                value = Environment.GetEnvironmentVariable(name);
                if (!string.IsNullOrEmpty(value))
                {
                    break;
                }
            }
            if (string.IsNullOrEmpty(value))
            {
                return "en";
            }
            string language = value.Split('_', '.', '@', '-')[0].ToLowerInvariant();
            return language == "c" || language == "posix" || language == "" ? "en" : language;
        }

        /// <summary>The language's English name, first word ("Chinese"); "English" when unknown.</summary>
        private static string EnglishName(string language)
        {
            try
            {
                string name = new CultureInfo(language).EnglishName;
                string first = name.Split(' ', '(')[0];
                return string.IsNullOrEmpty(first) || name.StartsWith("Unknown") ? "English" : first;
            }
            catch (CultureNotFoundException)
            {
                return "English";
            }
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }
}
