/*
 * Builds the Wardrobe mini game. Each skin gets a default costume of four items, and five strip
 * prefab types feed an endless horizontal strip. Two dressable characters share one spot, with the
 * second hidden, while three hint characters stand on hint sprites and a frame character sits in
 * the photo frame. Doors, a flashlight overlay, swipe zones, tutorial objects and the photo
 * configuration are all set on MiniGameWardrobe before Hud adds the level 2 HUD.
 */
using FenveFen;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

public static partial class World
{
    /// <summary>
    /// The skins are used by index: default costume s and Tintamarresque friend i both read this
    /// order.
    /// </summary>
    static readonly string[] s_StudioSkins = { "cat_girl", "dog_boy", "rhinoceros_girl" };

    /// <summary>A strip prefab: the piece's rectangle with its layout size and the picture child WardrobeObject shows.</summary>
    static GameObject StripPiece<T>(string name) where T : WardrobeObject
    {
        // T decides which component the piece carries, either WardrobeObject or
        // WardrobeCostumeObject, and both get the same 180 square sprite.
        return Engine.Prefab(() =>
        {
            GameObject piece = Ui(name, null, 0, 0, 200, 200);
            Add<LayoutElement>(piece, "preferredWidth", 200f, "preferredHeight", 200f);
            Add<T>(piece, "m_WardrobeSprite", Image("Sprite", piece, 0, 0, 180, 180));
            return piece;
        });
    }

    /// <summary>A dressed character: its skeleton (the animations the game waits for) and its costume.</summary>
    static CharacterWardrobe Dresser(string name, GameObject parent, float x, float y)
    {
        // The skeleton and the CharacterWardrobe sit on the same object, at the given position
        // under parent.
        GameObject go = Go(name, parent, x, y);
        Skeleton(go, "WalkFast", 1f, "Idle", 2f);
        return go.AddComponent<CharacterWardrobe>();
    }

