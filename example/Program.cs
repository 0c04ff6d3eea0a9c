/*
 * Walks the game as a user would, from the main menu through colour-block mode, a theme and a
 * level to a solved six-piece puzzle, printing what each step leaves behind. Host builds each
 * scene's objects and Engine runs frames over them. A scene change that a script asks for is
 * applied only at the end of a frame, so frames must run after each choice before Host builds the
 * next scene.
 */
using System;
using JigsawPro;
using Push;
using UnityEngine;

// The example: the game from its main menu to a finished puzzle, as a user would go, the host's part done by Host.
public static class Program {

    static void Step(string text) {
        Console.WriteLine("== " + text);
    }

    public static void Main() {
        Step("main menu starts");
        Engine.Reset("menu");
        menu mainMenu = Host.Menu();
        Engine.Frames(3);
        Step("channel: " + Config.sharedConfig.Channel);
        Step("ad flags: native " + AdsInit.showNative + ", banner " + AdsInit.showBanner + ", inter " + AdsInit.showInter);
        // GetChild(0) throws if the menu's scripts have made no push item by now.
        Transform pushItem = PushController.instance.itemParent.transform.GetChild(0);
        Step("push item: " + pushItem.name + " under " + pushItem.parent.name + " at " + pushItem.localPosition);
        Step("version label: " + mainMenu.VersionChannel.text);
        Step("privacy notice shown: " + mainMenu.privacyObj.activeSelf);

        mainMenu.btnHidePrivacy();
        Step("privacy accepted, notice shown: " + mainMenu.privacyObj.activeSelf);

        Step("colour-block mode chosen");
        mainMenu.ChoseNextScene(1);
        Engine.Frames(2);
        Step("scene: " + Host.Scene());
        Host.ThemeSelect().GoLevelSelect(1);
        Engine.Frames(2);
        Step("theme " + Config.sharedConfig.CurrentTheme + " chosen, scene: " + Host.Scene());
        Host.LevelSelect().GoGamePage(1);
        Engine.Frame();
        Step("level " + Config.sharedConfig.CurrentLevel + " chosen, scene: " + Host.Scene());

        int pieces = 6;
        Host.GamePage(pieces);
        Engine.Frame();
        Step("wrong drop: part1 away from its place");
        // The target, Solved(0) plus 400 on x, is (-200, 300, 0), against part1's place at (-600,
        // 300, 0).
        Host.Drag("part1", Host.Solved(0) + new Vector3(400, 0, 0));
        Step("part1 back at " + GameObject.Find("part1").transform.position);
        for (int i = 0; i < pieces; i++) {
            Host.Drag("part" + (i + 1), Host.Solved(i));
            Step("part" + (i + 1) + " placed at " + GameObject.Find("part" + (i + 1)).transform.position + ", finish: " + GamePage.instance.isFinish);
        }
        // GamePage starts the victory animation in an Update after isFinish is set, so frames run
        // before the canvas is counted.
        Engine.Frames(2);
        Step("victory animation: " + GameObject.Find("Canvas").transform.childCount + " clones rising over the canvas");
    }
}
