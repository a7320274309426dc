/// <summary>
/// A whole costume in the wardrobe strip (bought in the shop)
/// </summary>
public class WardrobeCostumeObject : WardrobeObject
{
    private CharacterCostume m_Costume;

    protected override WardrobeItem dragItem { get { return m_Costume.GetItem(WardrobeItemType.Chest); } }

    public void InitCostume(CharacterCostume costume)
    {
        m_Costume = costume;
        wardrobeSprite.sprite = dragItem.image;
    }

    /// <summary>
    /// The costume stays in the strip
    /// </summary>
    public override void WearItem()
    {
    }

    /// <summary>
    /// Wear every piece of the costume from its place in the strip, so the pieces taken off come back there
    /// </summary>
    protected override void Drop()
    {
        WardrobeObject[] pieces = transform.parent.GetComponentsInChildren<WardrobeObject>();
        bool useSound = true;
        for (int i = 0; i < m_Costume.items.Length; i++)
        {
            WardrobeItem costumeItem = m_Costume.items[i];
            WardrobeObject piece = System.Array.Find(pieces, x => x.item == costumeItem);
            if (piece != null && piece.Wear(useSound))
                useSound = false;
        }
    }
}
