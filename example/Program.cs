/*
 * Drives one scripted playthrough of the registered scenes and prints what the components show
 * after each part. Main registers the builders and loads the menu. Then, for each part, it sets
 * Input or moves an object with Put or Mouse, steps frames through Run and reads the results.
 * Order matters, because a scene load or a press takes effect only in a following Engine.Step. A
 * reload also replaces every object, so objects found before it must be found again.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// The engine's part: loads the scenes and plays one fixed run through every job at 0.02 s a frame,
/// printing after each part what the objects show. The host moves the player and the box by
/// setting their positions, as the engine's physics would.
/// </summary>
static class Program
{
    // Steps frames until the count is reached, done turns true or the application quits.
    static void Run(int frames, Func<bool> done = null)
    {
        // The done check runs before each step, so a condition that is already true steps no
        // frame. A null done never stops the loop, and the loop also ends once
        // Application.isPlaying turns false.
        for (int i = 0; i < frames && Application.isPlaying && !(done?.Invoke() ?? false); i++) Engine.Step(0.02f);
    }

    static void Put(GameObject o, float x, float y) => o.transform.position = new Vector3(x, y, 0);

    // Points the mouse at a world position through the camera's screen.
    static void Mouse(float x, float y)
    {
        Vector3 cam = Camera.main.transform.position;
        // This inverts the stub camera's ScreenToWorldPoint, at 60 pixels a unit around the screen
        // centre 400, 300. With the camera at x 1.5, world x 2 gives (2 - 1.5) * 60 + 400 = 430.
        Input.mousePosition = new Vector3((x - cam.x) * 60 + 400, (y - cam.y) * 60 + 300, 0);
    }

    static void Main()
    {
        // Builders must be registered before LoadScene, since Engine.Step looks the pending name
        // up among them.
        Scenes.Register();
        SceneManager.LoadScene("mainMenu");
        // The load is only pending until this step builds the menu.
        Run(1);
        GameObject.Find("Menu").GetComponent<Menucontroller>().play();
        Run(2);
        Console.WriteLine($"menu: play() loaded {Application.loadedLevelName}");

        GameObject player = GameObject.Find("Player");
        Rigidbody2D body = player.GetComponent<Rigidbody2D>();
        Animator animator = player.GetComponent<Animator>();
        SpriteRenderer sprite = player.GetComponent<SpriteRenderer>();
        Input.SetAxis("Horizontal", 1);
        Run(1);
        // Read into a string now, since the next step overwrites the same velocity, parameter and
        // flip.
        string right = $"velocity x {body.velocity.x}, speed {animator.GetFloat("speed")}, flipX {sprite.flipX}";
        Input.SetAxis("Horizontal", -1);
        Run(1);
        Console.WriteLine($"walk: right {right}; left velocity x {body.velocity.x}, flipX {sprite.flipX}");
        Input.SetAxis("Horizontal", 0);

        Input.PressButton("Jump");
        Run(1);
        Console.WriteLine($"jump: velocity y {body.velocity.y}, grounded {animator.GetBool("grounded")}");
        // In this engine velocity moves nothing and is kept, so the jump's value is cleared by
        // hand.
        body.velocity = new Vector2(0, 0);

        DialogTrigger dialog = GameObject.Find("DialogTrigger").GetComponent<DialogTrigger>();
        GameObject window = dialog.DialogWindow;
        // Text 0 is the window's Body and Text 1 its Name, in the order the children were added.
        Text[] texts = window.GetComponentsInChildren<Text>();
        // The dialog trigger sits at x 19, so the player's box overlaps it on the next step.
        Put(player, 19, 0);
        Run(500, () => texts[0].text == dialog.dialogText[0]);
        string said = $"{texts[1].text}: \"{texts[0].text}\"";
        Input.PressButton("Submit");
        Run(1);
        Console.WriteLine($"dialog: {said}, then Submit shows the window {window.activeSelf}");

        MultiDialog multi = GameObject.Find("MultiDialog").GetComponent<MultiDialog>();
        // At x 22 the player leaves the dialog trigger, three units away, and enters the multi
        // dialog one.
        Put(player, 22, 0);
        said = "";
        foreach (string line in multi.dialogText)
        {
            Run(500, () => texts[0].text == line);
            said += $"{texts[1].text}: \"{texts[0].text}\", ";
            // A press lasts one step, so each line gets its own LeftControl and frame.
            Input.PressKey(KeyCode.LeftControl);
            Run(1);
        }
        Console.WriteLine($"multi dialog: {said}then LeftControl shows the window {window.activeSelf}");

        // The gun is found before the player takes it, because GameObject.Find skips inactive
        // objects and the gun is hidden once taken. The hand, still inactive, is reached through
        // HandMove's field for the same reason.
        GameObject gun = GameObject.Find("Gun");
        GameObject hand = player.GetComponent<HandMove>().hand;
        Put(player, 2, 0);
        Run(1);
        Console.WriteLine($"gun: HandMove enabled {player.GetComponent<HandMove>().enabled}, hand shown {hand.activeSelf}, gun shown {gun.activeSelf}");
        // The camera drifts back within its dead zone, so that the mouse points where it is set.
        Run(300);
        Vector3 at = hand.transform.position;
        // Up and left by equal amounts is 135 degrees. By the rule the tests check, the hand
        // should read 135 plus the Offset of -90, which is 45, and the player's scale x should
        // turn negative.
        Mouse(at.x - 2, at.y + 2);
        Run(1);
        Console.WriteLine($"aim: mouse up left turns the hand to {hand.transform.rotation.eulerAngles.z}, player scale x {player.transform.localScale.x}");

        GameObject box = GameObject.Find("Box");
        Button button = GameObject.Find("Button").GetComponent<Button>();
        MatterManipulator beam = hand.GetComponent<MatterManipulator>();
        Input.SetMouseButton(0, true);
        // Holding button 0, the cursor sweeps from the box at 4 to the button at 8 in 17 positions
        // 0.25 apart; float adds 0.25 exactly, so the loop reaches 8.
        for (float x = 4; x <= 8; x += 0.25f)
        {
            Mouse(x, 0.2f);
            Run(1);
        }
        LineRenderer ray = hand.GetComponent<LineRenderer>();
        // Captured before release, while the box is still gripped.
        string held = $"beam shown {ray.enabled} ending at {ray.GetPosition(1).x}, box at {box.transform.position.x} gripped {box.GetComponent<SpriteRenderer>().material == beam.mats[1]}";
        Input.SetMouseButton(0, false);
        // After release the box stays at 8, since nothing here moves it, so it keeps pressing the
        // button.
        Run(1);
        Console.WriteLine($"beam: {held}; let go, magnet look {box.GetComponent<SpriteRenderer>().material == beam.mats[0]}, "
            + $"Button sprite pressed {button.GetComponent<SpriteRenderer>().sprite == button.pressed}, brick shown {button.bricks[0].activeSelf}");

        Slider slider = GameObject.Find("Slider").GetComponent<Slider>();
        // Pushed past 0.023, the limit the tests expect the slider to be held at.
        slider.transform.localPosition = new Vector3(0, 0.05f, 0);
        Run(1);
        Console.WriteLine($"slider: pushed to 0.05, held at {slider.transform.localPosition.y}, booster turned {slider.booster.transform.localRotation.eulerAngles.z}");

        GameObject panel = GameObject.Find("Fade Panel");
        Put(player, 25, 0);
        Run(1);
        Console.WriteLine($"death: fadeOut {panel.GetComponent<Animator>().GetBool("fadeOut")}, \"{panel.GetComponentInChildren<Text>().text}\"");
        Input.PressKey(KeyCode.R);
        // In the first step the R press is seen and the reload requested; in the second the scene
        // is rebuilt.
        Run(2);
        // The old Gun went with the reload, so it is found anew.
        Console.WriteLine($"restart: R loaded {Application.loadedLevelName} anew, gun shown {GameObject.Find("Gun").activeSelf}");

        // The reload replaced the player, so it is found again; LvlChange sits at x 28.
        Put(GameObject.Find("Player"), 28, 0);
        Run(30, () => Application.loadedLevelName != "main");
        Console.WriteLine($"level change: loaded {Application.loadedLevelName}");

        // Found after the level change, since level2's objects are new.
        Text message = GameObject.Find("Fade Panel").GetComponentInChildren<Text>();
        Put(GameObject.Find("Player"), 31, 0);
        Run(1);
        string over = message.text;
        // Each 400-frame wait allows 8 seconds of game time.
        Run(400, () => message.text == "The End.");
        string end = message.text;
        Run(400, () => Application.loadedLevelName == "mainMenu");
        Console.WriteLine($"game over: \"{over}\", then \"{end}\", then loaded {Application.loadedLevelName}");

        GameObject.Find("Menu").GetComponent<Menucontroller>().exit();
        // After exit, isPlaying is false, so any later Run would step nothing.
        Run(1);
        Console.WriteLine($"menu: exit() leaves isPlaying {Application.isPlaying}");
    }
}
