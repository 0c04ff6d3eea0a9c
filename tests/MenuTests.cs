/*
 * Checks the main menu through App.Start, which resets the scene, PlayerPrefs, Config, the ad
 * flags and the recorded call lists before each test. Each test then reads back what the menu left
 * behind: ad flags, UI text, the loaded scene and the calls recorded on AndroidActivity and
 * Umeng.Analytics. Because every test begins from that reset, no test depends on another's
 * leftovers. Assertions on the last recorded call use index ^1, so a step that appends another
 * call after the expected one breaks them.
 */
using System;
using System.IO;
using JigsawPro;
using Push;
using UnityEngine;
using Xunit;

public class MenuTests {

    [Fact]
    public void MainMenuStartsOnOppoWithItsAdFlagsPushItemAndVersion() {
        // With the push stub present, oppo is expected to end with native and interstitial ads on
        // and the banner off.
        menu script = App.Start("oppo");

        Assert.Equal("oppo_" + Application.version, script.VersionChannel.text);
        Assert.Equal("PushItem", PushController.instance.itemParent.transform.GetChild(0).name);
        Assert.True(AdsInit.showNative);
        Assert.False(AdsInit.showBanner);
        Assert.True(AdsInit.showInter);
        Assert.Contains("Start(oppo)", Umeng.Analytics.Calls);
        // Assert.Equal compares the sequences element by element, so an extra, missing or
        // reordered activity call fails the test.
        Assert.Equal(new[] { "GetChannel()", "InitInter(1)", "InitNativeAd(1)" }, AndroidActivity.Calls);
    }

    /// <summary>
    /// Each row gives a channel and the native, banner and interstitial flags it should end with;
    /// for example, redmi leaves native off and turns banner and interstitial on.
    /// </summary>
    [Theory]
    [InlineData("Honor", true, true, false)]
    [InlineData("redmi", false, true, true)]
    [InlineData("reno", true, false, true)]
    public void ChannelReadsItsGroupsAdFlags(string channel, bool native, bool banner, bool inter) {
        App.Start(channel);

        Assert.Equal(new[] { native, banner, inter }, new[] { AdsInit.showNative, AdsInit.showBanner, AdsInit.showInter });
    }

    [Fact]
    public void WithoutPushServerTheFailureIsLoggedAndAdsStayOff() {
        // Console output is captured and then restored in finally, so later tests keep their
        // console even if Start throws.
        StringWriter log = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(log);
        try {
            App.Start("huawei", pushServer: false);
        } finally {
            Console.SetOut(console);
        }

        // The expected text is the failure message logged when the ad data cannot be read; all
        // three flags then stay off, and only the channel query reaches the activity.
        Assert.Contains("读取ADJSON失败", log.ToString());
        Assert.False(AdsInit.showNative || AdsInit.showBanner || AdsInit.showInter);
        Assert.Equal(new[] { "GetChannel()" }, AndroidActivity.Calls);
    }

    [Fact]
    public void PrivacyIsAcceptedOnceAndFeedbackOpensAndCloses() {
        menu script = App.Start("oppo");
        Assert.True(script.privacyObj.activeSelf);

        script.btnHidePrivacy();
        Assert.False(script.privacyObj.activeSelf);
        // Reloading the menu this way keeps PlayerPrefs, so the acceptance stored by
        // btnHidePrivacy is what keeps the panel hidden on the second load.
        Engine.Reset("menu");
        script = Host.Menu();
        Engine.Frames(2);
        Assert.False(script.privacyObj.activeSelf);

        script.btnShowPrivacy();
        Assert.True(script.privacyObj.activeSelf);
        script.btnShowFeedbackObj();
        Assert.True(script.feedbackObj.activeSelf);
        script.btnHideFeedbackObj();
        Assert.False(script.feedbackObj.activeSelf);
    }

    [Theory]
    [InlineData("ShowPaint", "SelectAlbum", "GamePaint", false)]
    [InlineData("ShowMusic", "MusicGameMainMenu", "GameMusic", false)]
    [InlineData("ShowSongs", "Piano", "GamePianoSong", true)]
    [InlineData("ShowSounds", "SoundsMenu", "GameSounds", true)]
    public void MenuButtonsLoadTheirScene(string button, string scene, string page, bool pausesMusic) {
        menu script = App.Start("oppo");

        // Buttons are looked up by name, so a renamed menu method makes GetMethod return null and
        // the Invoke call throw NullReferenceException.
        typeof(menu).GetMethod(button).Invoke(script, null);
        Assert.Equal("button", App.Sound());
        Engine.Frame();

        Assert.Equal(scene, Host.Scene());
        Assert.Equal("PageBegin(" + page + ")", Umeng.Analytics.Calls[^1]);
        // The music is expected to stop only for the ShowSongs and ShowSounds rows, and to keep
        // playing for ShowPaint and ShowMusic.
        Assert.Equal(pausesMusic, !AudioSources.instance.MusicAudioSource().isPlaying);
        // Only ShowSongs is expected to leave isTypePiano true.
        Assert.Equal(button == "ShowSongs", menu.isTypePiano);
    }

