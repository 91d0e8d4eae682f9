using UnityEngine.UI;
using Xunit;

public class FuelTests
{
    [Fact]
    public void SetTimeShowsMinutesUnderAnHourAndHoursPastIt()
    {
        Game.Load("ingame");
        var text = Game.Get<Text>("gameTimeText");
        OilAdder.GetSington().SetTime(text, 380);
        Assert.Equal("06:20", text.text);
        OilAdder.GetSington().SetTime(text, 3 * 3600 + 5 * 60 + 7);
        Assert.Equal("03:05:07", text.text);
    }
}
