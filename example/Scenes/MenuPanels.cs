using System;
using FenveFen;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static partial class World
{
    /// <summary>The menu's settings (sound toggles, language) and quit panels.</summary>
    static partial void MenuPanels(GameObject canvas)
    {
        // Settings: the button scales the panel in; the blocker behind it closes it (an event trigger calling Action).
        GameObject settings = Ui("Settings", canvas, 0, 0, Screen.width, Screen.height);
        Image blocker = Image("Blocker", settings, 0, 0, Screen.width, Screen.height);
        blocker.gameObject.AddComponent<Button>().onClick.AddPersistentListener(Add<CanvasBlocker>(blocker.gameObject), "Action", new BaseEventData());
        GameObject pannel = Image("Pannel", settings, 0, 0, 800, 500).gameObject;
        var panel = Add<SettingsPanel>(settings, "pannel", pannel.transform, "blocker", blocker.gameObject);
        Add<ButtonClickSound>(Button("SettingsButton", settings, panel, "OpenSettingsPannel", null, -850, 450).gameObject);
        foreach (AudioToggle.Toggles type in Enum.GetValues(typeof(AudioToggle.Toggles)))
        {
            GameObject toggle = ToggleUi(type.ToString(), pannel, -250 + 250 * (int)type, 100);
            Add<AudioToggle>(toggle, "ToggleType", type);
            Add<ButtonClickSound>(toggle);
        }

        // Language: the flag button slides the panel of language toggles out, scrolled to the active one.
        GameObject slider = Ui("LangSlider", pannel, 0, 0, 100, 300);
        var sliding = Add<SlidingPanel>(slider, "slide_direction", new Vector2(0, -1));
        var flags = new Sprite[7];
        for (int i = 0; i < flags.Length; i++) flags[i] = Art(((Languages.Language)i).ToString());
        GameObject langButton = Button("LangButton", pannel, sliding, "ShowMenu", null, 0, -150).gameObject;
        Add<LangButton>(langButton, "lang_array", flags);
        Add<ButtonClickSound>(langButton);
        GameObject scroll = Ui("Scroll", slider, 0, 0, 100, 100);
        GameObject content = Ui("Content", scroll, 0, 0, 100, 200);
        // The content hangs from the scroll's top; its toggles form one column, one row each, in their order.
        RectTransform rows = content.GetComponent<RectTransform>();
        rows.anchorMin = rows.anchorMax = rows.pivot = new Vector2(0.5f, 1);
        rows.anchoredPosition = Vector2.zero;
        content.AddComponent<ToggleGroup>();
        Add<ScrollRect>(scroll, "content", content.transform, "horizontal", false);
        foreach (Sprite flag in flags)
        {
            GameObject toggle = ToggleUi(flag.name, content, 0, 50 - 100 * Array.IndexOf(flags, flag));
            Set(toggle.GetComponent<Toggle>(), "m_Group", content.GetComponent<ToggleGroup>());
            Add<LangToggle>(toggle, "lang", Enum.Parse(typeof(Languages.Language), flag.name));
            Add<ButtonClickSound>(toggle);
        }

        // Quit: Escape slides the panel in over a darkened back; OK quits, Cancel slides it out.
        GameObject quit = Canvas("QuitCanvas");
        Image back = Image("Back", quit, 0, 0, Screen.width, Screen.height);
        GameObject quitPanel = Image("QuitPanel", quit, 0, 0, 800, 400).gameObject;
        var menu = Add<QuitMenu>(quit, "PanelRaycaster", quit.GetComponent<GraphicRaycaster>(), "BackObject", back.gameObject,
            "QuitMenuPanel", quitPanel.transform, "BackPanel", back);
        Button("OK", quitPanel, menu, "OkPressed", null, -150, -100);
        Button("Cancel", quitPanel, menu, "CancelPressed", null, 150, -100);
    }

    static GameObject ToggleUi(string name, GameObject parent, float x, float y)
    {
        Image img = Image(name, parent, x, y);
        img.gameObject.AddComponent<Toggle>().targetGraphic = img;
        return img.gameObject;
    }

    /// <summary>The loader's own canvas, kept alive with it and hidden until a load: the progress indicator and the content shown once a load starts.</summary>
    static GameObject LoadingCanvas(GameObject loader)
    {
        GameObject canvas = Inactive(Canvas("LoadingCanvas"));
        canvas.transform.SetParent(loader.transform, false);
        Image("LoadingIndicator", canvas, 0, -400, 600, 40).gameObject.AddComponent<LoadingIndicator>();
        Image("Spinner", Add<FadeContentEnabler>(Ui("FadeContent", canvas)).gameObject);
        return canvas;
    }
}
