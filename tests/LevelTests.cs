/*
 * Drives the game through a Host script of frames, clicks, drags, drops and key presses, then
 * checks the text printed by each "show". Each test builds a command list, runs it with Play or
 * PlayLevel1, cuts the output into chunks with Host.Shows, and reads object lines by path with
 * Host.Line or positions with Host.At. The asserts read a chunk's leading digit as the time scale
 * printed with the previous show, and its object lines as the next show's scene. So shows[n] holds
 * show n's scene and show n-1's time scale. Several plays in one test share the same Host and its
 * saved data.
 */
using System.Linq;
using System.IO;
using Xunit;

/// <summary>
/// xUnit builds a new instance for each test, so every test starts with its own Host, and Dispose
/// releases it afterwards.
/// </summary>
public class LevelTests : System.IDisposable
{
    /// <summary>
    /// These are path prefixes for the inventory slots and the finish panel. Item commands append a
    /// slot name, and for drag also the world x and y to move the item to.
    /// </summary>
    const string Slots = "Canvas/HUD/InventoryPanel/", Finished = "Canvas/Panel_Finished/";
    /// <summary>Granny has the key in slot 5 after 50 frames; dropped on the door it opens it.</summary>
    static readonly string[] KeyOnDoor = { "frames 50", "drag " + Slots + "Slot5 8.5 1.5", "drop " + Slots + "Slot5" };
    /// <summary>After the key and bone, a clown behind granny keeps her pacing between it and the door.</summary>
    static readonly string[] Pacing = { "frames 60", "drag " + Slots + "Slot3 4 1", "drop " + Slots + "Slot3", "frames 30" };
    /// <summary>
    /// This one Host is shared by every Play in a test, so progress saved by one play is loaded by
    /// the next.
    /// </summary>
    readonly Host host = new Host();

    [Fact]
    public void L1_ALevelOpensOnItsExplanationAndStartPauseResumeRunIt()
    {
        // The two Menu clicks clear the map's opening overlays so House1 takes the press, and the
        // 45 frames let the level load before the first show.
        var output = host.Play("frames 1", "click Canvas/Menu", "click Canvas/Menu", "frames 1", "click Canvas/ScrollSnapRect/Content/Area1/House1",
            "frames 45", "show", "click Canvas/Panel_LevelExplanation/Start", "frames 1", "show", "click Canvas/HUD/HUDPanel/Pause", "frames 1", "show",
            "click Canvas/Panel_Pause/Resume", "frames 1", "show", "click Canvas/HUD/HUDPanel/Pause", "frames 1", "click Canvas/Panel_Pause/Map", "frames 2", "show");
        var shows = Host.Shows(output);
        // In shows[0] the explanation panel is open with the blur and there is no Pause button
        // yet.
        Assert.Equal("Canvas/Panel_LevelExplanation/Text \"Level 1: help granny \"", Host.Line(shows[0], "Canvas/Panel_LevelExplanation/Text"));
        // This digit is the first show's time scale: 0 with the explanation open, and the timer
        // has not started.
        Assert.StartsWith(" 0, timer 0.00", shows[1]);
        Assert.Null(Host.Line(shows[0], "Canvas/HUD/HUDPanel/Pause"));
        Assert.NotNull(Host.Line(shows[0], "Canvas/Blur/BlurArea"));
        Assert.NotNull(Host.Line(shows[1], "Canvas/HUD/HUDPanel/Pause"));
        Assert.Null(Host.Line(shows[1], "Canvas/Panel_LevelExplanation/Text"));
        // The running level printed 1, and the chunk's scene is the paused one, with the Resume
        // button and blur.
        Assert.StartsWith(" 1,", shows[2]);
        Assert.NotNull(Host.Line(shows[2], "Canvas/Panel_Pause/Resume"));
        Assert.NotNull(Host.Line(shows[2], "Canvas/Blur/BlurArea"));
        // The paused show printed 0, and its chunk's scene is the resumed level, without the pause
        // panel or blur.
        Assert.StartsWith(" 0,", shows[3]);
        Assert.Null(Host.Line(shows[3], "Canvas/Panel_Pause/Resume"));
        Assert.Null(Host.Line(shows[3], "Canvas/Blur/BlurArea"));
        Assert.StartsWith(" 1,", shows[4]);
        // Pressing Map from pause leads back to the map, whose marble total line appears.
        Assert.NotNull(Host.Line(shows[4], "Canvas/TotalMarblesTekst"));
    }

