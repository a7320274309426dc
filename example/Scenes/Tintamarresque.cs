/*
 * Builds the Tintamarresque mini game. Each picture code becomes a TintamarresqueObject: a sprite
 * plus one state per friend, giving the friend's place and whether it is flipped. Three stools and
 * three skinned friends, a selection marker, a strip of small pictures, a hold toggle, a photo
 * panel and a configuration object are all set on MiniGameTintamarresque before Hud adds the level
 * 4 HUD.
 */
using FenveFen;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

public static partial class World
{
    /// <summary>The pictures: where each of the three friends stands (by stool), F on the floor, S on the stool.</summary>
    static readonly string[] s_TintamarresquePictures = { "SFF", "FSF", "FFS", "SSF", "SFS", "FSS" };

    /// <summary>A picture prefab of the strip: its frame (taps land there while the picture is slid out), its layout size,
    /// the Tintamarresque and the Image child it shows.</summary>
    static GameObject TintamarresquePicture(string name, float w, float h)
    {
        // The small picture is 300 by 200, the same as the grid's cellSize, so it fills one cell
        // exactly; the big one is 715 by 400.
        return Engine.Prefab(() =>
        {
            GameObject picture = Image(name, null, 0, 0, w, h).gameObject;
            Add<LayoutElement>(picture, "preferredWidth", w, "preferredHeight", h);
            Add<Tintamarresque>(picture, "m_Image", Image("Image", picture, 0, 0, w, h));
            return picture;
        });
    }

    [Scene(Scenes.MiniGameTintamarresque)]
    static void MiniGameTintamarresque()
    {
        MainCamera();
        GameObject canvas = Canvas();
        var db = new System.Collections.Generic.List<TintamarresqueObject>();
        foreach (string where in s_TintamarresquePictures)
        {
            var states = new TintamarresqueStateObject[3];
            // Friend i goes to x -3 + 3i, and its y is 0.5 on a stool or -0.5 on the floor; only
            // the third friend is flipped. Example: "SFF" puts friend 1 on a stool at (-3, 0.5),
            // friends 2 and 3 on the floor at (0, -0.5) and (3, -0.5), and uses sprite
            // picture_SFF.
            for (int i = 0; i < 3; i++)
                states[i] = New<TintamarresqueStateObject>("m_State", where[i] == 'S' ? TintamarresqueState.Stool : TintamarresqueState.OnFloor,
                    "m_Size", new Vector3(-3 + 3 * i, where[i] == 'S' ? 0.5f : -0.5f, 0), "m_Flip", i == 2);
            db.Add(New<TintamarresqueObject>("m_Sprite", Art("picture_" + where), "m_States", states));
        }
        var stools = new TintamarresqueStool[3];
        var friends = new CharacterTintamarresque[3];
        for (int i = 0; i < 3; i++)
        {
            // The stools stand at x -4, 0 and 4. Jump, Stand and Seat are fixed points relative to
            // each stool.
            GameObject stool = Go("Stool" + (i + 1), null, -4 + 4 * i, -2.5f);
            Go("Jump", stool, -1.2f, -0.9f);
            Go("Stand", stool, 0, -0.9f);
            Go("Seat", stool, 0, 0.6f);
            stools[i] = stool.AddComponent<TintamarresqueStool>();
            // Every friend starts off to the left at x -9. It takes skin s_StudioSkins[i] and
            // stool i as its default, so this loop of three relies on there being three skins.
            SkeletonAnimation skeleton = Skeleton(Go("Friend" + (i + 1), null, -9, -3.4f), "WalkFast", 1f, "Idle", 2f, "JumpStart", 0.45f, "JumpFly", 0.5f, "JumpEnd", 0.3f);
            skeleton.skeleton.SetSkin(s_StudioSkins[i]);
            friends[i] = Add<CharacterTintamarresque>(skeleton.gameObject, "m_AnimationController", skeleton, "m_DefaultStool", i);
        }
        // The marker starts inactive and far above the view at y 20, holding one inactive face
        // skeleton per friend.
        var selected = Add<SpriteRenderer>(Inactive(Go("Selected", null, 0, 20)), "sprite", Art("selected"));
        for (int i = 0; i < 3; i++) Inactive(Skeleton(Go("Face" + (i + 1), selected.gameObject), "Idle", 2f).gameObject);
        GameObject view = Ui("Scroll", canvas, 0, -380, 1500, 300);
        GameObject pictures = Ui("Pictures", view, 0, 0, 1500, 300);
        Add<GridLayoutGroup>(pictures, "cellSize", new Vector2(300, 200), "spacing", new Vector2(40, 20));
        GameObject hold = Image("Hold", canvas, -850, -380).gameObject;
        // The toggle starts on; its changes reach LerpTintamaresque.Hold through a listener bound
        // by name.
        var toggle = Add<Toggle>(hold, "m_IsOn", true);
        GameObject finish;
        GameObject photo = Image("Photo", PhotoPanel(canvas, out finish)).gameObject;
        Box(photo, 100, 100, false).gameObject.AddComponent<ButtonCreatePhotoTintamaresque>();
        var game = Go("MiniGameTintamarresque").AddComponent<global::MiniGameTintamarresque>();
        Set(game, "m_TintamarresqueCharactersDB", friends);
        Set(game, "m_TintamarresqueDB", db);
        Set(game, "m_TintamarresqueTarger", pictures.transform);
        Set(game, "m_TintamarresqueSmallGameObject", TintamarresquePicture("Small", 300, 200));
        Set(game, "m_TintamarresqueBigGameObject", TintamarresquePicture("Big", 715, 400));
        Set(game, "m_maxNumberOfCharacter", 5);
        var lerper = hold.AddComponent<LerpTintamaresque>();
        toggle.onValueChanged.AddPersistentListener(lerper, "Hold");
        Set(game, "lerper", lerper);
        // The endless scroll moves the Pictures grid sideways only.
        Set(game, "m_ScrollRectEndless", Add<ScrollRectEndlessForTintamaresque>(view, "content", pictures.transform, "vertical", false));
        Set(game, "m_SelectedTintamarresque", selected);
        Set(game, "m_Stools", stools);
        Set(game, "m_Characters", friends);
        Set(game, "m_LeftDoor", Skeleton(Go("LeftDoor", null, -8, -2), "Open", 1f, "Close", 1f));
        // The flashlight starts fully transparent through its alpha of 0.
        Set(game, "m_Flashlight", Add<SpriteRenderer>(Go("Flashlight"), "sprite", Art("Flashlight"), "color", new Color(1, 1, 1, 0)));
        Set(game, "m_TutorialScroll", Inactive(Ui("TutorialScroll", canvas)));
        Set(game, "m_TutorialSelect", Inactive(Ui("TutorialSelect", canvas)));
        Set(game, "m_Toggle", toggle);
        Set(game, "m_Tutorial", Ui("TutorialButton", hold));
        Set(game, "m_ButtonForPhoto", Image("PhotoHint", photo).gameObject);
        Set(game, "config", Add<ConfigurationTintamarresque>(Go("Configuration"), "m_Button", photo, "m_Finish", finish,
            "m_animation", Skeleton(Go("Photographer", null, 6, -3), "Tap", 0.5f, "Idle", 2f)));
        Hud(game, canvas, 4, 120);
    }
}
