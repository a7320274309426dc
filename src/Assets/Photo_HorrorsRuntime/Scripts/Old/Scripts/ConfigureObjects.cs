/*
 * Repositions and rescales fourteen scene objects once at startup so the layout fits the display's
 * aspect ratio. Start calls ConfigurateWorld, which divides the main display's width by its height
 * and picks one of four hard-coded layout methods (4:3, 16:9, 16:10, 5:3). Each of those methods
 * writes localPosition for every referenced object, and localScale for every object except casper.
 * A ratio outside all four leaves the objects as they were placed in the scene. The check runs
 * only once, so a later resolution change does not move anything.
 */
using UnityEngine;

public class ConfigureObjects: MonoBehaviour
{
    /// <summary>
    /// Each layout method dereferences every one of these fields, so all must be assigned in the
    /// Inspector; otherwise the chosen layout throws partway through, leaving earlier objects moved
    /// and later ones untouched.
    /// </summary>
    public GameObject waterAnimation;
    public GameObject lake1;
    public GameObject lake2;
    public GameObject tent;
    public GameObject trafficlights1;
    public GameObject trafficlights2;
    public GameObject trafficlights3;
    /// <summary>
    /// The layout methods set only this object's position, so its scale stays whatever the scene
    /// gives it.
    /// </summary>
    public GameObject casper;
    public GameObject roulette;
    public GameObject bridge;
    public GameObject observatory;
    public GameObject ghetto;
    public GameObject castle;
    public GameObject hotel;

    void Start()
    {
        ConfigurateWorld();
    }

    void ConfigurateWorld()
    {
        // Multiplying by 1.0f makes the division floating point; integer division would give 1 for
        // 1920x1080 instead of about 1.778. A zero height yields infinity or NaN, which matches no
        // branch below.
        float sh = Display.main.renderingWidth * 1.0f / Display.main.renderingHeight;
        
        // Each ratio is accepted within 0.01, which absorbs uneven resolutions such as 1366x768
        // (1.7786, off 16/9 by 0.0009). The closest pair of targets, 1.6 and 1.667, is 0.066
        // apart, so the windows never overlap and branch order does not matter. For example,
        // 1280x1024 gives 1.25, matches none, and nothing is changed.
        if (Mathf.Abs(sh - (4.0f/3.0f)) < 0.01f)
        {
            ConfiguretionFor4x3();
        }
        else if (Mathf.Abs(sh - (16.0f/9.0f)) < 0.01f)
        {
            ConfiguretionFor16x9();
        }
        else if (Mathf.Abs(sh - (16.0f/10.0f)) < 0.01f)
        {
             ConfiguretionFor16x10();
        }
        else if (Mathf.Abs(sh - (5.0f/3.0f)) < 0.01f)
        {
             ConfiguretionFor5x3();
        }
    }

    /// <summary>
    /// Layout values for a 5:3 ratio, which the resolution in the comment below matches (720/432 =
    /// 1.667). Positions are local to each object's parent, so moving or rescaling a parent shifts
    /// all of them. z stays 0 and z scale stays 1 in every layout, so only the x/y placement
    /// differs between ratios.
    /// </summary>
    void ConfiguretionFor5x3()
    {
        // 720 x 432
        waterAnimation.transform.localPosition = new Vector3(-6.23f, -0.32f, 0);
        waterAnimation.transform.localScale = new Vector3(0.86f, 0.925f, 1.0f);

        lake1.transform.localPosition = new Vector3(3.21f, 0.64f, 0);
        lake1.transform.localScale = new Vector3(0.75f, 0.75f, 1.0f);

        lake2.transform.localPosition = new Vector3(-6.39f, 1.647f, 0);
        lake2.transform.localScale = new Vector3(0.75f, 0.85f, 1.0f);

        tent.transform.localPosition = new Vector3(0.245f, -1.629f, 0);
        tent.transform.localScale = new Vector3(0.87f, 0.95f, 1.0f);

        trafficlights1.transform.localPosition = new Vector3(3.345f, -1.271f, 0);
        trafficlights1.transform.localScale = new Vector3(0.87f, 0.92f, 1.0f);

        trafficlights2.transform.localPosition = new Vector3(-3.661f, -0.066f, 0);
        trafficlights2.transform.localScale = new Vector3(0.87f, 0.92f, 1.0f);

        trafficlights3.transform.localPosition = new Vector3(0.953f, 1.905f, 0);
        trafficlights3.transform.localScale = new Vector3(0.87f, 0.93f, 1.0f);
        
        casper.transform.localPosition = new Vector3(-7.01f, 3.537f, 0);

        roulette.transform.localPosition = new Vector3(2.97f, 2.15f, 0); 
        roulette.transform.localScale = new Vector3(0.87f, 0.900f, 1.0f);

        bridge.transform.localPosition = new Vector3(-4.481f, 3.061f, 0);
        bridge.transform.localScale = new Vector3(0.9f, 0.9f, 1.0f);

        observatory.transform.localPosition = new Vector3(6.872f, 3.228f, 0);
        observatory.transform.localScale = new Vector3(0.9f, 0.9f, 1.0f);

        ghetto.transform.localPosition = new Vector3(6.238f, -1.851f, 0);
        ghetto.transform.localScale = new Vector3(0.85f, 0.92f, 1.0f);

        castle.transform.localPosition = new Vector3(-7.135f, -1.089f, 0);
        castle.transform.localScale = new Vector3(0.85f, 0.9f, 1.0f);

        hotel.transform.localPosition = new Vector3(-1.591f, 1.891f, 0);
        hotel.transform.localScale = new Vector3(0.85f, 0.9f, 1.0f);

    }

