/*
 * Shows and hides a settings panel with a scale tween. OpenSettingsPannel toggles it, and a
 * CanvasBlocker click or Show(false) closes it. Every show or hide goes through ShowPannel, which
 * raises OnSettingsShown. When contains_external_links is set, ShowPannel also adds or removes
 * this object with ExternalLinksManager. OnEnable starts the panel hidden without animation and
 * subscribes to blocker clicks, and OnDisable unsubscribes.
 */
using UnityEngine;
using DG.Tweening;
using FenveFen;

public class SettingsPanel : MonoBehaviour, IExternalLink, IExternalLinkBuilder, IExternalLinkView {

    public delegate void Callback(bool is_shown);
    public static event Callback OnSettingsShown;

    bool pannel_shown;
    public RectTransform pannel;
    public GameObject blocker;

    public bool contains_external_links = true;

    public float anim_duration = 0.2f;
    public Ease easing = Ease.InCubic;

    public void OnEnable()
    {
        ShowPannel(false, false);
        CanvasBlocker.OnClick += OnBlockerClick;
    }

    public void OnDisable()
    {
        CanvasBlocker.OnClick -= OnBlockerClick;

        // Hiding already removed the link, so only a panel still shown at disable time needs
        // removing here.
        if (pannel_shown)
            DestroyLink();
    }

    void OnBlockerClick()
    {
        ShowPannel(false);
    }

    void ShowPannel(bool param, bool use_tween = true)
    {
        pannel_shown = param;

        if (use_tween)
        {
            // Objects are activated before a show tween so the scale-up is visible. On hide they
            // stay active until the shrink completes.
            if (pannel_shown) ActivatePanelObjects(pannel_shown);

            // The callback reads pannel_shown when the tween ends, not when it starts. If the
            // panel is reopened mid-shrink, the objects are left active.
            pannel.DOScale(pannel_shown ? 1 : 0, anim_duration).SetEase(easing).OnComplete(() => { if (!pannel_shown) ActivatePanelObjects(pannel_shown); });
        }
        else
        {
            pannel.localScale = pannel_shown ? Vector3.one : Vector3.zero;
            ActivatePanelObjects(pannel_shown);
        }

        if (OnSettingsShown != null)
            OnSettingsShown(param);

        if (pannel_shown)
            CreateLink();
        else
            DestroyLink();
    }

    void ActivatePanelObjects(bool param)
    {
        pannel.gameObject.SetActive(param);
        blocker.SetActive(param);
    }

    public void OpenSettingsPannel()
    {
        ShowPannel(!pannel_shown);
    }


    //=================================================== ExernalLink =======================================================
    public bool IsStatic
    {
        get
        {
            return false;
        }
    }

    public void Show(bool param)
    {
        // Show(true) is ignored; only hiding is honoured, and it skips the tween.
        if (!param)
            ShowPannel(false, false);
    }

    public void CreateLink()
    {
        if (contains_external_links)
            ExternalLinksManager.Instance.AddLink(this);
    }

    public void DestroyLink()
    {
        if (contains_external_links)
            ExternalLinksManager.Instance.DeleteLink(this);
    }
    //===========================================================================================================================
}
