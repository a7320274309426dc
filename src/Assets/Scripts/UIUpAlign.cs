/*
 * A content size fitter that can set its anchored y to minus half its height, so height 200 gives
 * -100; Init runs Awake first if needed.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIUpAlign : ContentSizeFitter
{
    private RectTransform m_RectTransform;

    protected override void Awake()
    {
        base.Awake();
        m_RectTransform = GetComponent<RectTransform>();
    }

    public void Init()
    {
        if (m_RectTransform == null)
        {
            Awake();
        }
        m_RectTransform.anchoredPosition = new Vector2(m_RectTransform.anchoredPosition.x, -m_RectTransform.sizeDelta.y / 2);
    }
    
}