    /// <summary>
    /// Layout values for 4:3 (640/480 = 1.333), the narrowest ratio handled. Every object's x
    /// offset is smaller in magnitude here than in the other layouts, for example waterAnimation at
    /// -4.97 against -6.63 for 16:9.
    /// </summary>
    void ConfiguretionFor4x3()
    {
        // 640 x 480
        waterAnimation.transform.localPosition = new Vector3(-4.97f, -0.35f, 0);
        waterAnimation.transform.localScale = new Vector3(0.7f, 0.92f, 1.0f);

        lake1.transform.localPosition = new Vector3(2.58f, 0.661f, 0);
        lake1.transform.localScale = new Vector3(0.65f, 0.7f, 1.0f);

        lake2.transform.localPosition = new Vector3(-5.126f, 1.651f, 0);
        lake2.transform.localScale = new Vector3(0.6f, 0.8f, 1.0f);

        tent.transform.localPosition = new Vector3(0.21f, -1.543f, 0);
        tent.transform.localScale = new Vector3(0.7f, 0.92f, 1.0f);

        trafficlights1.transform.localPosition = new Vector3(2.675f, -1.253f, 0);
        trafficlights1.transform.localScale = new Vector3(0.8f, 0.92f, 1.0f);

        trafficlights2.transform.localPosition = new Vector3(-2.926f, -0.066f, 0);
        trafficlights2.transform.localScale = new Vector3(0.8f, 0.92f, 1.0f);

        trafficlights3.transform.localPosition = new Vector3(0.774f, 1.916f, 0);
        trafficlights3.transform.localScale = new Vector3(0.8f, 0.93f, 1.0f);
        
        casper.transform.localPosition = new Vector3(-5.67f, 3.537f, 0);

        roulette.transform.localPosition = new Vector3(2.32f, 2.15f, 0); 
        roulette.transform.localScale = new Vector3(0.82f, 0.900f, 1.0f);

        bridge.transform.localPosition = new Vector3(-3.596f, 3.01f, 0);
        bridge.transform.localScale = new Vector3(0.9f, 0.9f, 1.0f);

        observatory.transform.localPosition = new Vector3(5.511f, 3.247f, 0);
        observatory.transform.localScale = new Vector3(0.85f, 0.85f, 1.0f);

        ghetto.transform.localPosition = new Vector3(4.941f, -1.78f, 0);
        ghetto.transform.localScale = new Vector3(0.75f, 0.9f, 1.0f);

        castle.transform.localPosition = new Vector3(-5.784f, -1.06f, 0);
        castle.transform.localScale = new Vector3(0.77f, 0.9f, 1.0f);

        hotel.transform.localPosition = new Vector3(-1.315f, 1.899f, 0);
        hotel.transform.localScale = new Vector3(0.7f, 0.9f, 1.0f);
    }