    /// <summary>
    /// Odd modes 1 and 3 are expected to give ColorBlock with ThemeSelectClassic, and even modes 2
    /// and 4 to give Classic with ThemeSelect; selectMode keeps the raw number.
    /// </summary>
    [Theory]
    [InlineData(1, GameMode.ColorBlock, "ThemeSelectClassic", "GameColorBlock")]
    [InlineData(2, GameMode.Classic, "ThemeSelect", "GameClassic")]
    [InlineData(3, GameMode.ColorBlock, "ThemeSelectClassic", "GameColorBlock")]
    [InlineData(4, GameMode.Classic, "ThemeSelect", "GameClassic")]
    public void ChosenModeLoadsItsThemeSelect(int play, GameMode mode, string scene, string page) {
        App.Start("oppo").ChoseNextScene(play);
        Engine.Frame();

        Assert.Equal(mode, Config.sharedConfig.GameMode);
        Assert.Equal(play, menu.selectMode);
        Assert.Equal(scene, Host.Scene());
        Assert.Equal("PageBegin(" + page + ")", Umeng.Analytics.Calls[^1]);
    }

    [Fact]
    public void CrossPromotionAndEscapeReachTheActivity() {
        menu script = App.Start("oppo");
        // Startup calls are cleared, so the list holds only the calls made by this test.
        AndroidActivity.Calls.Clear();

        script.DownloadLLK();
        script.DownloadPopStar();
        Host.PressEscape(3);
        // Each escape press, whatever its argument, is expected to record exactly one DoExit(1).
        Host.PressEscape(1);

        // Only the last two analytics entries are compared, since Start has already recorded
        // earlier ones.
        Assert.Equal(new[] { "Event(LLK)", "Event(PopStar)" }, Umeng.Analytics.Calls.GetRange(Umeng.Analytics.Calls.Count - 2, 2));
        Assert.Equal(new[] { "GoLLK(1)", "GoPopStar(1)", "DoExit(1)", "DoExit(1)" }, AndroidActivity.Calls);
    }

    [Fact]
    public void AdCallsReachTheActivityOnlyWhereTheirFlagIsOn() {
        // With no push stub, all flags start off, so the first pass of seven calls must add
        // nothing after GetChannel(). The second pass, with every flag on, adds one activity call
        // per ad call, in order.
        App.Start("oppo", pushServer: false);
        Action[] adCalls = { AdsInit.InitBanner, AdsInit.CloseBanner, AdsInit.InitInter, AdsInit.ShowInter, AdsInit.InitNativeAds, AdsInit.ShowNativeAds, AdsInit.HideNativeAds };
        Array.ForEach(adCalls, call => call());
        AdsInit.showBanner = AdsInit.showInter = AdsInit.showNative = true;
        Array.ForEach(adCalls, call => call());

        Assert.Equal(new[] { "GetChannel()", "AddBannerAds(1)", "DestoryAds(1)", "InitInter(1)", "ShowInter(1)", "InitNativeAd(1)", "ShowNativeAd(1)", "HideNativeAd(1)" }, AndroidActivity.Calls);
    }

    [Fact]
    public void MusicMenuOpensEachInstrumentAndGoesBack() {
        App.Start("xiaomi").ShowMusic();
        Engine.Frame();
        MusicGameMainMenu music = Host.MusicMenu();
        Engine.Frame();
        Assert.Equal("AddBannerAds(1)", AndroidActivity.Calls[^1]);
        Assert.Equal("PushItem", PushController.instance.itemParent.transform.GetChild(0).name);

        foreach (string instrument in new[] { "Piano", "Xylophone", "Drum" }) {
            // The music is restarted before each instrument, so the isPlaying check shows that
            // opening that instrument stopped it.
            AudioSources.instance.MusicAudioSource().Play();
            typeof(MusicGameMainMenu).GetMethod("Go" + instrument).Invoke(music, null);
            Engine.Frame();
            Assert.Equal(instrument, Host.Scene(), ignoreCase: true);
            Assert.False(AudioSources.instance.MusicAudioSource().isPlaying);
            // A new music menu script is fetched for the next round, because the previous one
            // belonged to the scene that was just left.
            music = Host.MusicMenu();
            Engine.Frame();
        }

        Host.PressEscape(2);
        Assert.Equal("menu", Host.Scene());
        Assert.Equal("button", App.Sound());
    }
}
