using System.IO;
using Xunit;

public class MapTests : IClassFixture<Host>
{
    [Fact]
    public void Smoke()
    {
        using var host = new Host();
        var output = host.Play("frames 1", "show");
        Assert.Contains("Canvas/TotalMarblesTekst \"0 / 15\"", output);
    }
}
