/*
 * Toggles the quit menu, sliding its panel in or out while the back panel fades, then calling
 * OnMoveComplete.
 */
using UnityEngine;
using DG.Tweening;

public partial class QuitMenu
{
    public void ShowMenu()
    {
        // Killing without completing leaves the panel mid-slide, so the reverse slide starts from
        // there.
        if (seq != null && isMoving)
            seq.Kill(false);

        menuShown = !menuShown;
        isMoving = true;

        if (menuShown)
            BackObject.SetActive(true);
        PanelRaycaster.enabled = menuShown;

        seq = DOTween.Sequence();
        seq.Join(QuitMenuPanel.DOLocalMove(menuShown ? Vector2.zero : MenuShift, AnimationDuration));
        seq.Join(BackPanel.DOFade(menuShown ? TargetAlpha : 0f, AnimationDuration));
        seq.AppendCallback(OnMoveComplete);
    }
}
