using JigsawPro;
using UnityEngine;

// The puzzle page: once PuzzleModule has gathered its parts it lays out the first pieces, and on a finish it
// starts the victory animation, once.
public class GamePage : MonoBehaviour {

    public static GamePage instance;

    public SpriteRenderer[] blackParts;
    public Vector3 position;
    public bool isPartFish;
    public bool isFinish;

    private bool laidOut;
    private bool victory;

    void Awake() {
        instance = this;
    }

    void Update() {
        if (!laidOut) {
            laidOut = true;
            LayOut();
        }
        if (isFinish && !victory) {
            victory = true;
            SuccessEfect.instance.VectoryAnima();
        }
    }

    protected virtual void LayOut() {
        if (Config.sharedConfig.GameMode == GameMode.Classic) {
            PuzzleModule.Instance.InitPartsClassicBlock();
        } else {
            ShowFirstBlock();
            PuzzleModule.Instance.InitPartsColorBlock();
        }
    }

    // The silhouettes and their colliders of the first two pieces show, the others wait for their batch.
    protected void ShowFirstBlock() {
        for (int i = 0; i < blackParts.Length; i++) {
            blackParts[i].enabled = i < 2;
            blackParts[i].GetComponent<BoxCollider2D>().enabled = i < 2;
        }
    }
}
