// One test a job, on the example's own scene, driven by typed lines as the example is; then the
// branches those jobs rest on. The stand-in keeps one static scene: the tests run one at a time.
using UnityEngine;
using Xunit;

public class GameTests
{
    readonly GameObject player;
    readonly Rigidbody body;

    /// <summary>
    /// xUnit makes a new instance for each test, and Build begins with Engine.Reset, so each test
    /// starts from the same fresh scene at time 0 with no keys held.
    /// </summary>
    public GameTests()
    {
        Example.Build();
        player = Example.player;
        body = player.GetComponent<Rigidbody>();
    }

    static void Play(params string[] lines)
    {
        foreach (var line in lines) Example.Play(line);
    }

    static GameObject Named(string name) => Engine.objects.First(o => o.name == name);

    GameObject Tool(int child) => player.transform.GetChild(child).gameObject;

    int[] Tools() => Enumerable.Range(0, 4).Where(i => Tool(i).activeSelf).ToArray();

    /// <summary>Puts the player on the ground at x and lets five frames pass.</summary>
    void StandAt(float x)
    {
        // Moves the player without touching its velocity. The frames that follow let the physics
        // step report whatever the new place overlaps.
        player.transform.position = new Vector3(x, 0.25f, 0);
        Play("5");
    }

    /// <summary>
    /// The Water prefab sits under the inactive Prefabs holder, so it is never active in the
    /// hierarchy and only copies count.
    /// </summary>
    static int Waters() => Engine.objects.Count(o => o.tag == "Water" && o.activeInHierarchy);

    [Fact]
    public void WalkingSetsWalkSpeedTurnsOnceAndSlowsToAStop()
    {
        Play("d 10");
        Assert.Equal(4, body.velocity.x, 3);
        Assert.True(player.transform.position.x > 0.5f);
        Assert.Equal(180, player.transform.eulerAngles.y, 0);
        Play("d 10");
        Assert.Equal(180, player.transform.eulerAngles.y, 0);
        Play("30");
        Assert.InRange(body.velocity.x, 0, 0.01f);
    }

    [Fact]
    public void JumpingGivesJumpSpeedAndLands()
    {
        var animator = player.GetComponent<Animator>();
        Play("space");
        Assert.Equal(5, body.velocity.y, 3);
        Play("");
        Assert.True(animator.GetBool("Jumping"));
        Play("90");
        Assert.False(animator.GetBool("Jumping"));
        // The ground box is centred at -0.5 and is 1 high, so its top is at 0. The player box is
        // 0.5 high, so it rests with its centre at 0.25.
        Assert.Equal(0.25, player.transform.position.y, 2);
    }

