/*
 * Plays puzzles through App.Puzzle, which reaches a game page for a mode and piece count, and
 * through Host.CakePage, which builds a cake page from named pieces. Host.Drag moves pieces to
 * positions from Host.Solved. The tests read pieces back by name with GameObject.Find, which
 * returns null once an object is gone. Mode 2 is the classic puzzle and mode 1 the color block
 * one, following the menu's mapping.
 */
using System.Linq;
using JigsawPro;
using UnityEngine;
using Xunit;

public class PuzzleTests {

    /// <summary>
    /// Throws NullReferenceException when no active object has that name.
    /// </summary>
    static Vector3 Position(string name) {
        return GameObject.Find(name).transform.position;
    }

    [Fact]
    public void ClassicPlaysToTheEndAndTheVictoryRises() {
        App.Puzzle(2, 9);
        Vector3 tray = Position("part1");
        // Tray pieces are scaled to 10000/150, about 66.667, which is checked to three decimals.
        Assert.Equal(10000f / 150f, GameObject.Find("part1").transform.localScale.x, 3);

        // A drop 151 right of the solved spot must send the piece back to its tray place at tray
        // scale. The loop below drops 140 right and 140 down and expects an exact snap.
        Host.Drag("part1", Host.Solved(0) + new Vector3(151, 0, 0));
        Assert.Equal(tray, Position("part1"));
        Assert.Equal(10000f / 150f, GameObject.Find("part1").transform.localScale.x, 3);

        for (int i = 0; i < 9; i++) {
            Host.Drag("part" + (i + 1), Host.Solved(i) + new Vector3(140, -140, 0));
            Assert.Equal(Host.Solved(i), Position("part" + (i + 1)));
        }
        Assert.True(GamePage.instance.isFinish);

        Engine.Frames(2);
        Transform canvas = GameObject.Find("Canvas").transform;
        // The victory canvas holds 21 children, all at Screen.height / 2 * 3 in integer
        // arithmetic; for example, 1081 gives 540 * 3 = 1620.
        Assert.Equal(21, canvas.childCount);
        Assert.All(Enumerable.Range(0, 21), i => Assert.Equal(Screen.height / 2 * 3, canvas.GetChild(i).position.y));
    }

    [Fact]
    public void ClassicTrayClosesUpBehindAPlacedPiece() {
        App.Puzzle(2, 6);
        // Tray places are sorted from top to bottom, and first is the piece sitting in the topmost
        // place.
        Vector3[] tray = Enumerable.Range(1, 6).Select(n => Position("part" + n)).OrderByDescending(p => p.y).ToArray();
        string first = Enumerable.Range(1, 6).Select(n => "part" + n).First(n => Position(n).y == tray[0].y);

        // The number after the four-letter prefix is 1-based, so part3 goes to Solved(2).
        Host.Drag(first, Host.Solved(int.Parse(first.Substring(4)) - 1));

        // The five remaining pieces must fill the top five tray places in order, closing the gap
        // left by the placed piece.
        Assert.Equal(tray.Take(5), Enumerable.Range(1, 6).Select(n => "part" + n).Where(n => n != first).Select(Position).OrderByDescending(p => p.y));
    }

    /// <summary>
    /// 16 and 7 cover an even and an odd count; with 7 pieces, the last batch holds a single piece.
    /// </summary>
    [Theory]
    [InlineData(16)]
    [InlineData(7)]
    public void ColorBlockOpensBatchByBatchToTheEnd(int pieces) {
        App.Puzzle(1, pieces);
        Vector3 tray = Position("position");
        // At the start, only the first batch of two is shown, so part3 and character3 are hidden.
        Assert.False(GameObject.Find("part3").GetComponent<SpriteRenderer>().enabled);
        Assert.False(GameObject.Find("character3").GetComponent<SpriteRenderer>().enabled);

        // A piece moved without a drag is not placed, so Retry puts it back on the tray.
        GameObject.Find("part1").transform.position = Host.Solved(9);
        PuzzleModule.Instance.Retry();
        Assert.Equal(tray, Position("part1"));

        for (int i = 0; i < pieces; i++) {
            Host.Drag("part" + (i + 1), Host.Solved(i));
            Assert.Null(GameObject.Find("character" + (i + 1)));
            if (i == 0) {
                // Retry after one placement keeps the placed piece, returns its unplaced partner
                // to the tray and keeps the next batch hidden.
                PuzzleModule.Instance.Retry();
                Assert.Equal(Host.Solved(0), Position("part1"));
                Assert.Equal(tray, Position("part2"));
                Assert.False(GameObject.Find("part3").GetComponent<SpriteRenderer>().enabled);
            }
            // After every second piece a batch opens, so piece i + 2 sits on the tray with its
            // character shown; for example, after part2 (i = 1) part3 opens. The check is skipped
            // after the last piece.
            if (i % 2 == 1 && i + 1 < pieces) {
                Assert.Equal(tray, Position("part" + (i + 2)));
                Assert.True(GameObject.Find("character" + (i + 2)).GetComponent<SpriteRenderer>().enabled);
            }
        }

        Assert.True(GamePage.instance.isFinish);
    }

    [Fact]
    public void CakePiecesFitFreeTargetsEndingTheSame() {
        App.Start("oppo");
        SceneBlocks cake = Host.CakePage("part0101", "part0201", "part0302", "part0402", "part0503");
        Engine.Frame();
        Vector3 tray = Position("model");

        Host.Drag("part0101", Host.Solved(1));
        Assert.Equal(Host.Solved(1), Position("part0101"));
        // Placing part0101 is expected to remove character0201 as well.
        Assert.Null(GameObject.Find("character0201"));
        cake.Retry();
        Assert.Equal(Host.Solved(1), Position("part0101"));
        Assert.Equal(tray, Position("part0201"));
        Assert.False(GameObject.Find("part0302").GetComponent<SpriteRenderer>().enabled);

        // Target 1 is refused once it is taken, and target 2 is refused to part0201, yet target 0
        // accepts it. The first two pieces can therefore swap the first two targets.
        Host.Drag("part0201", Host.Solved(1));
        Assert.Equal(tray, Position("part0201"));
        Host.Drag("part0201", Host.Solved(2));
        Assert.Equal(tray, Position("part0201"));

        Host.Drag("part0201", Host.Solved(0));
        Host.Drag("part0302", Host.Solved(2));
        Host.Drag("part0402", Host.Solved(3));
        // isFinish stays false until the fifth piece is placed.
        Assert.False(CakePage.instance.isFinish);
        Host.Drag("part0503", Host.Solved(4));

        Assert.True(CakePage.instance.isFinish);
        Engine.Frames(2);
        Assert.Equal(21, GameObject.Find("Canvas").transform.childCount);
    }

    [Fact]
    public void GoBackFromAPuzzlePopsAndLoadsLevelSelect() {
        App.Puzzle(2, 6);
        PuzzleModule.Instance.GoBack();
        Engine.Frame();
        Assert.Equal("poppingBubble", App.Sound());
        Assert.Equal("LevelSelect", Host.Scene());

        Host.CakePage("part0101", "part0201");
        Engine.Frame();
        // The button sound is played first, so the popping sound checked below must come from this
        // GoBack call.
        AudioClips.instance.ButtonSFX();
        SceneBlocks.Instance.GoBack();
        Engine.Frame();
        Assert.Equal("poppingBubble", App.Sound());
        Assert.Equal("LevelSelect", Host.Scene());
    }
}
