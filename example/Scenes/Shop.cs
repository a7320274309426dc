/*
 * Builds the Shop scene: a horizontally scrolling item strip and a requisites page as two tabs, a
 * purchase popup, a coins label and a ShopController. The controller gets the item and requisite
 * prefabs, the Content transforms they go under, the popup and the tabs. The tab, Buy, Close and
 * Back buttons are then bound by method name to the controller or the popup.
 */
using FenveFen;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static partial class World
{
    /// <summary>A shop item as ShopItemObject.Init reads it: the icon, the name, the price button with its text,
    /// the state dots; and the description button.</summary>
    static GameObject ShopItemPrefab()
    {
        return Engine.Prefab(() =>
        {
            GameObject root = Ui("Item", null, 0, 0, 300, 400);
            ShopItemObject item = root.AddComponent<ShopItemObject>();
            Image("Icon", Ui("Frame", root, 0, 50, 250, 250), 0, 0, 250, 250);
            Label("Name", root, "", 0, -100);
            Label("Value", Image("Price", root, 0, -150, 200, 60).gameObject);
            GameObject states = Inactive(Ui("States", root, 0, 170, 300, 40));
            // The three grey dots sit at x -50, 0 and 50 and are named State1, State2 and State3.
            for (int i = 0; i < 3; i++) Image("State" + (i + 1), states, -50 + 50 * i, 0, 30, 30).color = new Color(0.5f, 0.5f, 0.5f);
            var description = new UnityEvent();
            // The listener names AudioDescription as a string, so renaming that method on
            // ShopItemObject breaks the Description button without a compile error.
            description.AddPersistentListener(item, "AudioDescription");
            Add<ShopItemDescriptionButton>(Image("Description", root, 120, 170, 60, 60).gameObject, "m_Event", description);
            return root;
        });
    }

    [Scene(Scenes.Shop)]
    static void Shop()
    {
        GameObject canvas = Canvas();
        GameObject controller = Go("ShopController");

        // Both tab pages start inactive. m_Tabs lists them as items then requisites, so index 0
        // and index 1 match the OpenTab arguments of the two tab buttons.
        GameObject items = Inactive(Ui("Items", canvas, 0, 0, 1600, 700));
        // With vertical off, the strip only scrolls sideways; its Content, at 2400 wide, is wider
        // than the 1600 viewport.
        ScrollRect scroll = Add<ScrollRect>(Ui("Scroll", items, 0, 0, 1600, 700), "vertical", false);
        GameObject content = Ui("Content", scroll.gameObject, 0, -200, 2400, 400); // where UIUpAlign puts it
        scroll.content = (RectTransform)content.transform;
        content.AddComponent<HorizontalLayoutGroup>();
        UIUpAlign align = content.AddComponent<UIUpAlign>();
        Add<DragZone>(content, "m_TargetScrollRect", scroll);
        GameObject requisites = Inactive(Ui("Requisites", canvas, 0, 0, 1600, 700));
        GameObject requisitesContent = Ui("Content", requisites, 0, 0, 1600, 700);

        GameObject popup = Inactive(Ui("Popup", canvas, 0, 0, 800, 600));
        Image("Backdrop", popup, 0, 0, 800, 600);
        GameObject info = Ui("Info", popup, 0, 50, 400, 400);
        Image("Icon", info, 0, 50, 250, 250);
        Label("Price", info, "", 60, -150);
        Add<PriceText>(Label("PriceCaption", info, "", -60, -150).gameObject);

        ShopController shop = Add<ShopController>(controller, "m_ItemPrefab", ShopItemPrefab(), "m_ItemTarget", content.transform,
            "m_RequisitesPrefab", Engine.Prefab(() => { GameObject r = Ui("Requisite", null, 0, 0, 200, 200); Image("Icon", r, 0, 0, 200, 200); return r; }),
            "m_RequisitesTarger", requisitesContent.transform, "m_PopupWindow", popup,
            "m_EnableButton", Art("ButtonEnabled"), "m_DisableButton", Art("ButtonDisabled"),
            "m_CoinsText", Label("Coins", canvas, "", 800, 480), "m_ScrollAlign", align, "m_Tabs", new[] { items, requisites },
            "m_NoMoreItems", Inactive(Label("NoMoreItems", canvas, "No more items").gameObject),
            "m_AudioSource", controller.AddComponent<AudioSource>(), "m_ScrollRect", content.transform);

        Button buy = Button("Buy", popup, shop, "BuyItem", null, -150, -250);
        // Buy both calls BuyItem and hides the popup, in that listener order.
        buy.onClick.AddPersistentListener(popup, "SetActive", false);
        // Close has no controller target; its only listener hides the popup.
        Button("Close", popup, null, null, null, 150, -250).onClick.AddPersistentListener(popup, "SetActive", false);
        Button("ItemsTab", canvas, shop, "OpenTab", 0, -200, 420);
        Button("RequisitesTab", canvas, shop, "OpenTab", 1, 200, 420);
        Button("Back", canvas, shop, "ButtonBack", null, -850, 450);
    }
}
