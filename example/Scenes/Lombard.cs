using FenveFen;
using UnityEngine;

public static partial class World
{
    /// <summary>The lombard street: the camera (GameObjects) pans to the round's shop, the pig walks from the start to the finish.</summary>
    [Scene(Scenes.MiniGameLombard)]
    static void MiniGameLombard()
    {
        GameObject view = MainCamera().gameObject;
        GameObject targets = Go("Targets");
        GameObject start = Go("Start", targets, -7, -4.25f), finish = Go("Finish", targets, -21, -4.25f);
        GameObject pig = Go("Evdavio", null, -10, -4.25f);
        Add<ConfigurationLombard>(Go("Configuration"), "m_GameObjects", view, "m_Targets", targets, "m_Evdavio", pig);
        GameObject canvas = Canvas();
        var game = Add<MiniGameLombard>(Go("MiniGameLombard"), "m_start", start.transform, "m_finish", finish.transform, "m_evdavioGO", pig,
            "m_GameObjects", view, "anima", Skeleton(pig, "Walk", 1f, "Idle1", 2f));
        GameObject hud = Hud(game, canvas, 6, 60);
        Set(game, "timerGO", hud.transform.Find("TimerPanel").gameObject);
    }
}
