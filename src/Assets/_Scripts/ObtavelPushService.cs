/*
 * Bridges the game to an Android push and news plugin through AndroidJavaClass calls. Awake makes
 * the first instance the static Instance and calls PSInit, which starts the plugin and then calls
 * PSStart. PSStart reads the news entries into the ps* fields and loads the image. It shows the
 * news when the first entry is "1", and it raises OnDataUpdated. Each native call logs any
 * exception from the Java bridge and returns a default value. Other code then reads the fields,
 * toggles the news scene, runs the news action or schedules local notifications.
 */
using System.Collections;
using FenveFen;
using UnityEngine;

public class ObtavelPushService : MonoBehaviour
{
    public delegate void NewsDataCallback(Sprite icon, string title, string description);

    /// <summary>
    /// Raised with the current sprite, title and description, once from PSStart and again after
    /// each image download finishes.
    /// </summary>
    public static event NewsDataCallback OnDataUpdated;

    public static ObtavelPushService Instance;
    public GameObject PNMainScene;
    public GameObject PNNewsScene;
    /// <summary>
    /// Holds the instance made from PNNewsScene, so the news scene is instantiated once and toggled
    /// after that.
    /// </summary>
    GameObject currentnews_scene;

    public Sprite pssprite;
    /// <summary>
    /// Gets entry 0 from PSGetNews. "-1" stops PSShowNews from doing anything, and "1" makes
    /// PSStart show the news.
    /// </summary>
    public string psisnews = string.Empty;
    public string pstitle = string.Empty;

    public string psimgurl = string.Empty;

    public string psdescr = string.Empty;

    /// <summary>
    /// Gets entry 4 from PSGetNews. Only the value "1" lets PSRunAction open pstargeturl.
    /// </summary>
    public string psflag = string.Empty;

    public string pstargeturl = string.Empty;

    private bool NewsOpened;
    public float PushNewsScale = 1f;
    /// <summary>
    /// Is set to true only by PSShowNews when no scene objects are assigned, and nothing here sets
    /// it back to false.
    /// </summary>
    private bool show_news;

    public bool AreNewsAvailable()
    {
        return show_news;
    }

    /// <summary>
    /// Is true when neither scene object is assigned. PSShowNews then only sets show_news and
    /// leaves the scene objects alone.
    /// </summary>
    private bool SceneSystem()
    {
        return PNMainScene == null && PNNewsScene == null;
    }

    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;

            var analytics_id = ProjectSettingsManager.settings.android_analytics_id;
            var client_id = Utils.GetUID();

