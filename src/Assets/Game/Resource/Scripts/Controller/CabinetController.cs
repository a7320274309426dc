/*
 * Runs the cabinet scene: Awake publishes the instance and hands AFKManager.Init a callback that
 * makes every cabinet object select itself, and LoadMap plays a voice clip before switching to the
 * map scene. A static click event lets callers notify subscribers.
 */
using System;
using DG.Tweening;
using FenveFen;
using UnityEngine;
using UnityEngine.SceneManagement;
using Random = UnityEngine.Random;

public class CabinetController : MonoBehaviour
{
    public static CabinetController instance;
    public delegate void Callback();
    public static event Callback OnClick;
    
    [SerializeField]
    private bool m_IsBusy;

    public bool isBusy
    {
        get { return m_IsBusy; }
        set { m_IsBusy = value; }
    }

    [SerializeField]
    private CabinetObject[] m_CabinetObjects;
    void Awake()
    {
        instance = this;
        AFKManager.instance.Init(()=>
        {
            SelectObjects();
        });
    }

    private void OnEnable()
    {
        // Clearing the flag after the sound means only the first enable after arriving from the
        // menu plays it.
        var opneFromMenu =(bool) BufferManager.GetVar(BufferManager.Vars.CabinetFromMenu);
        if (opneFromMenu)
        {
            AudioController.PlaySound("hp-42");
       
            BufferManager.SetVar(BufferManager.Vars.CabinetFromMenu,false);
        }
    }

    public void LoadMap()
    {
        AudioController.PlaySound("hp-43");
        // Delays by the clip's length so the scene switch doesn't cut the voice line short.
        DOVirtual.DelayedCall(LanguageAudio.GetSoundByName("hp-43").length, () =>
        {
            SceneLoader.Instance.SwitchToScene(Scenes.Map, SceneLoader.TransitionMethod.Default, -1f, LoadSceneMode.Single);
        });
       
    }

   public void SelectObjects() {
       for (int i = 0; i < m_CabinetObjects.Length; i++) {
           m_CabinetObjects[i].SelectObject();
       }
    }



   public void CallOnCLickEvent()
   {
       // With no subscribers the event is null, so this check stops a throw.
       if (OnClick != null)
       {
           OnClick();
       }
   }
}
