/*
 * Sizes and places a RectTransform panel behind a banner whenever BannerUpdated reports the
 * banner's size and anchor. The panel takes that anchor as its pivot and anchors. It grows by
 * margin times the banner height on both axes. On any axis anchored at exactly 0 or 1, it shifts
 * by half that growth so the extra space splits evenly around the banner. Nothing changes unless
 * ManagerGoogle.Instance exists and Awake found the RectTransform.
 */
using UnityEngine;
using FenveFen;

public class BannerPanelController : BannerListener
{
    RectTransform panel;

    protected float margin = 0.2f; // 20% delta size

    void Awake()
    {
        panel = GetComponent<RectTransform>();
    }

    public float Margin
    {
        get { return margin; }
        set {
            margin = value;
            UpdateBannerPanel();
        }
    }

    protected override void BannerUpdated(Vector2 sz, Vector2 anchor)
    {
        if (ManagerGoogle.Instance != null && panel != null)
        {
            // A 320x50 banner with margin 0.2 gives delta 10, so the panel becomes 330x60.
            float delta_size = sz.y * margin;

            sz.x += delta_size;
            sz.y += delta_size;

            panel.sizeDelta = sz;
            panel.pivot = anchor;
            panel.anchorMax = anchor;
            panel.anchorMin = anchor;
            panel.anchoredPosition = GetPos(delta_size, anchor);
        }
    }

    Vector2 GetPos(float delta_size, Vector2 pivot)
    {
        // Half the growth goes on each side: with delta 10 and anchor (0.5, 0) the result is (0,
        // -5), which moves the bottom-pivoted panel down 5 so 5 extra units sit below the banner
        // and 5 above.
        delta_size *= 0.5f;

        return new Vector2(GetAxisOffset(delta_size, pivot.x), GetAxisOffset(delta_size, pivot.y));
    }

    float GetAxisOffset(float offset, float pivot)
    {
        float item = 0;
        // Exact comparisons: only pivots of exactly 0 or 1 get an offset, and a 0.5 axis stays at
        // 0 because growth about a centred pivot is already even.
        if (pivot == 0) item -= offset;
        if (pivot == 1) item += offset;
        return item;
    }
}
