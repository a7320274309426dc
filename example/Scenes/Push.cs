using FenveFen;
using UnityEngine;

public static partial class World
{
    /// <summary>The push service, kept alive from the first scene on: it reads the news at start
    /// (the menu's News button opens the news view, scene Push, when there is news).</summary>
    static partial void KeptAliveExtras()
    {
        Object.DontDestroyOnLoad(Go("ObtavelPushService").AddComponent<ObtavelPushService>());
    }

    /// <summary>The news view: Action opens the news' target, Menu goes back to the first scene; the close mark sits at the top right corner.</summary>
    [Scene(Scenes.Push)]
    static void Push()
    {
        MainCamera();
        GameObject canvas = Canvas();
        var news = canvas.AddComponent<PN_CanvasCompatibility>();
        Button("Action", canvas, news, "ActionBtn", null, 0, -300);
        Button("Menu", canvas, news, "MenuButton", null, -850, 450);
        Add<PNAlignment>(Go("PNAlignment"), "alObj", Go("Corner"), "vAlign", PNAlignment.vAlignment.top, "hAlign", PNAlignment.hAlignment.right,
            "xOffset", -0.5f, "yOffset", -0.5f);
    }
}