            // Passes an empty uid, so the plugin gets the app icon name, the default title, the
            // analytics id from project settings and the device UID.
            PSInit("icon_app", "New Message!", string.Empty, analytics_id, client_id);
        }
        else
        {
            Debug.LogError("ObtavelPushService: you have multiple instances of module in your scene");
        }
    }


    /// <summary>
    /// Opens the news when setscene is true and closes it when setscene is false. It returns
    /// show_news, not whether a scene was toggled.
    /// </summary>
    public bool PSShowNews(bool setscene)
    {
        // This condition covers the whole if/else below, so when psisnews is "-1" the method only
        // returns show_news.
        if (!psisnews.Equals("-1"))
            if (SceneSystem() && setscene)
            {
                show_news = true;
                Debug.Log("ObtavelPushService: have to show news");
            }
            else
            {
                // Hides the main scene while the news is open and shows it again when the news
                // closes.
                PNMainScene.SetActive(!setscene);
                if (setscene)
                {
                    // Instantiates PNNewsScene on the first call and only reactivates it after
                    // that.
                    if (currentnews_scene == null)
                        currentnews_scene = Instantiate(PNNewsScene);
                    else
                        currentnews_scene.SetActive(true);
                    NewsOpen(setscene);
                }
                else
                {
                    NewsOpen(setscene);
                    if (currentnews_scene != null)
                        currentnews_scene.SetActive(false);
                }
            }


        return show_news;
    }

    public bool isNewsOpened()
    {
        return NewsOpened;
    }

    public void NewsOpen(bool isopen)
    {
        NewsOpened = isopen;
    }

    public void PSStart()
    {
        // Assumes the returned array has at least six entries, because indexes 0 to 5 are read
        // below.
        var ArrPSNews = PSGetNews();
        psisnews = ArrPSNews[0];
        pstitle = ArrPSNews[1];
        psimgurl = ArrPSNews[2];
        psdescr = ArrPSNews[3];
        psflag = ArrPSNews[4];

        Debug.Log("ObtavelPushService: " + ConvertToString(ArrPSNews));

        // Builds a market URI from the package id in entry 5. PSRunAction opens it when psflag is
        // "1".
        pstargeturl = "market://details?id=" + ArrPSNews[5];
        if (psimgurl.Length > 0)
            try
            {
                if (!psimgurl.StartsWith("http://") && !psimgurl.StartsWith("https://"))
                {
                    psimgurl = "http://" + psimgurl;
                    StartCoroutine(PNLoadImg(psimgurl));
                }
            }
            catch (UnityException e)
            {
                print("UnityException:" + e);
            }

        // PNLoadImg skips empty URLs, so this does nothing when there is no image.
        StartCoroutine(PNLoadImg(psimgurl));

        // Only the value "1" shows the news here and then reports back to the plugin through
        // PSSetIsNews.
        if (psisnews.Equals("1"))
        {
            PSShowNews(true);
            PSSetIsNews();
        }

        // Sends the text fields straight away. The sprite may still be the old one until PNLoadImg
        // finishes and calls Notify again.
        Notify();
    }

    /// <summary>
    /// Calls the plugin's PSStart with the application context and the given icon, title and ids.
    /// It then always runs PSStart in C#, even when the native call threw. It returns the plugin's
    /// id string, or an empty string on failure.
    /// </summary>
    private string PSInit(
        string s_icon,
        string blank_title = "New Message!",
        string uid = "",
        string analytics_id = "UA-00000000-0",
        string client_id = ""
    )
    {
        string Mobile_Id = string.Empty;

        try
        {
            var unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            var unityActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
            var Context = unityActivity.Call<AndroidJavaObject>("getApplicationContext");

            var Clspsservice = new AndroidJavaClass(
                "com.valnovik.pushservice.PSInit"
            ); // for Android  
            Mobile_Id = Clspsservice.CallStatic<string>(
                "PSStart",
                Context,
                s_icon,
                blank_title,
                uid,
                analytics_id,
                client_id
            );
        }
        catch (System.Exception e)
        {
            Debug.LogError("PSInit exception:" + e.Message);
        }

        PSStart();

        return Mobile_Id;
    }

    /// <summary>
    /// Starts from six empty strings, so a failed native call still gives PSStart six safe entries.
    /// </summary>
    public string[] PSGetNews()
    {
        var ArrPNservice =
            new[]
            {
                string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty
            };

        try
        {
            var unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            var unityActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
            var Context = unityActivity.Call<AndroidJavaObject>("getApplicationContext");

            var Clspsservice = new AndroidJavaClass(
                "com.valnovik.pushservice.PSInit"
            ); // for Android   
            ArrPNservice = Clspsservice.CallStatic<string[]>(
                "GetPSNews",
                Context
            );
        }
        catch (System.Exception e0)
        {
            Debug.LogError("PSInit exception:" + e0.Message);
        }

        return ArrPNservice;
    }

    /// <summary>
    /// Returns the plugin's gcmtimezone value, or 0 when the call fails.
    /// </summary>
    public int PSTimeZone()
    {
        var ioffset = 0;
        try
        {
            var unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            var unityActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
            var Context = unityActivity.Call<AndroidJavaObject>("getApplicationContext");

            var Clspsservice = new AndroidJavaClass(
                "com.valnovik.pushservice.PSInit"
            ); // for Android   
            ioffset = Clspsservice.CallStatic<int>(
                "gcmtimezone",
                Context
            );
        }
        catch (System.Exception e0)
        {
            Debug.LogError("PSInit exception:" + e0.Message);
        }

        return ioffset;
    }

    /// <summary>
    /// Returns the plugin's currentdatetime string, or an empty string when the call fails.
    /// </summary>
    public string PSCurrentDateTime()
    {
        var result = string.Empty;
        try
        {
            var unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            var unityActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
            var Context = unityActivity.Call<AndroidJavaObject>("getApplicationContext");

            var Clspsservice = new AndroidJavaClass(
                "com.valnovik.pushservice.PSInit"
            ); // for Android   
            result = Clspsservice.CallStatic<string>(
                "currentdatetime",
                Context
            );
        }
        catch (System.Exception e0)
        {
            Debug.LogError("PSInit exception:" + e0.Message);
        }

        return result;
    }

    /// <summary>
    /// Unlike the other calls, RandomString takes no context. Only the length and the two
    /// character-set flags are passed.
    /// </summary>
    public string PSRandomString(int UIDlength, bool useSpecial, bool useUpper)
    {
        var result = string.Empty;
        try
        {
            var unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            var unityActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
            var Context = unityActivity.Call<AndroidJavaObject>("getApplicationContext");

            var Clspsservice = new AndroidJavaClass(
                "com.valnovik.pushservice.PSInit"
            ); // for Android   
            result = Clspsservice.CallStatic<string>(
                "RandomString",
                UIDlength,
                useSpecial,
                useUpper
            );
        }
        catch (System.Exception e0)
        {
            Debug.LogError("PSInit exception:" + e0.Message);
        }

        return result;
    }

    /// <summary>
    /// Schedules one local notification through the plugin's SetNotification.
    /// </summary>
    public void PSShowNotif(
        long delay,
        string title,
        string text,
        bool sound = false,
        bool vibrate = true,
        string small_icon_name = "",
        string big_icon_name = ""
    )
    {
        try
        {
            var unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            var unityActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
            var Context = unityActivity.Call<AndroidJavaObject>("getApplicationContext");

            var clsPSReceiver = new AndroidJavaClass(
                "com.valnovik.pushservice.PSReceiver"
            ); // for Android

            clsPSReceiver.CallStatic(
                "SetNotification",
                Context,
                delay * 1000,
                title,
                text,
                string.Empty,
                sound ? 1 : 0,
                vibrate ? 1 : 0,
                0,
                small_icon_name,
                big_icon_name,
                11167436
            );
        }
        catch (System.Exception e0)
        {
            Debug.LogError("PSInit exception:" + e0.Message);
        }
    }

    /// <summary>
    /// Works like PSShowNotif but calls SetRepeatingNotification. The timeout is also multiplied by
    /// 1000, so a timeout of 3600 is sent as 3600000.
    /// </summary>
    public void PSNotifRepeating(
        long delay,
        long timeout,
        string title,
        string text,
        bool sound = false,
        bool vibrate = true,
        string small_icon_name = "",
        string big_icon_name = ""
    )
    {
        try
        {
            var unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            var unityActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
            var Context = unityActivity.Call<AndroidJavaObject>("getApplicationContext");

            var clsPSReceiver = new AndroidJavaClass(
                "com.valnovik.pushservice.PSReceiver"
            ); // for Android

            clsPSReceiver.CallStatic(
                "SetRepeatingNotification",
                Context,
                delay * 1000,
                title,
                text,
                string.Empty,
                timeout * 1000,
                sound ? 1 : 0,
                vibrate ? 1 : 0,
                0,
                small_icon_name,
                big_icon_name,
                11167436
            );
        }
        catch (System.Exception e0)
        {
            Debug.LogError("PSInit exception:" + e0.Message);
        }
    }

    /// <summary>
    /// Calls the plugin's CancelNotification with the application context.
    /// </summary>
    public void PSCancelNotif()
    {
        try
        {
            var unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            var unityActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
            var Context = unityActivity.Call<AndroidJavaObject>("getApplicationContext");

            var clsPSReceiver = new AndroidJavaClass(
                "com.valnovik.pushservice.PSReceiver"
            ); // for Android

            clsPSReceiver.CallStatic(
                "CancelNotification",
                Context
            );
        }
        catch (System.Exception e0)
        {
            Debug.LogError("PSInit exception:" + e0.Message);
        }
    }

    /// <summary>
    /// Only when psflag is "1" does it open the market URI and then report the click to the plugin
    /// with the same URI.
    /// </summary>
    public void PSRunAction()
    {
        if (psflag.Equals("1"))
        {
            Application.OpenURL(pstargeturl);

            try
            {
                var unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                var unityActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
                var Context = unityActivity.Call<AndroidJavaObject>("getApplicationContext");

                var Clspsservice = new AndroidJavaClass(
                    "com.valnovik.pushservice.PSInit"
                ); // for Android   

                Clspsservice.CallStatic(
                    "PSSendClick",
                    Context,
                    pstargeturl
                );
            }
            catch (System.Exception e0)
            {
                Debug.LogError("PSInit exception:" + e0.Message);
            }
        }
    }


    /// <summary>
    /// PSStart calls this right after it shows the news, to call the plugin's PSSetIsNews.
    /// </summary>
    public void PSSetIsNews()
    {
        try
        {
            var unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            var unityActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
            var Context = unityActivity.Call<AndroidJavaObject>("getApplicationContext");

            var Clspsservice = new AndroidJavaClass(
                "com.valnovik.pushservice.PSInit"
            ); // for Android   
            Clspsservice.CallStatic(
                "PSSetIsNews",
                Context
            );
        }
        catch (System.Exception e0)
        {
            Debug.LogError("PSInit exception:" + e0.Message);
        }
    }

    /// <summary>
    /// Downloads the image and makes a sprite from the whole texture with its pivot at the centre.
    /// It then calls Notify so subscribers get the image.
    /// </summary>
    private IEnumerator PNLoadImg(string psimgurl)
    {
        if (!string.IsNullOrEmpty(psimgurl))
        {
            var wwwimg = new WWW(psimgurl);
            // Yielding the WWW object pauses the coroutine until the download has finished.
            yield return wwwimg;
            var tex = wwwimg.texture;
            var rec = new Rect(0, 0, tex.width, tex.height);
            var pivot = new Vector2(0.5f, 0.5f);
            pssprite = Sprite.Create(tex, rec, pivot);

            Notify();
        }
    }

    void Notify()
    {
        // The check is needed because an event with no subscribers is null.
        if (OnDataUpdated != null)
            OnDataUpdated(pssprite, pstitle, psdescr);
    }

    /// <summary>
    /// Formats the array for the log. For example, {"1","Hi"} becomes "Length = 2", then "0:\t1",
    /// then "1:\tHi", each on its own line.
    /// </summary>
    private string ConvertToString(string[] arr)
    {
        var result = "Length = " + arr.Length + "\n";
        for (var i = 0; i < arr.Length; i++)
        {
            result += i + ":\t" + arr[i] + "\n";
        }

        return result;
    }
}