    [Fact]
    public void L2_L8_TheKeyOpensTheDoorAndTheFinishScoresMarblesThatTheMapShows()
    {
        // KeyOnDoor puts the key on the door, then the level runs 150 more frames so Granny can
        // walk through to the finish.
        var output = host.PlayLevel1(KeyOnDoor.Concat(new[] { "frames 2", "show", "frames 150", "show", "click " + Finished + "Map", "frames 2", "show" }).ToArray());
        var shows = Host.Shows(output);
        // With the key dropped on it, neither the door nor the key is left in the scene.
        Assert.Null(Host.Line(shows[0], "Door"));
        Assert.Null(Host.Line(shows[0], "Key"));
        // A finish at 00:03 earns three marbles and becomes the best time, since no record exists
        // yet.
        Assert.NotNull(Host.Line(shows[1], Finished + "Marbles/Marble3"));
        Assert.Contains(Finished + "CurrentTime \"00:03\"", shows[1]);
        Assert.Contains(Finished + "BestTime \"00:03\"", shows[1]);
        Assert.StartsWith(" 0,", shows[2]);
        // Back on the map, House1 shows three stars and House2 lights up, because level 1 is now
        // done.
        Assert.NotNull(Host.Line(shows[2], "Canvas/ScrollSnapRect/Content/Area1/House1/Star3"));
        Assert.Contains("Canvas/ScrollSnapRect/Content/Area1/House2 HouseShine", shows[2]);
        // A fresh Play on the same Host still shows 3 of 15 marbles, so the finish was saved.
        Assert.Contains("\"3 / 15\"", host.Play("frames 1", "show"));
    }

    [Fact]
    public void L2_ASlowerFinishGivesFewerMarblesAndKeepsTheBestTimeAndTotal()
    {
        // This stores a record of one finished level with three stars and a total of 3, and its
        // best time is the 00:02 asserted below.
        host.Save(1, 3, 3);
        // Pacing keeps Granny walking back and forth for 500 frames before the key opens the door,
        // so the finish time runs into double digits.
        var output = host.PlayLevel1(Pacing.Concat(new[] { "frames 500", "drag " + Slots + "Slot5 8.5 1.5", "drop " + Slots + "Slot5", "frames 200", "show",
            "click " + Finished + "Map", "frames 2", "show" }).ToArray());
        var shows = Host.Shows(output);
        Assert.NotNull(Host.Line(shows[0], Finished + "Marbles/Marble2"));
        Assert.Null(Host.Line(shows[0], Finished + "Marbles/Marble3"));
        // The slower run earns only two marbles, but the better saved best time and the three-star
        // total of 3 / 15 both stay.
        Assert.Contains(Finished + "CurrentTime \"00:1", shows[0]);
        Assert.Contains(Finished + "BestTime \"00:02\"", shows[0]);
        Assert.Contains("\"3 / 15\"", shows[1]);
    }

    [Fact]
    public void L3_RetryRestartsAtOnceAndMapLeavesTheGameOver()
    {
        // Left alone, Granny dies within 300 frames (L5 shows how), which brings up the game-over
        // panel twice in this script.
        var output = host.PlayLevel1("frames 300", "show", "click Canvas/Panel_GameOver/Retry", "frames 2", "show",
            "frames 300", "click Canvas/Panel_GameOver/Map", "frames 2", "show");
        var shows = Host.Shows(output);
        Assert.NotNull(Host.Line(shows[0], "Canvas/Panel_GameOver/Retry"));
        Assert.StartsWith(" 0,", shows[1]);
        Assert.Null(Host.Line(shows[1], "Canvas/Panel_GameOver/Retry"));
        // Retry skips the explanation panel and puts Granny back near her start at x = 2, checked
        // to one decimal.
        Assert.Null(Host.Line(shows[1], "Canvas/Panel_LevelExplanation/Start"));
        Assert.Equal(2, Host.At(shows[1], "Granny").x, 1);
        // The 1 is the running level's time scale after Retry, and the timer reads near zero; Map
        // then leaves for the map screen.
        Assert.StartsWith(" 1, timer 0.0", shows[2]);
        Assert.NotNull(Host.Line(shows[2], "Canvas/TotalMarblesTekst"));
    }