    [Scene(Scenes.MiniGameWardrobe)]
    static void MiniGameWardrobe()
    {
        Camera camera = MainCamera("GUI Camera");
        // Raising the camera by 1 shifts everything seen through it down by one unit.
        camera.transform.position = new Vector3(0, 1, -10);
        GameObject canvas = Canvas();
        GameObject background = Ui("Background", canvas, 0, 0, 1920, 1080);
        GameObject wardrobe = Ui("Wardrobe", canvas, 0, 0, 1920, 1080);
        GameObject strip = Ui("Strip", wardrobe, -320, -440, 900, 200);
        GameObject content = Ui("Content", strip, 0, 0, 900, 200);
        Add<HorizontalLayoutGroup>(content, "spacing", 20f);
        var scroll = Add<ScrollRectEndless>(strip, "content", content.transform, "vertical", false);
        var defaults = new CharacterCostumeDefault[s_StudioSkins.Length];
        for (int s = 0; s < s_StudioSkins.Length; s++)
        {
            var items = new WardrobeItem[4];
            // IDs run 100 + 4s + p, so cat_girl gets 100 to 103, dog_boy 104 to 107 and
            // rhinoceros_girl 108 to 111. Each art name is the skin plus the enum name of item
            // type p, which means WardrobeItemType needs values 0 to 3.
            for (int p = 0; p < 4; p++)
                items[p] = New<WardrobeItem>("m_ID", 100 + 4 * s + p, "m_ItemType", (WardrobeItemType)p, "m_Image", Art(s_StudioSkins[s] + "_" + (WardrobeItemType)p));
            defaults[s] = New<CharacterCostumeDefault>("m_SkinName", s_StudioSkins[s], "m_Costume", New<CharacterCostume>("m_Name", s_StudioSkins[s], "m_ShowBody", true, "m_Items", items));
        }
        GameObject hints = Go("Hints");
        // The hints stand 1.6 apart at x -7, -5.4 and -3.8, each with its character 0.8 below its
        // sprite.
        for (int i = 0; i < 3; i++)
            Dresser("Character", Add<SpriteRenderer>(Go("Hint" + (i + 1), hints, -7 + 1.6f * i, 3.2f), "sprite", Art("hint")).gameObject, 0, -0.8f);
        // Both characters share the point (3, -3.4). Each collider is 2 by 3, raised 1.5, so it
        // covers from the feet up 3 units. The second character starts hidden.
        CharacterWardrobe first = Dresser("Character1", null, 3, -3.4f), second = Dresser("Character2", null, 3, -3.4f);
        foreach (CharacterWardrobe c in new[] { first, second }) Add<BoxCollider2D>(c.gameObject, "size", new Vector2(2, 3), "offset", new Vector2(0, 1.5f));
        Inactive(second.gameObject);
        GameObject frame = Inactive(Ui("Frame", canvas, 0, 0, 700, 700));
        GameObject finish;
        GameObject photo = Image("Photo", PhotoPanel(canvas, out finish)).gameObject;
        Box(photo, 100, 100, false).gameObject.AddComponent<ButtonCreatePhotoWardrobe>();
        var game = Go("MiniGameWardrobe").AddComponent<global::MiniGameWardrobe>();
        Set(game, "hintsGO", hints.transform);
        // hintCount matches the three Hint objects built above.
        Set(game, "hintCount", 3);
        Set(game, "m_maxNumberOfCharacter", 3);
        Set(game, "uiCanvas", canvas.GetComponent<Canvas>());
        // The strip prefabs come in the order Hat, Chest, Boots, Hand, Costume.
        Set(game, "wardrobeObjects", new[] { StripPiece<WardrobeObject>("Hat"), StripPiece<WardrobeObject>("Chest"), StripPiece<WardrobeObject>("Boots"),
            StripPiece<WardrobeObject>("Hand"), StripPiece<WardrobeCostumeObject>("Costume") });
        Set(game, "wardrobeGO", content.transform);
        Set(game, "wardrobeScrollRect", scroll);
        Set(game, "m_Speed", scroll);
        // The current character and m_CharacterFirst both start as the first character.
        Set(game, "character", first);
        Set(game, "m_CharacterFirst", first);
        Set(game, "m_CharacterSecond", second);
        Set(game, "frameCanvas", frame);
        Set(game, "frameCharacter", Dresser("FrameCharacter", frame, 0, 0));
        Set(game, "m_FrameAnimation", frame.AddComponent<Animation>());
        Set(game, "draggingObject", Inactive(Image("Dragging", canvas).gameObject).GetComponent<Image>());
        Set(game, "m_LeftDoor", Skeleton(Go("LeftDoor", null, -7.5f, -2), "Open", 1f, "Close", 1f));
        Set(game, "m_RightDoor", Skeleton(Go("RightDoor", null, 4, -2), "Open", 1f, "Close", 1f));
        Set(game, "m_PeppaAnimation", Skeleton(Go("Peppa", null, -3, -3), "Happy", 1f, "IdleLong1", 3f));
        // The flashlight covers the full 1920 by 1080 screen but is transparent and takes no
        // raycasts, so taps pass through it.
        Set(game, "m_Flashlight", Add<Image>(Ui("Flashlight", canvas, 0, 0, 1920, 1080), "color", new Color(1, 1, 1, 0), "raycastTarget", false));
        Set(game, "m_DefaultCostumes", defaults);
        Set(game, "m_GUICamera", camera);
        Set(game, "m_BackgroundCanvas", background.transform);
        Set(game, "m_WardrobeCanvas", wardrobe.transform);
        // The strip is 900 wide, so its edges are at ±450; the swipe zones at ±500 sit just
        // outside it.
        Set(game, "m_SwipeZones", new[] { Image("SwipeLeft", strip, -500, 0).gameObject, Image("SwipeRight", strip, 500, 0).gameObject });
        Set(game, "m_LeftSide", Go("LeftSide").transform);
        Set(game, "m_RightSide", Go("RightSide").transform);
        Set(game, "m_TutorialObject", Inactive(Ui("Tutorial", canvas)));
        Set(game, "m_ButtonHelper", Inactive(Button("Helper", canvas, game, "DisableButtonHelper").gameObject));
        Set(game, "m_TutorialFinger", Inactive(Ui("Finger", canvas)));
        Set(game, "m_ButtonForPhoto", Image("PhotoHint", photo).gameObject);
        Set(game, "config", Add<ConfigurationWardrobe>(Go("Configuration"), "m_Button", photo, "m_Finish", finish,
            "m_animation", Skeleton(Go("Photographer", null, -6, -3), "Tap", 0.5f, "Idle", 2f)));
        Hud(game, canvas, 2, 120);
    }
}
