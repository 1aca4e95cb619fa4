/*
 * Builds the scenes in code under the names that SceneManager.LoadScene resolves. The menu holds
 * only a Menu object. Both main and level2 run Level, which lays out a camera, the player with its
 * ground check and hidden hand, and a long ground. Along x it then places props and triggers at 2
 * (gun), 4 (box), 8 and 12 (pads), 15 (lever), 19 and 22 (dialogs), 25 (death), 28 (level change)
 * and 31 (game over). They are spaced so that the 1-unit player put on one overlaps no other
 * collider; the host and tests reach them by these names and by the order of children.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// The engine's part: builds in code the scenes that the editor would hold. Sprites, materials and
/// animator controllers are blank placeholders.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// lm is set to 1 &lt;&lt; 8 = 256 below, and the box is the only object put on this layer.
    /// </summary>
    public const int PropLayer = 8;

    public static void Register()
    {
        // The menu scene has no camera or player, only the Menu object.
        SceneManager.Register("mainMenu", () => new GameObject("Menu").AddComponent<Menucontroller>());
        SceneManager.Register("main", Level);
        // The second level is laid out as the first.
        SceneManager.Register("level2", Level);
    }

    static GameObject Make(string name, float x, float y, Transform parent = null)
    {
        GameObject o = new GameObject(name);
        if (parent != null) o.transform.SetParent(parent);
        // With a parent, x and y are offsets from it, since the stub's position adds the parent's.
        o.transform.localPosition = new Vector3(x, y, 0);
        return o;
    }

    static GameObject Box(GameObject o, float width, float height, bool trigger)
    {
        Collider2D c = o.AddComponent<Collider2D>();
        c.size = new Vector2(width, height);
        // Engine.Send sends OnTrigger messages when either collider of a pair is a trigger, and
        // OnCollision ones otherwise.
        c.isTrigger = trigger;
        return o;
    }

    // A trigger above the feet, so that the player's body enters it and its ground check does not.
    static T Trigger<T>(string name, float x) where T : Component, new() => Box(Make(name, x, 0.5f), 1, 1, true).AddComponent<T>();

    // A pad lying on the ground, for a body to rest on.
    static GameObject Pad(string name, float x)
    {
        // Centred at -0.25 with height 0.5, the pad spans -0.5 to 0 and rests on the ground's top
        // at -0.5.
        GameObject o = Box(Make(name, x, -0.25f), 1, 0.5f, false);
        // Each pad gets a blank sprite of its own, so a pressed pad can be told from an unpressed
        // one by reference.
        o.AddComponent<SpriteRenderer>().sprite = new Sprite();
        return o;
    }

    static void Level()
    {
        GameObject cam = Make("Main Camera", 0, 0);
        cam.transform.position = new Vector3(0, 0, -10);
        // Camera.main finds the camera by this tag.
        cam.tag = "MainCamera";
        cam.AddComponent<Camera>();
        camFollow follow = cam.AddComponent<camFollow>();
        // These bound the camera's position; the tests see it stop at right 40 and top 5.
        follow.left = -5;
        follow.right = 40;
        follow.bottom = -1;
        follow.top = 5;
        follow.speed = 10;
        // Distance is measured with the camera's z of -10, so 11 leaves a dead zone of 4.6 units.
        follow.distance = 11;
        // Both backgrounds start at x 60. With the camera at x, the tests expect them at 60 - x/20
        // and 60 - x/40.
        cam.AddComponent<Parralax>().bgs = new[] { Make("Near Background", 60, 2), Make("Far Background", 60, 3) };
        cam.AddComponent<restart>();

        GameObject player = Box(Make("Player", 0, 0), 1, 1, false);
        follow.player = player;
        player.tag = "Player";
        // Engine.Touch ignores pairs where neither side has a body, so this Rigidbody2D is what
        // makes the player's contacts count.
        player.AddComponent<Rigidbody2D>();
        player.AddComponent<SpriteRenderer>();
        // The player is given a controller so that a swap by PickGun can be seen by reference.
        player.AddComponent<Animator>().runtimeAnimatorController = new RuntimeAnimatorController();
        PlayerMovement movement = player.AddComponent<PlayerMovement>();
        movement.speed = 5;
        movement.jumpForce = 8;
        HandMove aim = player.AddComponent<HandMove>();
        // Aiming stays off until the gun is taken; the tests expect the hand's angle to be the
        // mouse's angle plus Offset.
        aim.enabled = false;
        aim.Offset = -90;
        // The check spans y -0.6 to -0.4 and overlaps the ground's top at -0.5 while the player
        // stands at 0. As a child it counts the player's body, and pairs with the same root never
        // touch, so it ignores the player's own box.
        Box(Make("GroundCheck", 0, -0.5f, player.transform), 0.8f, 0.2f, true).AddComponent<GroundCheck>();
        GameObject hand = Make("Hand", 0.3f, 0.2f, player.transform);
        aim.hand = hand;
        // The hand is hidden until the gun is taken; with the player at 2 it sits at 2.3, 0.2.
        hand.SetActive(false);
        hand.AddComponent<SpriteRenderer>();
        hand.AddComponent<LineRenderer>();
        MatterManipulator beam = hand.AddComponent<MatterManipulator>();
        beam.lm = 1 << PropLayer;
        // Index 0 is the look when let go and index 1 the look when gripped, as the host and tests
        // compare them.
        beam.mats = new[] { new Material(), new Material() };

        // 200 wide around 0 with its top at -0.5, so it lies under every trigger.
        Box(Make("Ground", 0, -1), 200, 1, false).AddComponent<Blank>();

        PickGun gun = Trigger<PickGun>("Gun", 2);
        gun.withHand = new RuntimeAnimatorController();
        gun.hand = hand;

        GameObject box = Box(Make("Box", 4, 0), 1, 1, false);
        box.tag = "prop";
        box.layer = PropLayer;
        // The box's body lets it touch the pads and triggers, which have none.
        box.AddComponent<Rigidbody2D>();
        box.AddComponent<SpriteRenderer>();

        Button button = Pad("Button", 8).AddComponent<Button>();
        button.pressed = new Sprite();
        // Bricks have no collider; only their active state changes.
        button.bricks = new[] { Make("Brick", 9, 1) };
        AllPressedButton allPressed = Pad("AllPressedButton", 12).AddComponent<AllPressedButton>();
        allPressed.pressed = new Sprite();
        allPressed.bricks = new[] { Make("Brick", 13, 1), Make("Brick", 13, 2) };

        // The slider is a child of the lever, so its localPosition is the offset the tests keep
        // within plus or minus 0.023.
        Slider slider = Make("Slider", 0, 0, Make("Lever", 15, 1).transform).AddComponent<Slider>();
        slider.booster = Make("Booster", 16, 1);

        GameObject window = Make("Dialog Window", 0, 0);
        window.AddComponent<Image>();
        // The order of these children sets the indexes. Text 0 is Body and Text 1 is Name; Image 0
        // is the window's own and Image 1 the Avatar.
        Make("Body", 0, 0, window.transform).AddComponent<Text>();
        Make("Avatar", 0, 0, window.transform).AddComponent<Image>();
        Make("Name", 0, 0, window.transform).AddComponent<Text>();
        window.SetActive(false);

        DialogTrigger dialog = Trigger<DialogTrigger>("DialogTrigger", 19);
        dialog.DialogWindow = window;
        // These are parallel arrays: entry i shows dialogText[i], names[i] and avatars[i].
        dialog.dialogText = new[] { "Welcome, stranger.", "A gun lies by the start." };
        dialog.names = new[] { "Guard", "Captain" };
        dialog.avatars = new[] { new Sprite(), new Sprite() };

        MultiDialog multi = Trigger<MultiDialog>("MultiDialog", 22);
        // Both dialogs share one window.
        multi.DialogWindow = window;
        multi.dialogText = new[] { "Halt.", "Go on." };
        multi.names = new[] { "Sentry", "Sergeant" };
        multi.avatars = new[] { new Sprite(), new Sprite() };

        // One panel serves the death, level change and game over triggers; its Message child is
        // the Text they fill.
        GameObject panel = Make("Fade Panel", 0, 0);
        panel.AddComponent<Animator>();
        Make("Message", 0, 0, panel.transform).AddComponent<Text>();

        DeathTrigger death = Trigger<DeathTrigger>("DeathTrigger", 25);
        death.panel = panel;
        death.deathText = "You died. Press R.";
        LvlChange change = Trigger<LvlChange>("LvlChange", 28);
        change.pnl = panel;
        // level2 is registered and built by Level too, so its own LvlChange again points at
        // level2.
        change.lvl = "level2";
        GameOver over = Trigger<GameOver>("GameOver", 31);
        over.panel = panel;
        over.text = "You made it.";
    }
}
