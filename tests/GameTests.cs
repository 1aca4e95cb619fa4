/*
 * Each test puts the static engine in a known state with Load, which clears held inputs and builds
 * the scene in one step. It then places objects with Put, sets Input, runs frames with Step and
 * asserts on components. Presses last one step, and a load applies on the step after it is
 * requested. So several tests step twice, or take a step with zero deltaTime, to see a load
 * without moving time on. A larger deltaTime lets a test jump a timer in one frame.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// Each test loads a scene through the example's builders and plays it with Engine.Step and Input.
/// </summary>
public class GameTests
{
    /// <summary>
    /// Runs once before any test, so every name passed to LoadScene resolves.
    /// </summary>
    static GameTests() => Scenes.Register();

    static void Load(string scene)
    {
        // Input is static, so the axis and mouse button would stay held from an earlier test and
        // are reset here. Presses need no reset, since each step clears them.
        Input.SetAxis("Horizontal", 0);
        Input.SetMouseButton(0, false);
        SceneManager.LoadScene(scene);
        // This step applies the load, then runs each Start, the first contacts and the first
        // Update.
        Engine.Step(0.02f);
    }

    static void Step(int frames = 1, float deltaTime = 0.02f)
    {
        for (int i = 0; i < frames; i++) Engine.Step(deltaTime);
    }

    static GameObject Find(string name) => GameObject.Find(name);
    static T Get<T>(string name) where T : Component => GameObject.Find(name).GetComponent<T>();
    /// <summary>
    /// Positions change only by this or by scripts, since velocity moves nothing here.
    /// </summary>
    static void Put(string name, float x, float y) => Find(name).transform.position = new Vector3(x, y, 0);

    // The camera stays at 0, 0 while the player is within its dead zone.
    static void Mouse(float x, float y) => Input.mousePosition = new Vector3(400 + x * 60, 300 + y * 60, 0);

    // Walks the player into the gun and returns the hand it shows.
    static GameObject Arm()
    {
        Load("main");
        // Taken from PickGun's field, since GameObject.Find skips the hand while it is inactive.
        GameObject hand = Get<PickGun>("Gun").hand;
        // At x 2 the player overlaps the gun trigger; the hand then sits at 2.3, 0.2.
        Put("Player", 2, 0);
        Step();
        return hand;
    }

    [Fact]
    public void MenuPlayLoadsMainAndExitQuits()
    {
        Load("mainMenu");
        Menucontroller menu = Get<Menucontroller>("Menu");
        menu.play();
        // play only requests the load, which applies at this step.
        Step();
        Assert.Equal("main", Application.loadedLevelName);
        menu.exit();
        // exit takes effect at once, with no step.
        Assert.False(Application.isPlaying);
    }

    [Fact]
    public void WalkSetsVelocitySpeedAndFacing()
    {
        Load("main");
        Rigidbody2D body = Get<Rigidbody2D>("Player");
        Animator animator = Get<Animator>("Player");
        SpriteRenderer sprite = Get<SpriteRenderer>("Player");
        Input.SetAxis("Horizontal", 0.5f);
        Step();
        // Speed 5 times the axis 0.5 gives 2.5. The speed parameter is the axis's size, so -1 then
        // gives 1 and a flipped sprite.
        Assert.Equal(2.5f, body.velocity.x);
        Assert.Equal(0.5f, animator.GetFloat("speed"));
        Assert.False(sprite.flipX);
        Input.SetAxis("Horizontal", -1);
        Step();
        Assert.Equal(-5, body.velocity.x);
        Assert.Equal(1, animator.GetFloat("speed"));
        Assert.True(sprite.flipX);
    }

    [Fact]
    public void JumpOnlyFromTheGround()
    {
        Load("main");
        Rigidbody2D body = Get<Rigidbody2D>("Player");
        Animator animator = Get<Animator>("Player");
        Input.PressButton("Jump");
        Step();
        // The load step's contacts already put the ground check on the ground, so the jump is
        // taken.
        Assert.Equal(Get<PlayerMovement>("Player").jumpForce, body.velocity.y);
        Assert.True(animator.GetBool("grounded"));
        // Cleared by hand, since this engine keeps velocity and moves nothing.
        body.velocity = new Vector2(0, 0);
        // At y 3 the ground check is at 2.5, clear of the ground, so its exit fires on the next
        // step and the jump is refused.
        Put("Player", 0, 3);
        Input.PressButton("Jump");
        Step();
        Assert.Equal(0, body.velocity.y);
        Assert.False(animator.GetBool("grounded"));
    }

    [Fact]
    public void CameraFollowsAtSpeedOutsideItsDeadZoneAndWithinItsBounds()
    {
        Load("main");
        camFollow follow = Get<camFollow>("Main Camera");
        Transform cam = follow.transform;
        Put("Player", 20, 0);
        Step();
        // speed 10 for 0.02 s toward the player, of a distance that counts the camera's z of -10.
        Assert.Equal(0.2f * 20 / System.MathF.Sqrt(500), cam.position.x, 4);
        Assert.Equal(-10, cam.position.z);
        Vector3 held = cam.position;
        // Now the distance is sqrt(16 + 100), about 10.77, within the follow distance of 11, so
        // the camera holds.
        Put("Player", held.x + 4, 0);
        Step();
        Assert.Equal(held.x, cam.position.x);
        Put("Player", 100, 10);
        // 600 frames at 0.2 a frame cover far more than the way to the bounds, where the camera
        // stops.
        Step(600);
        Assert.Equal(follow.right, cam.position.x);
        Assert.Equal(follow.top, cam.position.y);
    }

    [Fact]
    public void ParallaxMovesTheBackgroundsAgainstTheCamera()
    {
        Load("main");
        Put("Player", 30, 0);
        Step(100);
        float x = Find("Main Camera").transform.position.x;
        GameObject[] bgs = Get<Parralax>("Main Camera").bgs;
        Assert.Equal(-x / 20 + 60, bgs[0].transform.position.x, 4);
        Assert.Equal(-x / 40 + 60, bgs[1].transform.position.x, 4);
    }

    [Fact]
    public void TakingTheGunArmsThePlayer()
    {
        Load("main");
        GameObject gun = Find("Gun");
        PickGun pick = gun.GetComponent<PickGun>();
        Put("Player", 2, 0);
        Step();
        Assert.Same(pick.withHand, Get<Animator>("Player").runtimeAnimatorController);
        Assert.True(Get<HandMove>("Player").enabled);
        Assert.True(pick.hand.activeSelf);
        Assert.False(gun.activeSelf);
    }

    [Fact]
    public void ArmedHandAimsAtTheMouseAndThePlayerFacesIt()
    {
        GameObject hand = Arm();
        Transform player = Find("Player").transform;
        float offset = Get<HandMove>("Player").Offset;
        Vector3 at = hand.transform.position;
        // With the player at 2 the camera stays at 0, 0, since sqrt(4 + 100) is about 10.2, under
        // 11. Up right is 45 degrees, so with the Offset of -90 the hand reads -45.
        Mouse(at.x + 1, at.y + 1);
        Step();
        Assert.Equal(45 + offset, hand.transform.rotation.eulerAngles.z, 3);
        Assert.True(player.localScale.x > 0);
        // Straight left is 180 degrees, so 90 with the offset, and the player's scale turns
        // negative.
        Mouse(at.x - 1, at.y);
        Step();
        Assert.Equal(180 + offset, hand.transform.rotation.eulerAngles.z, 3);
        Assert.True(player.localScale.x < 0);
    }

    [Fact]
    public void BeamGripsTheBoxAtTheCursorAndLetsGo()
    {
        MatterManipulator beam = Arm().GetComponent<MatterManipulator>();
        LineRenderer line = beam.GetComponent<LineRenderer>();
        SpriteRenderer box = Get<SpriteRenderer>("Box");
        Input.SetMouseButton(0, true);
        // The cursor is inside the box at 4, 0, whose square spans 3.5 to 4.5.
        Mouse(4.2f, 0.3f);
        Step();
        Assert.True(line.enabled);
        Assert.Same(beam.mats[1], box.material);
        Assert.Equal(4.2f, box.transform.position.x, 4);
        Assert.Equal(0.3f, box.transform.position.y, 4);
        Input.SetMouseButton(0, false);
        Step();
        Assert.False(line.enabled);
        Assert.Same(beam.mats[0], box.material);
    }

    [Fact]
    public void BeamKeepsTheBoxThreeFramesAfterItMisses()
    {
        Arm();
        Transform box = Find("Box").transform;
        Input.SetMouseButton(0, true);
        Mouse(4, 0);
        Step();
        // Around the hand at 2.3, 0.2, each ray passes by the box left at the cursor before.
        Mouse(2.3f, 3);
        Step();
        Mouse(0.3f, 0.2f);
        Step();
        Mouse(2.3f, -2);
        Step();
        Mouse(4.3f, 0.2f);
        Step();
        // The three missing frames carry the box to each cursor in turn. The fourth miss, aimed at
        // 4.3, 0.2, lets it go where the third left it, at 2.3, -2.
        Assert.Equal(2.3f, box.position.x, 3);
        Assert.Equal(-2, box.position.y, 3);
    }

    // Puts the box on the pad and takes it off again.
    static void PressAndRelease(string pad, Sprite pressed, GameObject[] bricks)
    {
        SpriteRenderer look = Get<SpriteRenderer>(pad);
        // At y 0.4 the box spans -0.1 to 0.9 and overlaps the pad's top at 0; the box's body makes
        // the contact count.
        Put("Box", look.transform.position.x, 0.4f);
        Step();
        Assert.Same(pressed, look.sprite);
        Assert.All(bricks, b => Assert.False(b.activeSelf));
        // Back at 4, 0 the box is clear of both pads, so the contact ends.
        Put("Box", 4, 0);
        Step();
        Assert.NotSame(pressed, look.sprite);
        Assert.All(bricks, b => Assert.True(b.activeSelf));
    }

    [Fact]
    public void ButtonHidesItsBricksWhilePressed()
    {
        Load("main");
        Button button = Get<Button>("Button");
        PressAndRelease("Button", button.pressed, button.bricks);
    }

    [Fact]
    public void AllPressedButtonHidesItsBricksWhilePressedAndShowsThemElse()
    {
        Load("main");
        AllPressedButton button = Get<AllPressedButton>("AllPressedButton");
        PressAndRelease("AllPressedButton", button.pressed, button.bricks);
        // A brick hidden from outside is shown again on the next unpressed step.
        button.bricks[0].SetActive(false);
        Step();
        Assert.True(button.bricks[0].activeSelf);
    }

    [Fact]
    public void SliderIsHeldInRangeAndTurnsTheBooster()
    {
        Load("main");
        Slider slider = Get<Slider>("Slider");
        Transform booster = slider.booster.transform;
        slider.transform.localPosition = new Vector3(0, 0.05f, 0);
        Step();
        // 0.05 is clamped to 0.023, the top of the range, which turns the booster 90 degrees.
        Assert.Equal(0.023f, slider.transform.localPosition.y);
        Assert.Equal(90, booster.localRotation.eulerAngles.z, 3);
        slider.transform.localPosition = new Vector3(0, -0.0115f, 0);
        Step();
        // Half the range down, -0.0115, gives 90 * -0.0115 / 0.023 = -45.
        Assert.Equal(-45, booster.localRotation.eulerAngles.z, 3);
        slider.transform.localPosition = new Vector3(0, -1, 0);
        Step();
        Assert.Equal(-0.023f, slider.transform.localPosition.y);
    }

    [Fact]
    public void DialogTypesALineSubmitClosesItAndTheNextEntryShowsTheNextLine()
    {
        Load("main");
        DialogTrigger dialog = Get<DialogTrigger>("DialogTrigger");
        GameObject window = dialog.DialogWindow;
        Text body = window.GetComponentInChildren<Text>();
        string line = dialog.dialogText[0];
        Put("Player", 19, 0);
        // A step of dialog.time seconds shows two letters here, and each further one shows one
        // more.
        Step(1, dialog.time);
        Assert.True(window.activeSelf);
        Assert.Same(dialog.avatars[0], window.GetComponentsInChildren<Image>()[1].sprite);
        Assert.Equal(dialog.names[0], window.GetComponentsInChildren<Text>()[1].text);
        Assert.Equal(line.Substring(0, 2), body.text);
        Step(1, dialog.time);
        Assert.Equal(line.Substring(0, 3), body.text);
        // line.Length more such steps are enough to finish the line, whatever is left.
        Step(line.Length, dialog.time);
        Assert.Equal(line, body.text);
        Input.PressButton("Submit");
        Step();
        Assert.False(window.activeSelf);
        // Leaving and coming back makes a new enter, which shows entry 1.
        Put("Player", 0, 0);
        Step();
        Put("Player", 19, 0);
        Step();
        Assert.True(window.activeSelf);
        Assert.Same(dialog.avatars[1], window.GetComponentsInChildren<Image>()[1].sprite);
        Assert.Equal(dialog.names[1], window.GetComponentsInChildren<Text>()[1].text);
        // An ordinary step of 0.02 shows one letter.
        Assert.Equal(dialog.dialogText[1].Substring(0, 1), body.text);
    }

    [Fact]
    public void SubmitFillsTheRestOfAPageThenStartsTheNext()
    {
        Load("main");
        DialogTrigger dialog = Get<DialogTrigger>("DialogTrigger");
        // Pages of 10 letters. A Submit before the page is full shows the rest of it at once, and
        // the next Submit starts the following page at letter 10.
        dialog.letters = 10;
        Text body = dialog.DialogWindow.GetComponentInChildren<Text>();
        string line = dialog.dialogText[0];
        Put("Player", 19, 0);
        Step(1, dialog.time);
        Input.PressButton("Submit");
        Step();
        Assert.Equal(line.Substring(0, 10), body.text);
        Input.PressButton("Submit");
        Step();
        Step(1, dialog.time);
        Assert.Equal(line.Substring(10, 1), body.text);
    }

    [Fact]
    public void MultiDialogOpensOnceForThePlayerAndLeftControlGoesOn()
    {
        Load("main");
        MultiDialog multi = Get<MultiDialog>("MultiDialog");
        GameObject window = multi.DialogWindow;
        Text[] texts = window.GetComponentsInChildren<Text>();
        // The box entering opens nothing; only the player counts.
        Put("Box", 22, 0.5f);
        Step();
        Assert.False(window.activeSelf);
        Put("Player", 22, 0);
        Step(multi.dialogText[0].Length, multi.time);
        Assert.True(window.activeSelf);
        Assert.Equal(multi.names[0], texts[1].text);
        Assert.Equal(multi.dialogText[0], texts[0].text);
        Input.PressKey(KeyCode.LeftControl);
        Step();
        Assert.Equal(multi.names[1], texts[1].text);
        Assert.Same(multi.avatars[1], window.GetComponentsInChildren<Image>()[1].sprite);
        Step(multi.dialogText[1].Length, multi.time);
        Assert.Equal(multi.dialogText[1], texts[0].text);
        Input.PressKey(KeyCode.LeftControl);
        Step();
        Assert.False(window.activeSelf);
        // Leaving and returning opens nothing more: the dialog runs once.
        Put("Player", 0, 0);
        Step();
        Put("Player", 22, 0);
        Step();
        Assert.False(window.activeSelf);
    }

    [Fact]
    public void DeathFadesThePanelForThePlayerOnly()
    {
        Load("main");
        DeathTrigger death = Get<DeathTrigger>("DeathTrigger");
        Animator fade = death.panel.GetComponent<Animator>();
        Text message = death.panel.GetComponentInChildren<Text>();
        Put("Box", 25, 0.5f);
        Step();
        Assert.False(fade.GetBool("fadeOut"));
        // A Text's text starts null, so this shows nothing has written it.
        Assert.Null(message.text);
        Put("Player", 25, 0);
        Step();
        Assert.True(fade.GetBool("fadeOut"));
        Assert.Equal(death.deathText, message.text);
    }

    [Fact]
    public void RestartReloadsTheLoadedScene()
    {
        Load("level2");
        GameObject player = Find("Player");
        Input.PressKey(KeyCode.R);
        // In the first step restart sees R and requests the reload; the second rebuilds level2
        // with new objects.
        Step(2);
        Assert.Equal("level2", Application.loadedLevelName);
        Assert.NotSame(player, Find("Player"));
    }

    [Fact]
    public void LevelChangeFadesAndLoadsTheLevelAfterFourTenths()
    {
        Load("main");
        LvlChange change = Get<LvlChange>("LvlChange");
        Put("Player", 28, 0);
        Step(1, 0.2f);
        Assert.True(change.pnl.GetComponent<Animator>().GetBool("fadeOut"));
        Step(1, 0.1f);
        // A zero-length step applies a load requested in the step before without moving time. At
        // 0.3 s the level is still main; at 0.4 s it has changed.
        Step(1, 0);
        Assert.Equal("main", Application.loadedLevelName);
        Step(1, 0.1f);
        Step(1, 0);
        Assert.Equal(change.lvl, Application.loadedLevelName);
    }

    [Fact]
    public void GameOverShowsItsTextThenTheEndThenTheMenu()
    {
        Load("main");
        GameOver over = Get<GameOver>("GameOver");
        Text message = over.panel.GetComponentInChildren<Text>();
        Put("Player", 31, 0);
        Step(1, 0.5f);
        Assert.Equal(over.text, message.text);
        // 0.5 + 6.5 = 7 seconds shows The End.
        Step(1, 6.5f);
        Assert.Equal("The End.", message.text);
        Step(1, 6.5f);
        Step(1, 0);
        // At 13.5 seconds no load has come yet; at 14 seconds, one zero step later, the menu is
        // loaded.
        Assert.Equal("main", Application.loadedLevelName);
        Step(1, 0.5f);
        Step(1, 0);
        Assert.Equal("mainMenu", Application.loadedLevelName);
    }
}