    [Fact]
    public void EscapeQuits()
    {
        Play("escape");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void TriggerPickupShowsOnlyThatToolAndGoes()
    {
        // The pickup at x=3 and the player are both 0.5 wide, so their boxes overlap once the
        // player passes x=2.5.
        Play("d 45");
        Assert.Equal(new[] { 0 }, Tools());
        Assert.Null(GameObject.FindGameObjectWithTag("Screwdriver"));
    }

    [Fact]
    public void QGoesToTheNextHeldToolAndWraps()
    {
        StandAt(3);
        StandAt(6);
        StandAt(9);
        Assert.Equal(new[] { 3 }, Tools());
        Play("q");
        Assert.Equal(new[] { 0 }, Tools());
        Play("q");
        // From child 3 Q wraps to child 0 and then goes to child 2, passing over child 1, the
        // weldtorch, which was never picked up.
        Assert.Equal(new[] { 2 }, Tools());
    }

    [Fact]
    public void WalkingIntoTheWeldtorchBoxShowsTheWeldtorch()
    {
        // At 11.5 the two 0.5-wide boxes have centres 0.5 apart. That is an overlap of 0, which
        // Depth counts as apart, so walking right then begins the collision.
        StandAt(11.5f);
        Play("d 10");
        Assert.True(Tool(1).activeSelf);
        Assert.Null(GameObject.FindGameObjectWithTag("Weldtorch"));
    }

    [Fact]
    public void PlatformMovesWrapsAndTurnsItsBoxOffForDown()
    {
        var platform = Named("Platform").transform;
        Play("10");
        // Ten frames from -0.3 reach -0.1, which is the 0.02 a frame that Build gives as speed.
        Assert.Equal(-0.1, platform.position.y, 3);
        Play("140");
        var top = platform.position.y;
        Play("15");
        // 150 frames take it to -0.3 + 150 × 0.02 = 2.7. Fifteen more must bring it back below top
        // - 1 without going under its start.
        Assert.InRange(platform.position.y, -0.3f, top - 1);
        Play("s");
        Assert.False(platform.GetComponent<BoxCollider>().enabled);
        Play("");
        Assert.True(platform.GetComponent<BoxCollider>().enabled);
    }

    [Fact]
    public void PowerWasherSprays()
    {
        StandAt(9);
        // The washer is at the pixel (750, 362.5): this pointer is up and to the right, at 45 degrees.
        Play("mouse 800 412.5 mouse0");
        // Each GameObject is appended to Engine.objects when made, so the newest copy is last and
        // the prefab comes earlier.
        var velocity = Engine.objects.Last(o => o.tag == "Water").GetComponent<Rigidbody>().velocity;
        Assert.Equal(45, Math.Atan2(velocity.y, velocity.x) * 180 / Math.PI, 1);
        Assert.Equal(10, Math.Sqrt(velocity.x * velocity.x + velocity.y * velocity.y), 3);
        var sound = Tool(3).GetComponent<AudioSource>();
        Assert.True(sound.isPlaying);
        Assert.Same(Tool(3).GetComponent<PowerWasher>().otherClip, sound.clip);
    }

    [Fact]
    public void WaterRemovesTheOil()
    {
        StandAt(9);
        StandAt(19);
        // After StandAt(19) the player is at about pixel (1250, 362.5). This pointer is 50 pixels
        // right and 9.5 up from it, toward the oil at x=20.
        Play("mouse 1300 372 mouse0 20");
        Assert.Null(GameObject.FindGameObjectWithTag("Oil"));
    }

    [Fact]
    public void ScrewdriverTightensTheScrew()
    {
        StandAt(3);
        StandAt(15);
        Play("e");
        var screw = Named("Screw");
        Assert.Equal("Untagged", screw.tag);
        Assert.Equal(Color.black, screw.GetComponent<SpriteRenderer>().color);
        Assert.True(Tool(0).GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void WrenchTurnsTheNutSixTimesThenStops()
    {
        StandAt(6);
        StandAt(17);
        var nut = Named("Nut").transform;
        Play("e", "e", "e", "e", "e");
        Assert.Equal(300, nut.eulerAngles.z, 1);
        Assert.False(Named("Marker 0").activeSelf);
        Play("e");
        // Six turns of 60 degrees make a full turn, whose quaternion has w = cos 180° = -1, so
        // only the size of w is checked.
        Assert.Equal(1, Math.Abs(nut.rotation.w), 3);
        Assert.True(Named("Marker 0").activeSelf);
        var done = nut.rotation;
        Play("e");
        Assert.Equal(done, nut.rotation);
    }

    [Fact]
    public void ObjectivesShowMarkersThenTheFinalText()
    {
        UnityEngine.Object.Destroy(Named("Oil"));
        Named("Screw").tag = "Untagged";
        // Destroy only marks the Oil, which leaves Engine.objects at the end of the first frame.
        // The second frame runs with it gone.
        Play("", "");
        Assert.Equal(new[] { false, true, true, true }, Enumerable.Range(0, 4).Select(i => Named("Marker " + i).activeSelf));
        Assert.False(Named("Finish").activeSelf);
        Assert.True(Named("Text").GetComponent<SpriteRenderer>().enabled);
    }

    [Fact]
    public void ToolTurnsAroundTheOriginUntilItMatchesTheMount()
    {
        var tool = Named("Turning tool").transform;
        Play("1200");
        Assert.Equal(30, tool.eulerAngles.x, 1);
        var position = tool.position;
        // The tool starts at (2, 3, 0), which is sqrt(4 + 9) = sqrt(13) from the origin, and
        // RotateAround keeps that distance.
        Assert.Equal(Math.Sqrt(13), Math.Sqrt(position.x * position.x + position.y * position.y + position.z * position.z), 3);
    }

    [Fact]
    public void PlayerRules()
    {
        // Space in the air does not jump again.
        Play("space", "5");
        var rising = body.velocity.y;
        Play("space");
        Assert.True(body.velocity.y < rising);
        // A trigger that is no tool is neither taken nor removed.
        Play("90");
        StandAt(15);
        Assert.Empty(Tools());
        Assert.NotNull(GameObject.FindGameObjectWithTag("Screw"));
        // Q with a single tool keeps it.
        StandAt(3);
        Play("q");
        Assert.Equal(new[] { 0 }, Tools());
    }

    [Fact]
    public void WaterPassesThroughWaterAndIsRemovedByAnythingElse()
    {
        StandAt(9);
        // Slow water, sprayed straight up, so each copy overlaps the one before.
        Tool(3).GetComponent<PowerWasher>().pressure = 1;
        // The pixel (750, 500) is straight above the washer's (750, 362.5). Five frames with the
        // button held give five copies.
        Play("mouse 750 500 mouse0 5");
        Assert.Equal(5, Waters());
        Play("60");
        Assert.Equal(0, Waters());
    }

    [Fact]
    public void EAwayFromTheScrewOrNutChangesNothing()
    {
        // StandAt(3) takes the screwdriver and StandAt(6) the wrench, so E is pressed with each
        // tool held but far from the screw at 15 and the nut at 17.
        StandAt(3);
        Play("e");
        Assert.Equal("Screw", Named("Screw").tag);
        Assert.False(Tool(0).GetComponent<AudioSource>().isPlaying);
        StandAt(6);
        Play("e");
        Assert.Equal(Quaternion.identity, Named("Nut").transform.rotation);
    }
}
