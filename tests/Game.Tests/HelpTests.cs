/*
 * Checks Help: "#FF8000" parses to r 1, g 128/255 and b 0 with the given alpha. Hex case does not
 * change the result, 'z' maps to 15 as 'F' does, and GetNowTime returns Unix seconds.
 */
using UnityEngine;
using Xunit;

public class HelpTests
{
    [Fact]
    public void HexTextBecomesColour()
    {
        Color color = Help.ParseColor("#FF8000", 1, 0.5f);
        Assert.Equal(1f, color.r, 3);
        Assert.Equal(128 / 255f, color.g, 3);
        Assert.Equal(0f, color.b, 3);
        Assert.Equal(0.5f, color.a);
        Assert.Equal(Help.ParseColor("aB12cd", 0, 1f), Help.ParseColor("AB12CD", 0, 1f));
        Assert.Equal(10, Help.HexToDecimal('a'));
        Assert.Equal(15, Help.HexToDecimal('F'));
        Assert.Equal(15, Help.HexToDecimal('z'));
        Assert.InRange(Help.GetNowTime(), System.DateTimeOffset.UtcNow.ToUnixTimeSeconds() - 2, System.DateTimeOffset.UtcNow.ToUnixTimeSeconds());
    }
}
