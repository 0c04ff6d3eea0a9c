using System;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using JigsawPro;
using UnityEngine;
using Xunit;

// Tests share static state (Config, PlayerPrefs, the scene): they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// A new start of the app for each test: what a new process would have.
static class App {

    public static string PushServer([CallerFilePath] string file = "") {
        return Path.Combine(Path.GetDirectoryName(file), "..", "stubs", "push-server");
    }

    public static menu Start(string channel, bool pushServer = true) {
        Environment.SetEnvironmentVariable("JIGSAW_CHANNEL", channel);
        Environment.SetEnvironmentVariable("JIGSAW_PUSH_DIR", pushServer ? PushServer() : null);
        Engine.Reset("menu");
        PlayerPrefs.DeleteAll();
        Config.sharedConfig = null;
        typeof(menu).GetField("started", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
        AdsInit.showBanner = AdsInit.showInter = AdsInit.showNative = false;
        AndroidActivity.Calls.Clear();
        Umeng.Analytics.Calls.Clear();
        menu script = Host.Menu();
        Engine.Frames(3);
        return script;
    }

    public static string Sound() {
        return AudioClips.instance.GetComponent<AudioSource>().clip.name;
    }

    // From the menu's mode button through the level select to a puzzle of the given pieces.
    public static void Puzzle(int mode, int pieces) {
        Start("oppo").ChoseNextScene(mode);
        Engine.Frames(2);
        Host.LevelSelect().GoGamePage(1);
        Engine.Frame();
        Host.GamePage(pieces);
        Engine.Frame();
    }
}
