/*
 * Drives a quit menu opened by Escape. While the object is enabled, it listens to
 * KeyListener.OnKeyPressed and calls ShowMenu on Escape. Cancel also calls ShowMenu, and OK quits
 * the application. Start puts the menu in its hidden state: back object off, raycaster off, back
 * panel transparent, panel moved up by MenuShift.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public partial class QuitMenu : MonoBehaviour
{
    private Vector2 MenuShift = new Vector2(0, 1000);
    private float TargetAlpha = 0.8f;
    private float AnimationDuration = 0.25f;

    private bool isMoving;
    private bool menuShown;

    public GraphicRaycaster PanelRaycaster;
    public GameObject BackObject;
    public RectTransform QuitMenuPanel;
    public Image BackPanel;

    private Sequence seq;

    public void ProcessKey(KeyCode key)
    {
        if (key == KeyCode.Escape)
        {
            ShowMenu();
        }
    }

    void Start()
    {
        BackObject.SetActive(false);
        PanelRaycaster.enabled = false;
        BackPanel.color = new Color(0, 0, 0, 0);
        QuitMenuPanel.localPosition = MenuShift;
        isMoving = menuShown = false;
    }

    void OnEnable()
    {
        KeyListener.OnKeyPressed += ProcessKey;
    }

    void OnDisable()
    {
        KeyListener.OnKeyPressed -= ProcessKey;
    }

    public void OkPressed()
    {
        // Application.Quit has no effect in the editor.
        Application.Quit();
    }

    public void CancelPressed()
    {
        ShowMenu();
    }

    /// <summary>
    /// Clears isMoving when a movement ends, and deactivates BackObject only if the menu ended
    /// hidden.
    /// </summary>
    void OnMoveComplete()
    {
        isMoving = false;
        if (!menuShown)
        {
            BackObject.SetActive(false);
        }
    }


}
