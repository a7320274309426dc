/*
 * Keeps a Spine character's worn costume in step with its skeleton, and drives a set of UI images
 * for one wardrobe slot. `CharacterWardrobe` gets the `SkeletonAnimation` in `Awake`. It then
 * shows each item through skeleton attachments and records it in a four-entry item array indexed
 * by `WardrobeItemType`. Queries such as `GetItem`, `isSetEquals` and `hasSetItem` read only that
 * array, so they reflect whatever `InitPart`, `InitCostume` or `ClearItems` last wrote.
 * `CharacterWardrobePart` is a serializable helper that swaps, resets or hides the sprites of the
 * images assigned to it.
 */
using System;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

public class CharacterWardrobe : MonoBehaviour
{
    [SerializeField]
    private CharacterCostume m_Costume;
    
    private SkeletonAnimation m_AnimationController;

    public CharacterCostume costume { get { return m_Costume; } }

    public SkeletonAnimation animationController { get { return m_AnimationController; } }

    private void Awake()
    {
        m_AnimationController = GetComponent<SkeletonAnimation>();
        // Starts with one empty entry per item slot, so `InitPart` and `GetItem` can index by item
        // type before any costume is set.
        m_Costume.items = new WardrobeItem[4];
    }

    public void InitCostume(CharacterCostume costume)
    {
        // Works on a copy built from the argument, so later item writes go into the copy.
        m_Costume = new CharacterCostume(costume);

        if (!costume.showBody)
            m_AnimationController.skeleton.SetAttachment("Body", null);
        else
            m_AnimationController.skeleton.SetAttachment("Body", "Body");

        // The loop length comes from the copy, but the items come from the argument, so both
        // arrays are expected to hold the same number of entries.
        for (int i = 0; i < m_Costume.items.Length; i++)
            InitPart(costume.items[i]);
    }

    /// <summary>
    /// Shows one item on the skeleton by naming the attachment after its `costumeId`, then records
    /// it in its type's slot. Boots fill two attachments, one per foot. A type not listed in the
    /// switch changes no attachment but is still stored.
    /// </summary>
    public void InitPart(WardrobeItem item)
    {
        switch (item.itemType)
        {
            case WardrobeItemType.Hat:
                m_AnimationController.skeleton.SetAttachment("HeadC", item.costumeId.ToString());
                break;
            case WardrobeItemType.Chest:
                m_AnimationController.skeleton.SetAttachment("bodyC", item.costumeId.ToString());
                break;
            case WardrobeItemType.Boots:
                m_AnimationController.skeleton.SetAttachment("FootRC", item.costumeId.ToString());
                m_AnimationController.skeleton.SetAttachment("FootLC", item.costumeId.ToString());
                break;
            case WardrobeItemType.Hand:
                m_AnimationController.skeleton.SetAttachment("weapon", item.costumeId.ToString());
                break;
        }

        // The enum value is used directly as the array index, so each item type's value must be
        // below the array length of four.
        m_Costume.items[(int)item.itemType] = item;
    }

    public WardrobeItem GetItem(WardrobeItemType itemType)
    {
        return m_Costume.items[(int)itemType];
    }

    public bool isSetEquals(WardrobeItem[] setItems)
    {
        if (GameHelper.ArraysEqual(m_Costume.items, setItems))
            return true;

        return false;
    }

    public bool hasSetItem(WardrobeItem setItem)
    {
        // Matches by `id` only, so an item counts as worn whatever slot it sits in.
        if (Array.FindIndex(m_Costume.items, x => x.id == setItem.id) > -1)
            return true;

        return false;
    }

    /// <summary>
    /// Empties every item slot and removes the five costume attachments, but leaves the `Body`
    /// attachment as `InitCostume` last set it.
    /// </summary>
    public void ClearItems()
    {
        m_Costume.items = new WardrobeItem[4];
        m_AnimationController.skeleton.SetAttachment("HeadC", null);
        m_AnimationController.skeleton.SetAttachment("bodyC", null);
        m_AnimationController.skeleton.SetAttachment("FootRC", null);
        m_AnimationController.skeleton.SetAttachment("FootLC", null);
        m_AnimationController.skeleton.SetAttachment("weapon", null);
    }
}

[Serializable]
public class CharacterWardrobePart
{
    [SerializeField]
    private Sprite m_DefaultSprite;
    [SerializeField]
    private Image[] m_Images;
    [SerializeField]
    private WardrobeItemType m_Type;

    public Image[] images { get { return m_Images; } set { m_Images = value; } }

    public WardrobeItemType partType { get { return m_Type; } }

    public void EquipItem(WardrobeItem item)
    {
        for (int i = 0; i < m_Images.Length; i++)
            m_Images[i].sprite = item.image;
    }

    public void DisableImages()
    {
        for (int i = 0; i < m_Images.Length; i++)
        {
            // Without a default sprite the image is hidden rather than blanked; `EnableImages` is
            // needed to show it again.
            if (m_DefaultSprite != null)
                m_Images[i].sprite = m_DefaultSprite;
            else
                m_Images[i].gameObject.SetActive(false);
        }
    }

    public void EnableImages()
    {
        for (int i = 0; i < m_Images.Length; i++)
        {
            // Checks the hierarchy state, so an image whose parent is inactive is also switched on
            // itself, though it stays hidden until the parent is active.
            if (!m_Images[i].gameObject.activeInHierarchy)
                m_Images[i].gameObject.SetActive(true);
        }
    }
}
