/*
 * Opens theme select through the menu for a given channel and mode, then checks how themes are
 * locked, where the back button sits, navigation down to the game page, the paid unlock on oppo
 * and the back path. Open waits one frame for the scene load and one after fetching the script. A
 * theme counts as unlocked when the first child of its object is hidden and its image has full
 * red.
 */
using JigsawPro;
using TheNextFlow.UnityPlugins;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ThemeTests {

    static ThemeSelect Open(string channel, int mode) {
        App.Start(channel).ChoseNextScene(mode);
        Engine.Frame();
        ThemeSelect themes = Host.ThemeSelect();
        Engine.Frame();
        return themes;
    }

    /// <summary>
    /// Throws if no active Theme object with that number exists.
    /// </summary>
    static bool Unlocked(int theme) {
        GameObject go = GameObject.Find("Theme" + theme);
        return !go.transform.GetChild(0).gameObject.activeSelf && go.GetComponent<Image>().color.r == 1;
    }

    [Theory]
    [InlineData("vivo", 1, true)]
    [InlineData("oppo", 1, false)]
    [InlineData("vivo", 2, false)]
    public void LockedLookDependsOnChannelAndMode(string channel, int mode, bool unlocked) {
        Open(channel, mode);

        // Both the AND and the OR must equal unlocked, so themes 3, 5 and 6 always share one look:
        // all unlocked on vivo mode 1, and all locked otherwise.
        Assert.Equal(unlocked, Unlocked(3) && Unlocked(5) && Unlocked(6));
        Assert.Equal(unlocked, Unlocked(3) || Unlocked(5) || Unlocked(6));
    }

    [Fact]
    public void WideScreenMovesTheBackButtonDown() {
        // Width is restored in finally, so later tests see 1920 again even if Open throws.
        Screen.width = 2160;
        try {
            Open("oppo", 2);
        } finally {
            Screen.width = 1920;
        }

        Assert.Equal(440, GameObject.Find("back").transform.localPosition.y);
    }

    [Fact]
    public void ChosenThemeLoadsLevelSelectAndLevelLoadsGamePage() {
        Open("oppo", 1).GoLevelSelect(4);
        Engine.Frame();
        Assert.Equal(4, Config.sharedConfig.CurrentTheme);
        Assert.Equal("LevelSelect", Host.Scene());

        Host.LevelSelect().GoGamePage(3);
        Engine.Frame();
        Assert.Equal(3, Config.sharedConfig.CurrentLevel);
        Assert.Equal("GamePage", Host.Scene());

        // Back is expected to reach ThemeSelect, even though mode 1 opened ThemeSelectClassic.
        Host.LevelSelect().GoBack();
        Engine.Frame();
        Assert.Equal("ThemeSelect", Host.Scene());
    }

    [Fact]
    public void OnOppoALockedThemeAsksTheStoreAndStaysLockedUnpaid() {
        ThemeSelect themes = Open("oppo", 1);
        // onAccept is cleared, so the call below uses the callback set by this store prompt and
        // not one left from an earlier test.
        MobileNativePopups.onAccept = null;

        themes.GoLevelSelect(3);
        Engine.Frames(2);
        // Cancel runs before accept; afterwards doPay(60) is the last activity call and IsUnlock
        // is still 0, so the payment request alone unlocks nothing.
        MobileNativePopups.onCancel();
        MobileNativePopups.onAccept();
        Engine.Frame();

        Assert.Equal("doPay(60)", AndroidActivity.Calls[^1]);
        Assert.Equal(0, PlayerPrefs.GetInt("IsUnlock"));
        Assert.False(Unlocked(3));
        Assert.Equal("ThemeSelectClassic", Host.Scene());

        // UnlockTheme stores IsUnlock as 1 and unlocks all three themes, so choosing theme 3 now
        // loads LevelSelect.
        themes.UnlockTheme();
        Assert.Equal(1, PlayerPrefs.GetInt("IsUnlock"));
        Assert.True(Unlocked(3) && Unlocked(5) && Unlocked(6));
        themes.GoLevelSelect(3);
        Engine.Frame();
        Assert.Equal("LevelSelect", Host.Scene());
    }

    [Fact]
    public void BackShowsInterstitialAndEndsTheModesPage() {
        Open("oppo", 2).GoBack();
        Engine.Frame();

        // Back is expected to show an interstitial, load Menu and record PageEnd(GameClassic) as
        // the last analytics call.
        Assert.Equal("ShowInter(1)", AndroidActivity.Calls[^1]);
        Assert.Equal("Menu", Host.Scene());
        Assert.Equal("PageEnd(GameClassic)", Umeng.Analytics.Calls[^1]);
    }
}
