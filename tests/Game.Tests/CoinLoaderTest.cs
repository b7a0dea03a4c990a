/*
 * Checks that a CoinLoader on a Text label copies the saved "coins" value into the label on each
 * frame, so a later save shows up on the next frame.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CoinLoaderTest : HostTest
{
    [Fact]
    public void ShowsTheSavedCoinsEveryFrame()
    {
        Text label = Make<Text>();
        label.gameObject.AddComponent<CoinLoader>();
        PlayerPrefs.SetInt("coins", 12);
        Host.Frame(0.02f);
        Assert.Equal("12", label.text);
        PlayerPrefs.SetInt("coins", 40);
        Host.Frame(0.02f);
        Assert.Equal("40", label.text);
    }
}
