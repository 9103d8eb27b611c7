using System.Linq;
using System.IO;
using Xunit;

public class LevelTests : System.IDisposable
{
    const string Slots = "Canvas/HUD/InventoryPanel/", Finished = "Canvas/Panel_Finished/";
    /// <summary>Granny has the key in slot 5 after 50 frames; dropped on the door it opens it.</summary>
    static readonly string[] KeyOnDoor = { "frames 50", "drag " + Slots + "Slot5 8.5 1.5", "drop " + Slots + "Slot5" };
    readonly Host host = new Host();

    [Fact]
    public void L1_ALevelOpensOnItsExplanationAndStartPauseResumeRunIt()
    {
        var output = host.Play("frames 1", "click Canvas/Menu", "click Canvas/Menu", "frames 1", "click Canvas/ScrollSnapRect/Content/Area1/House1",
            "frames 45", "show", "click Canvas/Panel_LevelExplanation/Start", "frames 1", "show", "click Canvas/HUD/HUDPanel/Pause", "frames 1", "show",
            "click Canvas/Panel_Pause/Resume", "frames 1", "show");
        var shows = Host.Shows(output);
        Assert.Contains("Canvas/Panel_LevelExplanation/Text \"Level 1: help granny reach the finish!\"", shows[0]);
        Assert.StartsWith(" 0, timer 0.00", shows[1]);
        Assert.Null(Host.Line(shows[0], "Canvas/HUD/HUDPanel/Pause"));
        Assert.NotNull(Host.Line(shows[0], "Canvas/Blur/BlurArea"));
        Assert.NotNull(Host.Line(shows[1], "Canvas/HUD/HUDPanel/Pause"));
        Assert.Null(Host.Line(shows[1], "Canvas/Panel_LevelExplanation/Text"));
        Assert.StartsWith(" 1,", shows[2]);
        Assert.NotNull(Host.Line(shows[2], "Canvas/Panel_Pause/Resume"));
        Assert.NotNull(Host.Line(shows[2], "Canvas/Blur/BlurArea"));
        Assert.StartsWith(" 0,", shows[3]);
        Assert.Null(Host.Line(shows[3], "Canvas/Panel_Pause/Resume"));
        Assert.Null(Host.Line(shows[3], "Canvas/Blur/BlurArea"));
        Assert.StartsWith(" 1,", shows[4]);
    }

    [Fact]
    public void L2_L8_TheKeyOpensTheDoorAndTheFinishScoresMarblesThatTheMapShows()
    {
        var output = host.PlayLevel1(KeyOnDoor.Concat(new[] { "frames 2", "show", "frames 150", "show", "click " + Finished + "Map", "frames 2", "show" }).ToArray());
        var shows = Host.Shows(output);
        Assert.Null(Host.Line(shows[0], "Door"));
        Assert.Null(Host.Line(shows[0], "Key"));
        Assert.NotNull(Host.Line(shows[1], Finished + "Marbles/Marble3"));
        Assert.Contains(Finished + "CurrentTime \"00:03\"", shows[1]);
        Assert.Contains(Finished + "BestTime \"00:03\"", shows[1]);
        Assert.StartsWith(" 0,", shows[2]);
        Assert.NotNull(Host.Line(shows[2], "Canvas/ScrollSnapRect/Content/Area1/House1/Star3"));
        Assert.Contains("Canvas/ScrollSnapRect/Content/Area1/House2 HouseShine", shows[2]);
        Assert.Contains("\"3 / 15\"", host.Play("frames 1", "show"));
    }

    public void Dispose() => host.Dispose();
}