    /// <summary>
    /// Layout values for 16:9; 853/480 = 1.7771, which falls inside the 0.01 window even though 853
    /// is rounded. Every object has its largest x offset in this layout, and several scales reach
    /// 1.0.
    /// </summary>
    void ConfiguretionFor16x9()
    {
        // 853 x 480
        waterAnimation.transform.localPosition = new Vector3(-6.63f, -0.31f, 0);
        waterAnimation.transform.localScale = new Vector3(0.92f, 0.92f, 1.0f);

        lake1.transform.localPosition = new Vector3(3.4f, 0.61f, 0);
        lake1.transform.localScale = new Vector3(0.9f, 0.9f, 1.0f);

        lake2.transform.localPosition = new Vector3(-6.8f, 1.64f, 0);
        lake2.transform.localScale = new Vector3(0.9f, 0.9f, 1.0f);

        tent.transform.localPosition = new Vector3(0.26f, -1.599f, 0);
        tent.transform.localScale = new Vector3(0.93f, 0.93f, 1.0f);

        trafficlights1.transform.localPosition = new Vector3(3.569f, -1.253f, 0);
        trafficlights1.transform.localScale = new Vector3(0.87f, 0.92f, 1.0f);

        trafficlights2.transform.localPosition = new Vector3(-3.909f, -0.066f, 0);
        trafficlights2.transform.localScale = new Vector3(0.87f, 0.92f, 1.0f);

        trafficlights3.transform.localPosition = new Vector3(1.03f, 1.893f, 0);
        trafficlights3.transform.localScale = new Vector3(0.87f, 0.93f, 1.0f);
        
        casper.transform.localPosition = new Vector3(-7.5f, 3.537f, 0);

        roulette.transform.localPosition = new Vector3(3.12f, 2.16f, 0); 
        roulette.transform.localScale = new Vector3(1.0f, 0.900f, 1.0f);

        bridge.transform.localPosition = new Vector3(-4.806f, 3.165f, 0);
        bridge.transform.localScale = new Vector3(0.9f, 0.9f, 1.0f);

        observatory.transform.localPosition = new Vector3(7.39f, 3.24f, 0);
        observatory.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

        ghetto.transform.localPosition = new Vector3(6.64f, -1.808f, 0);
        ghetto.transform.localScale = new Vector3(0.9f, 0.9f, 1.0f);

        castle.transform.localPosition = new Vector3(-7.65f, -1.0f, 0);
        castle.transform.localScale = new Vector3(0.93f, 0.9f, 1.0f);

        hotel.transform.localPosition = new Vector3(-1.724f, 1.991f, 0);
        hotel.transform.localScale = new Vector3(0.93f, 0.9f, 1.0f);
    }

    /// <summary>
    /// Layout values for 16:10 (768/480 = 1.6). Every x offset here lies between the 4:3 and 5:3
    /// values for the same object, for example castle at -6.922, between -5.784 and -7.135.
    /// </summary>
    void ConfiguretionFor16x10()
    {
        // 768 x 480
        waterAnimation.transform.localPosition = new Vector3(-5.97f, -0.34f, 0);
        waterAnimation.transform.localScale = new Vector3(0.83f, 0.92f, 1.0f);

        lake1.transform.localPosition = new Vector3(3.068f, 0.588f, 0);
        lake1.transform.localScale = new Vector3(0.7f, 0.8f, 1.0f);

        lake2.transform.localPosition = new Vector3(-6.105f, 1.625f, 0);
        lake2.transform.localScale = new Vector3(0.75f, 0.85f, 1.0f);

        tent.transform.localPosition = new Vector3(0.227f, -1.73f, 0);
        tent.transform.localScale = new Vector3(0.83f, 0.98f, 1.0f);

        trafficlights1.transform.localPosition = new Vector3(3.194f, -1.241f, 0);
        trafficlights1.transform.localScale = new Vector3(0.87f, 0.92f, 1.0f);

        trafficlights2.transform.localPosition = new Vector3(-3.629f, -0.102f, 0);
        trafficlights2.transform.localScale = new Vector3(0.87f, 0.92f, 1.0f);

        trafficlights3.transform.localPosition = new Vector3(0.942f, 1.893f, 0);
        trafficlights3.transform.localScale = new Vector3(0.87f, 0.93f, 1.0f);
        
        casper.transform.localPosition = new Vector3(-6.77f, 3.537f, 0);

        roulette.transform.localPosition = new Vector3(2.82f, 2.16f, 0); 
        roulette.transform.localScale = new Vector3(0.9f, 0.900f, 1.0f);

        bridge.transform.localPosition = new Vector3(-4.277f, 3.07f, 0);
        bridge.transform.localScale = new Vector3(0.9f, 0.9f, 1.0f);

        observatory.transform.localPosition = new Vector3(6.62f, 3.23f, 0);
        observatory.transform.localScale = new Vector3(0.9f, 0.9f, 1.0f);

        ghetto.transform.localPosition = new Vector3(6.03f, -1.91f, 0);
        ghetto.transform.localScale = new Vector3(0.85f, 0.94f, 1.0f);

        castle.transform.localPosition = new Vector3(-6.922f, -1.06f, 0);
        castle.transform.localScale = new Vector3(0.87f, 0.9f, 1.0f);

        hotel.transform.localPosition = new Vector3(-1.563f, 1.868f, 0);
        hotel.transform.localScale = new Vector3(0.86f, 0.92f, 1.0f);
    }
}