    [Fact]
    public void L3_NextOpensTheNextLevelFreshWithItsOwnRecord()
    {
        // This output is searched whole rather than by chunk, so the asserts hold for every show
        // in the run.
        var output = host.PlayLevel1(KeyOnDoor.Concat(new[] { "frames 150", "click " + Finished + "Next", "frames 80", "show", "quit" }).ToArray());
        Assert.Contains("Canvas/Panel_LevelExplanation/Text \"Level 2: help granny reach the finish!\"", output);
        // The finish panel's Next never shows, because the only show comes after Next, in level 2.
        Assert.Null(Host.Line(output, Finished + "Next"));
        Assert.Contains("time scale 0, timer 0.00", output);
        // After quit, the save holds an unfinished record for level 2.
        Assert.Contains("{\"levelId\":2,\"finished\":false", File.ReadAllText(Path.Combine(host.Data, "saveFile.dat")));
    }

    [Fact]
    public void L4_GrannyWalksJumpsOnSpaceAndTurnsOnF()
    {
        // The six shows give positions after walking (0), mid-jump (1), and two 5-frame windows
        // before (2 to 3) and after (4 to 5) the F press.
        var shows = Host.Shows(host.PlayLevel1("frames 20", "show", "key Space", "frames 15", "show", "frames 60", "show", "frames 5", "show",
            "key F", "frames 10", "show", "frames 5", "show"));
        Assert.True(Host.At(shows[0], "Granny").x > 2.5f);
        Assert.True(Host.At(shows[1], "Granny").y > 1.2f);
        float before = Host.At(shows[3], "Granny").x - Host.At(shows[2], "Granny").x, after = Host.At(shows[5], "Granny").x - Host.At(shows[4], "Granny").x;
        // Opposite signs mean her x changed direction. For example, +0.4 then -0.4 gives a
        // negative product.
        Assert.True(before * after < 0, $"{before} then {after}");
        // The key she picks up again leaves her jump check as the stairs come into it: she still hops.
        var hopped = host.PlayLevel1("frames 70", "drag " + Slots + "Slot5 5 0.3", "drop " + Slots + "Slot5", "drag " + Slots + "Slot2 2.5 0.5", "drop " + Slots + "Slot2", "frames 50", "show");
        Assert.True(Host.At(hopped, "Granny").y > 1);
    }

    [Fact]
    public void L4_LeftShiftOrTheRunButtonRunsThenItRechargesAndRefusesPresses()
    {
        // This is a walking baseline at 30 frames. The LeftShift run must end more than 1 unit
        // further.
        float walked = Host.At(host.PlayLevel1("frames 30", "show"), "Granny").x;
        Assert.True(Host.At(host.PlayLevel1("key LeftShift", "frames 30", "show"), "Granny").x > walked + 1);
        // Pacing keeps Granny alive through the 360 frames the Run button needs to drain. After
        // that, a second click must be refused.
        var output = host.PlayLevel1(Pacing.Concat(new[] { "click Canvas/HUD/HUDPanel/Run", "frames 30", "show", "frames 330", "show", "click Canvas/HUD/HUDPanel/Run" }).ToArray());
        var shows = Host.Shows(output);
        // The first chunk must show the bare label. The next must show a fill near 0.0x with the
        // button off, and the output must end with the refusal.
        Assert.Equal("Canvas/HUD/HUDPanel/Run Run", Host.Line(shows[0], "Canvas/HUD/HUDPanel/Run"));
        Assert.Matches(@"Run Run fill 0\.0\d \(off\)", Host.Line(shows[1], "Canvas/HUD/HUDPanel/Run"));
        Assert.EndsWith("it can't be pressed", output.TrimEnd());
    }

    [Fact]
    public void L5_L4_LeftAloneGrannyTurnsAtTheDoorFallsIntoThePitAndTheSpikesEndTheGame()
    {
        var output = host.PlayLevel1("frames 75", "show", "frames 300", "show");
        var shows = Host.Shows(output);
        // After 75 frames she has turned short of the door, which sits near x = 8.5 where
        // KeyOnDoor drops the key.
        Assert.InRange(Host.At(shows[0], "Granny").x, 6, 7.9f);
        // Walking back, she falls below y = -2 into the pit, and the game-over panel follows.
        Assert.True(Host.At(shows[1], "Granny").y < -2);
        Assert.NotNull(Host.Line(shows[1], "Canvas/Panel_GameOver/Retry"));
        Assert.StartsWith(" 0,", shows[2]);
    }

