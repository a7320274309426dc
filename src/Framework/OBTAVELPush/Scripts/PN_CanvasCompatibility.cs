/*
 * Button handlers for the push-news canvas: showing news, running the pushed action and returning
 * to the first scene.
 */
using UnityEngine;
using UnityEngine.UI;

using FenveFen;

public class PN_CanvasCompatibility : MonoBehaviour
{
    Scenes menu_scene;

    void Awake()
    {
        // SceneLoader.Instance must already be set when this Awake runs, since the scene captured
        // here is where MenuButton returns.
        menu_scene = SceneLoader.Instance.first_scene;
    }

	void OnEnable()
	{

	}

    public void NewsBtn()
    {
        // The scene change happens only when PSShowNews(true) reports true; otherwise the button
        // does nothing more.
        if (ObtavelPushService.Instance.PSShowNews(true))
        {
            FenveFen.SceneLoader.Instance.SwitchToScene(Scenes.Push, SceneLoader.TransitionMethod.Default);
        };
    }

    public void ActionBtn()
    {
        Debug.Log("ActionBtn");
        ObtavelPushService.Instance.PSRunAction();
    }

    public void MenuButton()
    {
        FenveFen.SceneLoader.Instance.SwitchToScene(menu_scene, FenveFen.SceneLoader.TransitionMethod.Default);
    }
}
