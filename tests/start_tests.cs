using Xunit;

/// <summary>
/// Job 1: Home opens on the map; a first run shows the tutorial, a finished tutorial the welcome gift.
/// </summary>
public class start_tests
{
    [Fact]
    public void home_opens_on_map_with_tutorial_then_welcome_gift()
    {
        test_host.start();
        Assert.True(test_host.shown("home/map"));
        Assert.False(test_host.shown("home/vehicle"));
        Assert.Equal("LEVEL 0", test_host.text("header/level_txt"));
        Assert.True(test_host.shown("tutorial"));
        Assert.False(test_host.shown("first_bonus_GUI"));

        test_host.start(("tutorial show", 1));
        Assert.True(test_host.shown("home/map"));
        Assert.False(test_host.shown("tutorial"));
        Assert.Equal("WELCOME GIFT", test_host.text("first_bonus_GUI/title"));
    }
}
