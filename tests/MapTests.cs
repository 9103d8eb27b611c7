/*
 * Checks the map screen and saved progress across separate plays that share one Host and its data
 * folder. Save writes a progress file, and each Play starts the game against it. The asserts read
 * the printed scene, the save file, or both. Save passes a level count, stars per level and a
 * stored marble total to the Host, plus a firstUnlocked flag.
 */
using System.IO;
using System.Linq;
using Xunit;

public class MapTests : System.IDisposable
{
    const string Area1 = "Canvas/ScrollSnapRect/Content/Area1/", Area2 = "Canvas/ScrollSnapRect/Content/Area2/";
    const string Menu = "click Canvas/Menu";
    readonly Host host = new Host();

    /// <summary>
    /// For example, count 2 and stars 2 give 4 earned marbles; a stored total of 7 then gets
    /// recounted, as M1 checks.
    /// </summary>
    void Save(int count, int stars, float total, bool firstUnlocked = false) => host.Save(count, stars, total, firstUnlocked);

    [Fact]
    public void M1_ProgressIsSavedOnQuitAndLoadedAtTheNextStart()
    {
        // Muting and quitting saves progress. The next play finds the tutorial already seen and
        // the volume still at 0.
        host.Play("frames 1", Menu, "frames 1", "click Canvas/MapMenu/Options/Mute", "quit");
        var output = host.Play("frames 1", "show");
        Assert.Null(Host.Line(output, "Canvas/MapMenu/Tutorial"));
        Assert.EndsWith("volume 0", output.TrimEnd());
    }

    [Fact]
    public void M1_AnUnreadableFileGivesFreshProgressAndAWrongTotalIsRecounted()
    {
        // Invalid JSON in the save file leads to fresh progress, so the first-run tutorial shows
        // again.
        File.WriteAllText(Path.Combine(host.Data, "saveFile.dat"), "{not json");
        Assert.NotNull(Host.Line(host.Play("frames 1", "show"), "Canvas/MapMenu/Tutorial"));
        Save(2, 2, 7);
        var output = host.Play("frames 1", "show");
        // A stored total of 7 does not match 2 levels at 2 stars, so it is recounted to 4 and
        // logged.
        Assert.Contains("old count: 7 and new count: 4", output);
        Assert.Contains("Canvas/TotalMarblesTekst \"4 / 15\"", output);
    }

    [Fact]
    public void M2_HousesLightUpByTheAreasFirstLevelAndShowTheirStars()
    {
        // With no progress, House2 is unlit and refuses the press.
        var output = host.Play("frames 1", Menu, Menu, "frames 1", "click " + Area1 + "House2", "show");
        Assert.Contains("it can't be pressed", output);
        Assert.Contains(Area1 + "House2 HouseNoShine (off)", output);
        Save(1, 2, 2);
        output = host.Play("frames 1", "show", "click " + Area1 + "House2", "frames 20", "show");
        // One finished level lights the whole area up to House5, and House1 shows its 2 stars but
        // not a third.
        Assert.Contains(Area1 + "House5 HouseShine", output);
        Assert.NotNull(Host.Line(output, Area1 + "House1/Star2"));
        Assert.Null(Host.Line(output, Area1 + "House1/Star3"));
        Assert.Contains("Canvas/Panel_LevelExplanation/Text \"Level 2", output);
    }

    [Fact]
    public void M3_PrevAndNextPageThroughTheAreasAndLocksStopPresses()
    {
        // With four levels done, Prev on the first page is refused, and two Next presses reach the
        // second area.
        Save(4, 3, 12, firstUnlocked: true);
        var output = host.Play("frames 1", "click Canvas/ScrollButtons/Prev", "click Canvas/ScrollButtons/Next", "frames 1", "show",
            "click Canvas/ScrollButtons/Next", "frames 1", "show");
        Assert.Contains("it can't be pressed", output);
        // On the second page House6 shines, the first area's houses read off, and Next is off at
        // the last area.
        Assert.Contains(Area2 + "House6 HouseShine\n", output);
        Assert.Contains(Area1 + "House1 HouseShine (off)", output);
        Assert.Contains("Canvas/ScrollButtons/Next Next (off)", output);

        // With only three levels done, area 2 stays locked, so House6 sits behind the lock panel
        // and the press finds nothing.
        Save(3, 3, 9);
        output = host.Play("frames 1", "click Canvas/ScrollButtons/Next", "frames 1", "click " + Area2 + "House6", "show");
        Assert.Contains("nothing takes a press there", output);
        Assert.Contains(Area2 + "Panel_Locked/Lock Lock", output);
    }