    [Fact]
    public void L6_ABoneDistractsTheDogSoGrannyPassesUnharmed()
    {
        // Slot1's item is the plank that L9 lays at the same spot, letting her cross left. The
        // Slot5 drop lands near the dog.
        var output = host.PlayLevel1("drag " + Slots + "Slot1 -1.5 0.5", "drop " + Slots + "Slot1", "frames 100",
            "drag " + Slots + "Slot5 -4.5 0.5", "drop " + Slots + "Slot5", "frames 200", "show", "frames 50", "show");
        var shows = Host.Shows(output);
        Assert.Contains("Distracted", Host.Line(shows[0], "Dog"));
        // The dog reads Distracted and no Bone object remains, so the Slot5 item was the bone, and
        // Granny gets more than 1 unit past the dog.
        Assert.Null(Host.Line(shows[0], "Bone"));
        Assert.True(Host.At(shows[1], "Granny").x < Host.At(shows[1], "Dog").x - 1);
        Assert.StartsWith(" 1,", shows[2]);
    }

    [Fact]
    public void L6_TheDogPatrolsNapsAndEndsTheGameOnTouchingGranny()
    {
        // Pacing keeps Granny away from the dog while 40 shows, 100 frames apart, sample the dog's
        // x.
        var patrol = Host.Shows(host.PlayLevel1(Pacing.Concat(Enumerable.Repeat(new[] { "frames 100", "show" }, 40).SelectMany(c => c)).ToArray()));
        var xs = patrol.Take(40).Select(s => Host.At(s, "Dog").x).ToList();
        // The dog's patrol spans roughly x = -10 to -4, and at some sample it is asleep.
        Assert.InRange(xs.Max(), -4.2f, -3);
        Assert.InRange(xs.Min(), -10, -8.8f);
        Assert.Contains(patrol, s => Host.Line(s, "Dog").Contains("Sleeping"));
        // With the plank but no bone, she reaches the dog and the game ends left of x = -3.
        var output = host.PlayLevel1("drag " + Slots + "Slot1 -1.5 0.5", "drop " + Slots + "Slot1", "frames 300", "show");
        Assert.NotNull(Host.Line(output, "Canvas/Panel_GameOver/Retry"));
        Assert.True(Host.At(output, "Granny").x < -3);
    }

    [Fact]
    public void L7_DraggedItemsFollowThePointerTurnRedOnSomethingAndDropFreeOrGoBack()
    {
        // The shows come at the start (0), at 60 frames (1), mid-drag over something (2), after
        // that drop (3), mid-drag in open air (4), and 80 frames after the free drop (5).
        var output = host.PlayLevel1("show", "frames 60", "show", "drag " + Slots + "Slot3 5 -0.5", "frames 10", "show", "drop " + Slots + "Slot3", "frames 1", "show",
            "drag " + Slots + "Slot3 2 5", "frames 2", "show", "drop " + Slots + "Slot3", "frames 80", "show");
        var shows = Host.Shows(output);
        Assert.Contains(Slots + "Slot4/Image Trampoline", shows[0]);
        Assert.Null(Host.Line(shows[0], Slots + "Slot5/Image"));
        // By frame 60 the key and bone are in slots 5 and 6.
        Assert.Contains(Slots + "Slot5/Image Key", shows[1]);
        Assert.Contains(Slots + "Slot6/Image Bone", shows[1]);
        // Dragged to y = -0.5 onto something, the clown follows the pointer and turns red.
        Assert.EndsWith("red", Host.Line(shows[2], "Clown"));
        Assert.InRange(Host.At(shows[2], "Clown").y, -1, 0);
        // Dropping it there sends it back to Slot3 instead of into the scene.
        Assert.Null(Host.Line(shows[3], "Clown"));
        Assert.Contains(Slots + "Slot3/Image Clown", shows[3]);
        Assert.DoesNotContain("red", Host.Line(shows[4], "Clown"));
        Assert.InRange(Host.At(shows[4], "Clown").y, 4, 6);
        // Dropped in open air at y = 5, it falls and rests at about y = 0.75, and its slot
        // empties.
        Assert.Equal(0.75f, Host.At(shows[5], "Clown").y, 1);
        Assert.Null(Host.Line(shows[5], Slots + "Slot3/Image"));
    }

