/*
 * Builds the makeup minigame. It sets up a room with a door and a walking character, and an
 * inactive mirror split into world objects and UI, with one swipe zone per slot. It adds an
 * inactive photo frame, a transparent flashlight and a photo button inside a panel whose finish
 * mark ConfigurationMakeUp uses. Every piece is then assigned by field name to the MiniGameMakeUp
 * component, and a HUD is added.
 */
using FenveFen;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

public static partial class World
{
    /// <summary>
    /// Each slot name becomes both a swipe zone's object name and its MakeUpSwipe m_Slot.
    /// </summary>
    static readonly string[] s_MakeUpSlots = { "HeadC", "Glasses", "Mustache", "Beard", "Neck" };

    /// <summary>The studio games' photo button's panel: the configurations put the button below the screen
    /// and move it up to the finish mark (on screen) when the picture is ready.</summary>
    static GameObject PhotoPanel(GameObject canvas, out GameObject finish)
    {
        // The panel is a 10x10 box at y 300, and the finish mark is created as its child.
        GameObject panel = Ui("PhotoPanel", canvas, 0, 300, 10, 10);
        finish = Ui("PhotoFinish", panel);
        return panel;
    }

    [Scene(Scenes.MiniGameMakeUp)]
    static void MiniGameMakeUp()
    {
        MainCamera();
        GameObject canvas = Canvas();
        GameObject room = Go("Room");
        SkeletonAnimation door = Skeleton(Go("LeftDoor", room, -7.5f, -1), "Open", 1f, "Close", 1f);
        SkeletonAnimation walker = Skeleton(Go("Character", room, -7.2f, -3.33f), "WalkFast", 1f, "Idle", 2f);
        GameObject mirror = Inactive(Go("Mirror"));
        SkeletonAnimation face = Skeleton(Go("Face", mirror, -1, 0), "Idle", 2f, "Idle2", 2f, "Happy", 1.5f, "Happy2", 1.5f, "Sad", 1.5f, "Sad2", 1.5f);
        SkeletonAnimation example = Skeleton(Go("Example", mirror, 5, 2), "Idle", 2f, "Idle2", 2f);
        GameObject mirrorUi = Inactive(Ui("Mirror", canvas, -190, 0, 600, 900));
        GameObject zones = Ui("SwipeZones", mirrorUi, 0, 0, 600, 900);
        for (int i = 0; i < s_MakeUpSlots.Length; i++)
            Add<MakeUpSwipe>(Inactive(Image(s_MakeUpSlots[i], zones, 0, 320 - 160 * i, 600, 150).gameObject), "m_Slot", s_MakeUpSlots[i]);
        GameObject frame = Inactive(Ui("Frame", canvas, 0, 0, 700, 700));
        Animation frameAnimation = frame.AddComponent<Animation>();
        Image border = Image("PhotoBorder", frame, 0, 0, 600, 600);
        SkeletonAnimation frameCharacter = Skeleton(Go("FrameCharacter", frame), "Idle", 2f, "Idle2", 2f);
        // The flashlight sprite starts with alpha 0.
        var flash = Add<SpriteRenderer>(Go("Flashlight"), "sprite", Art("Flashlight"), "color", new Color(1, 1, 1, 0));
        // global:: is needed because inside World the bare name MiniGameMakeUp means this method,
        // not the component type.
        var game = Go("MiniGameMakeUp").AddComponent<global::MiniGameMakeUp>();
        GameObject finish;
        // The photo button is parented to the photo panel, and the finish mark is returned through
        // the out parameter.
        GameObject photo = Button("Photo", PhotoPanel(canvas, out finish), game, "DoPhoto").gameObject;
        var config = Add<ConfigurationMakeUp>(Go("Configuration"), "m_Button", photo, "m_Finish", finish,
            "m_animation", Skeleton(Go("Photographer", null, 6, -3), "Tap", 0.5f, "Idle", 2f));
        Set(game, "m_RoomGameObjects", new[] { room });
        Set(game, "m_RoomCharacter", walker);
        // The mirror state covers two objects, the world mirror and its UI counterpart, both built
        // inactive above.
        Set(game, "m_MirrorGameObjects", new[] { mirror, mirrorUi });
        Set(game, "m_MirrorCharacter", face);
        Set(game, "m_Example", example);
        Set(game, "m_SwipeZones", zones.transform);
        Set(game, "m_LeftDoor", door);
        Set(game, "m_AudioStream", game.gameObject.AddComponent<AudioSource>());
        // The easy-mode Find button starts inactive and calls FindItem.
        Set(game, "m_EasyButton", Inactive(Button("Find", canvas, game, "FindItem", null, -800, -400).gameObject));
        Set(game, "m_FrameCanvas", frame);
        Set(game, "m_FrameCharacter", frameCharacter);
        Set(game, "m_FrameAnimation", frameAnimation);
        Set(game, "m_Flashlight", flash);
        Set(game, "m_PhotoBorder", border);
        Set(game, "m_BorderSprite", Art("PhotoBorderGold", 662, 658));
        Set(game, "m_TutorialObject", Inactive(Image("Tutorial", canvas, -190, 0).gameObject));
        // The photo hint is an image parented to the photo button itself.
        Set(game, "m_ButtonForPhoto", Image("PhotoHint", photo).gameObject);
        Set(game, "config", config);
        Hud(game, canvas, 0, 120);
    }
}
