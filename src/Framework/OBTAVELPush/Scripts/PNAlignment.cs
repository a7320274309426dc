/*
 * Places a GameObject at a screen edge or at the center, in world coordinates, each time the
 * component is enabled. OnEnable passes the inspector fields to SetAlignment. SetAlignment reads
 * the screen bounds from PNGetScreen and adds offsets scaled by
 * ObtavelPushService.Instance.PushNewsScale.
 */
using UnityEngine;

public class PNAlignment : MonoBehaviour
{
    public static PNAlignment Instance;
    public GameObject alObj;
    public vAlignment vAlign;
    public hAlignment hAlign;
    public float xOffset;
    public float yOffset;


    public enum hAlignment
    {
        none = 0,
        left = 1,
        center = 2,
        right = 3
    }

    public enum vAlignment
    {
        none = 0,
        top = 1,
        center = 2,
        bottom = 3
    }

    void Awake()
    {
        // Holds the most recently woken instance.
        Instance = this;
    }

    /// <summary>
    /// An axis set to none keeps its current coordinate, but the scaled offset is still added to
    /// it. For example, a scale of 2 with an xOffs of 0.5 shifts x by 1 world unit.
    /// </summary>
    public void SetAlignment(GameObject self, vAlignment vAlignm, hAlignment hAlignm, float xOffs, float yOffs)
    {
        float localScale = ObtavelPushService.Instance.PushNewsScale;

        Vector3 pos = self.transform.position;
        if (hAlignm == hAlignment.left)
        {
            pos.x = (PNGetScreen.left);
        }
        else if (hAlignm == hAlignment.right)
        {
            pos.x = (PNGetScreen.right);
        }
        else if (hAlignm == hAlignment.center)
        {
            pos.x = ((PNGetScreen.right + PNGetScreen.left) * 0.5f);
        }

        if (vAlignm == vAlignment.top)
        {
            pos.y = (PNGetScreen.top);
        }
        else if (vAlignm == vAlignment.bottom)
        {
            pos.y = (PNGetScreen.bottom);
        }
        else if (vAlignm == vAlignment.center)
        {
            pos.y = ((PNGetScreen.top + PNGetScreen.bottom) * 0.5f);
        }

        self.transform.position = pos + new Vector3(xOffs * localScale, yOffs * localScale, 0f);
    }

    void OnEnable()
    {
        SetAlignment(alObj, vAlign, hAlign, xOffset, yOffset);
    }
}
