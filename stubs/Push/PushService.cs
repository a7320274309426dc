// Stand-in for the push plugin's Java classes com.valnovik.pushservice.PSInit and PSReceiver, reached
// through AndroidJavaClass: news the host or a test posts, local notifications set, repeated and
// cancelled, a random string, the time zone and the current date and time. Only what the game calls.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

namespace Push
{
    /// <summary>A local notification the game asked for.</summary>
    public class Notification
    {
        public long DelayMs, RepeatMs; // RepeatMs 0: shown once
        public string Title;
    }

    public static class PushService
    {
        // GetPSNews: is-news flag ("-1" nothing posted, "1" unread, "0" read), title, image url, description,
        // action flag, package
        static string[] s_News;
        static string s_MobileId;
        static readonly List<Notification> s_Notifications = new List<Notification>();
        static readonly System.Random s_Random = new System.Random();

        static PushService()
        {
            Engine.OnReset += Reset;
            Reset();
        }

        static void Reset()
        {
            s_News = new[] { "-1", "", "", "", "", "" };
            s_MobileId = null;
            s_Notifications.Clear();
        }

        /// <summary>The notifications set and not cancelled, oldest first.</summary>
        public static IReadOnlyList<Notification> Notifications { get { return s_Notifications; } }

        /// <summary>News arrives (unread); action: its Action button opens the package's store page.</summary>
        public static void Post(string title, string imageUrl, string description, bool action = true, string package = "")
        {
            s_News = new[] { "1", title ?? "", imageUrl ?? "", description ?? "", action ? "1" : "0", package ?? "" };
            Engine.Log("push", "news posted: " + title);
        }

        internal static object CallPSInit(string method, object[] args)
        {
            switch (method)
            {
                case "PSStart": // context, icon, blank title, uid, analytics id, client id
                    if (s_MobileId == null) s_MobileId = RandomString(16, false, false);
                    Engine.Log("push", "service started");
                    return s_MobileId;
                case "GetPSNews":
                    return (string[])s_News.Clone();
                case "PSSetIsNews":
                    if (s_News[0] == "1") s_News[0] = "0";
                    Engine.Log("push", "news marked read");
                    return null;
                case "gcmtimezone": // minutes east of UTC
                    return (int)TimeZoneInfo.Local.GetUtcOffset(DateTime.Now).TotalMinutes;
                case "currentdatetime":
                    return DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
                case "RandomString": // length, useSpecial, useUpper
                    return RandomString(Convert.ToInt32(args[0]), Convert.ToBoolean(args[1]), Convert.ToBoolean(args[2]));
                case "PSSendClick": // context, target url
                    Engine.Log("push", "click sent for " + args[1]);
                    return null;
            }
            throw new AndroidJavaException("java.lang.NoSuchMethodError: com.valnovik.pushservice.PSInit." + method);
        }

        internal static object CallPSReceiver(string method, object[] args)
        {
            switch (method)
            {
                case "SetNotification": // context, delay ms, title, text, "", sound, vibrate, 0, small icon, big icon, id
                    return Add(args, 0);
                case "SetRepeatingNotification": // context, delay ms, title, text, "", repeat ms, sound, vibrate, 0, small icon, big icon, id
                    return Add(args, Convert.ToInt64(args[5]));
                case "CancelNotification":
                    s_Notifications.Clear();
                    Engine.Log("push", "notifications cancelled");
                    return null;
            }
            throw new AndroidJavaException("java.lang.NoSuchMethodError: com.valnovik.pushservice.PSReceiver." + method);
        }

        static object Add(object[] args, long repeatMs)
        {
            var n = new Notification
            {
                DelayMs = Convert.ToInt64(args[1]),
                Title = (string)args[2],
                RepeatMs = repeatMs,
            };
            s_Notifications.Add(n);
            Engine.Log("push", "notification \"" + n.Title + "\" in " + n.DelayMs / 1000 + " s"
                + (repeatMs > 0 ? ", every " + repeatMs / 1000 + " s" : ""));
            return null;
        }

        static string RandomString(int length, bool useSpecial, bool useUpper)
        {
            string chars = "abcdefghijklmnopqrstuvwxyz0123456789" + (useUpper ? "ABCDEFGHIJKLMNOPQRSTUVWXYZ" : "")
                + (useSpecial ? "!@#$%^&*()-_=+" : "");
            var result = new char[Math.Max(0, length)];
            for (int i = 0; i < result.Length; i++) result[i] = chars[s_Random.Next(chars.Length)];
            return new string(result);
        }
    }
}