    [Fact]
    public void M4_TheTutorialShowsOnceAndEachUnlockNoticeOnce()
    {
        // The tutorial shows only on the first play; the second play must not show it.
        Assert.NotNull(Host.Line(host.Play("frames 1", "show"), "Canvas/MapMenu/Tutorial"));
        Assert.Null(Host.Line(host.Play("frames 1", "show"), "Canvas/MapMenu/Tutorial"));
        Save(4, 3, 12);
        var output = host.Play("frames 1", "show", "click Canvas/MapMenu/Unlocks/TapScreen1", "frames 1", "show");
        Assert.Contains("UnlockText \"Trampoline Unlocked!", output);
        // Only text after the last marble line is searched, so the notice must be gone once
        // TapScreen1 is pressed.
        Assert.Null(Host.Line(output.Substring(output.LastIndexOf("Canvas/TotalMarbles")), "Canvas/MapMenu/Unlocks"));
        Assert.Null(Host.Line(host.Play("frames 1", "show"), "Canvas/MapMenu/Unlocks"));
        // At eight levels the second notice, Pickups, comes up instead.
        Save(8, 3, 24, firstUnlocked: true);
        Assert.Contains("UnlockText \"Pickups Unlocked!", host.Play("frames 1", "show"));
    }

    [Fact]
    public void M5_OptionsSetQualityAndMuteAndQuitSaves()
    {
        var output = host.Play("frames 1", Menu, "frames 1", "show", "click Canvas/MapMenu/Options/Low", "show",
            "click Canvas/MapMenu/Options/Medium", "show", "click Canvas/MapMenu/Options/High", "click Canvas/MapMenu/Options/Mute", "show",
            Menu, "frames 1", "show", Menu, "frames 1", "click Canvas/MapMenu/Options/Quit", "show");
        Assert.Null(Host.Line(output, "Canvas/MapMenu/Tutorial"));
        Assert.NotNull(Host.Line(output, "Canvas/MapMenu/Options"));
        // Low, Medium and High with Mute each print one of these quality and volume states.
        foreach (var expected in new[] { "quality 1 (Low), volume 1", "quality 3 (High), volume 1", "quality 5 (Ultra), volume 0" })
            Assert.Contains(expected, output);
        // Once the last state is printed, the Menu press has closed Options. Quit is then the last
        // output, and the mute persists into the next play.
        Assert.DoesNotContain("Canvas/MapMenu/Options", output.Substring(output.IndexOf("quality 5 (Ultra), volume 0")));
        Assert.EndsWith("Quit", output.TrimEnd());
        Assert.EndsWith("volume 0", host.Play("frames 1", "show").TrimEnd());
    }

    [Fact]
    public void M6_TheMarbleCountShowsTheOpenAreasMaximum()
    {
        // The maximum grows by 15 per open area: 0 / 15, then 12 / 30, then 24 / 45.
        Assert.Contains("\"0 / 15\"", host.Play("frames 1", "show"));
        Save(4, 3, 12, firstUnlocked: true);
        Assert.Contains("\"12 / 30\"", host.Play("frames 1", "show"));
        Save(8, 3, 24, firstUnlocked: true);
        Assert.Contains("\"24 / 45\"", host.Play("frames 1", "show"));
    }

    [Fact]
    public void M7_TenCheatPressesGiveTheAreaThreeStarsCountingOnlyTheMissingOnes()
    {
        var cheat = "click " + Area1 + "CheatCode";
        // Nine presses with no progress leave the count at 0 / 15.
        var output = host.Play("frames 1", Menu, Menu, "frames 1", cheat, cheat, cheat, cheat, cheat, cheat, cheat, cheat, cheat, "frames 2", "show");
        Assert.Contains("\"0 / 15\"", output);
        Save(1, 2, 2);
        // With level 1 at 2 stars, ten presses fill the area to 15, not 2 + 15, and open the next
        // area's 15. The cheated records save a best time of 1.
        output = host.Play("frames 1", cheat, cheat, cheat, cheat, cheat, cheat, cheat, cheat, cheat, cheat, "frames 2", "show");
        Assert.Contains("\"15 / 30\"", output);
        Assert.NotNull(Host.Line(output, Area1 + "House5/Star3"));
        Assert.Contains("\"bestTime\":1", File.ReadAllText(Path.Combine(host.Data, "saveFile.dat")));
    }

    [Fact]
    public void M8_EscapeEndsTheProgramFromALevelAndSaves()
    {
        // Escape during a level ends the run, so no later show prints, and the save already holds
        // level 1.
        var output = host.Play(Host.StartLevel1.Concat(new[] { "key Escape", "frames 1", "show" }).ToArray());
        Assert.DoesNotContain("time scale", output);
        Assert.Contains("\"levelId\":1", File.ReadAllText(Path.Combine(host.Data, "saveFile.dat")));
    }

    [Fact]
    public void M9_TheBlurShowsWhileTheTutorialOptionsOrANoticeIsOpen()
    {
        var output = host.Play("frames 1", "show", Menu, "frames 1", "show", Menu, "frames 1", "show");
        // Cutting at "time scale" makes shows[0] the first show's scene, which has the tutorial
        // and blur open. Shows[1] has the options and blur open, and shows[2] has neither.
        var shows = output.Split("time scale");
        Assert.NotNull(Host.Line(shows[0], "Canvas/Blur/BlurArea"));
        Assert.NotNull(Host.Line(shows[1], "Canvas/Blur/BlurArea"));
        Assert.Null(Host.Line(shows[2], "Canvas/Blur/BlurArea"));
        Save(4, 3, 12);
        // A pending unlock notice brings the blur back on its own.
        Assert.NotNull(Host.Line(host.Play("frames 2", "show"), "Canvas/Blur/BlurArea"));
    }

    public void Dispose() => host.Dispose();
}