    [Fact]
    public void L9_APlankCarriesHerStairsAreClimbedAClownTurnsHerAndTheTrampolineBouncesHer()
    {
        var crossed = host.PlayLevel1("drag " + Slots + "Slot1 -1.5 0.5", "drop " + Slots + "Slot1", "frames 250", "show");
        // The plank settles at y = 0.1, and she ends up left of x = -3.2 above y = 0.5, so she
        // crossed on it rather than falling.
        Assert.Equal(0.1f, Host.At(crossed, "Plank").y, 2);
        Assert.True(Host.At(crossed, "Granny").x < -3.2f && Host.At(crossed, "Granny").y > 0.5f);

        var climbed = Host.Shows(host.PlayLevel1("frames 80", "drag " + Slots + "Slot2 2.5 0.5", "drop " + Slots + "Slot2", "frames 105", "show"));
        // The stairs from Slot2 lift her to about y = 1.1 within 105 frames.
        Assert.Equal(1.1f, Host.At(climbed[0], "Granny").y, 1);

        var turned = Host.Shows(host.PlayLevel1("drag " + Slots + "Slot3 4 1", "drop " + Slots + "Slot3", "frames 30", "show", "frames 10", "show"));
        // The clown at x = 4 turns her before x = 3.3, and she then moves left.
        Assert.True(Host.At(turned[1], "Granny").x < Host.At(turned[0], "Granny").x);
        Assert.True(Host.At(turned[0], "Granny").x < 3.3f);

        var bounced = Host.Shows(host.PlayLevel1("frames 80", "drag " + Slots + "Slot4 4 0.5", "drop " + Slots + "Slot4", "frames 40", "show", "frames 10", "show"));
        // The trampoline at x = 4 throws her above y = 5, and she travels more than 2 units left
        // within those 10 frames.
        Assert.True(Host.At(bounced[1], "Granny").y > 5);
        Assert.True(Host.At(bounced[0], "Granny").x - Host.At(bounced[1], "Granny").x > 2);
    }

    [Fact]
    public void L10_TheCameraFramesGrannyAhead_L11_TheSceneryMoves()
    {
        var shows = Host.Shows(host.PlayLevel1("frames 10", "show", "frames 70", "show", "frames 1500", "show"));
        // A view 16 units tall at 1920 by 1080 is about 28.44 units wide.
        float width = 16 * 1920 / 1080f;
        // Her screen fraction is the offset from the camera divided by width, plus 0.5. For 0.2,
        // she sits about 8.53 units left of the camera's centre.
        Assert.Equal(0.2f, (Host.At(shows[0], "Granny").x - Host.At(shows[0], "Main Camera").x) / width + 0.5f, 2);
        // Later she is framed at 0.8, ahead on the right side.
        Assert.Equal(0.8f, (Host.At(shows[1], "Granny").x - Host.At(shows[1], "Main Camera").x) / width + 0.5f, 2);
        float camera = Host.At(shows[1], "Main Camera").x - Host.At(shows[0], "Main Camera").x;
        // Hills and Trees move against the camera's direction, the cloud drifts left and is past x
        // = 0 by frame 1580, and the water, sun and platform change.
        Assert.True((Host.At(shows[1], "Hills").x - Host.At(shows[0], "Hills").x) * camera < 0);
        Assert.True((Host.At(shows[1], "Trees").x - Host.At(shows[0], "Trees").x) * camera < 0);
        Assert.True(Host.At(shows[1], "Cloud").x < Host.At(shows[0], "Cloud").x);
        Assert.True(Host.At(shows[2], "Cloud").x > 0);
        Assert.NotEqual(Host.At(shows[1], "Water").y, Host.At(shows[0], "Water").y);
        Assert.NotEqual(Host.Line(shows[1], "Sun"), Host.Line(shows[0], "Sun"));
        Assert.NotEqual(Host.At(shows[1], "Platform").x, Host.At(shows[0], "Platform").x);
    }

    public void Dispose() => host.Dispose();
}
