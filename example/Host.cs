using System.Reflection;
using JigsawPro;
using Push;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// The host's part that the Unity scenes and the player would do: builds the objects that each scene's scripts
// look up or bind, and feeds touches and keys frame by frame.
public static class Host {

    static GameObject Make(string name, Vector3 position = default, Transform parent = null) {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent, false);
        go.transform.localPosition = position;
        return go;
    }

    public static string Scene() {
        return SceneManager.GetActiveScene().name;
    }

    static void Camera() {
        Make("Main Camera").AddComponent<Camera>();
    }

    static void PushArea() {
        GameObject parent = new GameObject("PushParent", typeof(RectTransform));
        ((RectTransform)parent.transform).sizeDelta = new Vector2(Screen.width, Screen.height);
        Make("Push").AddComponent<PushController>().itemParent = parent;
    }

    public static menu Menu() {
        Camera();
        if (AudioClips.instance == null) {
            GameObject audio = Make("Audio");
            audio.AddComponent<AudioSource>();
            AudioClips clips = audio.AddComponent<AudioClips>();
            clips.buttonClip = new AudioClip { name = "button" };
            clips.poppingBubbleClip = new AudioClip { name = "poppingBubble" };
            clips.jigsawClips = new[] { new AudioClip { name = "playJigsaw" } };
            AudioSources sources = audio.AddComponent<AudioSources>();
            sources.musicSource = Make("Music", parent: audio.transform).AddComponent<AudioSource>();
            sources.musicSource.Play();
        }
        menu script = Make("Menu").AddComponent<menu>();
        script.privacyObj = Make("Privacy");
        script.privacyObj.SetActive(false);
        script.feedbackObj = Make("Feedback");
        script.feedbackObj.SetActive(false);
        script.VersionChannel = Make("Version").AddComponent<Text>();
        PushArea();
        return script;
    }

    public static MusicGameMainMenu MusicMenu() {
        Camera();
        PushArea();
        return Make("MusicMenu").AddComponent<MusicGameMainMenu>();
    }

    // Themes 3, 5 and 6 are drawn locked: grey, with a lock as their first child.
    public static ThemeSelect ThemeSelect() {
        Camera();
        new GameObject("back", typeof(RectTransform)).transform.localPosition = new Vector3(-860, 480, 0);
        foreach (int theme in new[] { 3, 5, 6 }) {
            GameObject go = Make("Theme" + theme);
            go.AddComponent<Image>().color = new Color(0.5f, 0.5f, 0.5f, 1);
            Make("Lock", parent: go.transform);
        }
        return Make("ThemeSelect").AddComponent<ThemeSelect>();
    }

    public static SelectLevel LevelSelect() {
        Camera();
        return Make("SelectLevel").AddComponent<SelectLevel>();
    }

    // The solved place of piece i: rows of four, farther apart than the drop tolerance.
    public static Vector3 Solved(int i) {
        return new Vector3(-600 + i % 4 * 320, 300 - i / 4 * 320, 0);
    }

    static SpriteRenderer Piece(string name, Vector3 position, Transform parent) {
        GameObject go = Make(name, position, parent);
        go.transform.localScale = new Vector3(100, 100, 1);
        SpriteRenderer renderer = go.AddComponent<SpriteRenderer>();
        renderer.sprite = Sprite.Create(new Texture2D(100, 100), new Rect(0, 0, 100, 100), new Vector2(0.5f, 0.5f));
        go.AddComponent<BoxCollider2D>();
        return renderer;
    }

    // Pieces under the puzzle object, and in colour-block mode a silhouette "character" + number for each.
    public static PuzzleModule GamePage(int pieces) {
        Camera();
        Make("position", new Vector3(600, 300, 0));
        Make("position1", new Vector3(600, 400, 0));
        GameObject puzzle = Make("Puzzle");
        bool colorBlock = Config.sharedConfig.GameMode == GameMode.ColorBlock;
        SpriteRenderer[] blackParts = new SpriteRenderer[colorBlock ? pieces : 0];
        for (int i = 0; i < pieces; i++) {
            Piece("part" + (i + 1), Solved(i), puzzle.transform);
            if (colorBlock)
                blackParts[i] = Piece("character" + (i + 1), Solved(i), null);
        }
        Make("GamePage").AddComponent<GamePage>().blackParts = blackParts;
        Victory();
        return puzzle.AddComponent<PuzzleModule>();
    }

    // Cake layers: pieces whose names end the same fit each other's targets; silhouettes "character" + last four.
    public static SceneBlocks CakePage(params string[] names) {
        Camera();
        Make("model", new Vector3(600, 300, 0));
        Make("model1", new Vector3(600, 0, 0));
        GameObject cake = Make("Cake");
        SpriteRenderer[] blackParts = new SpriteRenderer[names.Length];
        for (int i = 0; i < names.Length; i++) {
            Piece(names[i], Solved(i), cake.transform);
            blackParts[i] = Piece("character" + names[i].Substring(names[i].Length - 4), Solved(i), null);
        }
        Make("CakePage").AddComponent<CakePage>().blackParts = blackParts;
        Victory();
        return cake.AddComponent<SceneBlocks>();
    }

    // SuccessEfect with a blank object for each prefab and effect, and its canvas.
    static void Victory() {
        SuccessEfect effect = Make("SuccessEfect").AddComponent<SuccessEfect>();
        foreach (FieldInfo field in typeof(SuccessEfect).GetFields())
            if (field.FieldType == typeof(GameObject))
                field.SetValue(effect, Make(field.Name));
    }

    static Vector2 ToScreen(Vector3 world) {
        return new Vector2(world.x + Screen.width / 2f, world.y + Screen.height / 2f);
    }

    // A finger on the piece, moved so that the piece (250 px left of the finger) lands on the given place, lifted.
    public static void Drag(string piece, Vector3 to) {
        Input.touches = new[] { new Touch { position = ToScreen(GameObject.Find(piece).transform.position) } };
        Engine.Frame();
        Input.touches = new[] { new Touch { position = ToScreen(to) + new Vector2(250, 0) } };
        Engine.Frame();
        Input.touches = new Touch[0];
        Engine.Frame();
    }

    public static void PressEscape(int frames) {
        Input.keysHeld.Add(KeyCode.Escape);
        Engine.Frames(frames);
        Input.keysHeld.Clear();
        Engine.Frame();
    }
}
