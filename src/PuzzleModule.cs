/*
 * Runs a drag-and-drop jigsaw on the sprite children of this object, in one of two modes read from
 * Config.sharedConfig.GameMode: Classic lays every piece out shuffled in one column, while
 * ColorBlock hands pieces out in small batches. Start records each child's solved position, scale
 * and rotation, and one of the two Init methods must then lay the pieces out and save each piece's
 * tray pose. Update turns touch or mouse input into picking up, dragging and releasing a piece. A
 * piece released close enough to its solved position snaps home, and the unplaced pieces slide
 * back into the tray. Placed pieces are tracked by name in the static partList, which CheckFinish
 * compares with a piece count every frame to end the puzzle or open the next ColorBlock batch.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;
using JigsawPro;

public class PuzzleModule : MonoBehaviour
{
    /// <summary>
    /// Set to the newest instance in Start, so other code reaches the running puzzle through it.
    /// </summary>
    public static PuzzleModule Instance;

    /// <summary>
    /// Names of pieces already snapped home. Because it is static it outlives the scene, which is
    /// why Start clears it. Update refuses to pick up any piece named here, and CheckFinish counts
    /// it to decide when a puzzle or batch is done.
    /// </summary>
    private static List<string> partList = new List<string>();
    private static List<Vector3> partPosition = new List<Vector3>();


    /// <summary>
    /// Tray pose of each piece as laid out by an Init method. Classic mode indexes these by piece.
    /// ColorBlock mode indexes positions by tray slot and rotations and scales by batch offset.
    /// </summary>
    private Vector3[] PartsInitPostions;
    private Vector3[] PartsInitRotations;
    private Vector3[] PartsInitScales;
    /// <summary>
    /// Solved pose of each piece, recorded in Start before any layout. A released piece snaps to
    /// PartsPositions, and a picked-up piece tweens back to the solved scale and rotation.
    /// </summary>
    private Vector3[] PartsPositions;
    private Vector3[] PartsScales;
    private Vector3[] PartsRotations;

    /// <summary>
    /// Every SpriteRenderer under this object, in child order; an index into it is the piece index
    /// used by all the arrays above.
    /// </summary>
    private SpriteRenderer[] Parts;

    /// <summary>
    /// Which entry of blocksArray is the current ColorBlock batch; it only advances, in
    /// CheckFinish.
    /// </summary>
    private int blocks;
    /// <summary>
    /// Size of each ColorBlock batch. CheckFinish may shrink the last used entry so that the
    /// batches add up to exactly the piece count.
    /// </summary>
    private int[] blocksArray = { 2, 2, 2, 2, 2, 2, 2, 2 };
    /// <summary>
    /// Pieces handed out so far in ColorBlock mode, counting the current batch, so the batch spans
    /// piece indexes currentBlocks - blocksArray[blocks] through currentBlocks - 1.
    /// </summary>
    private int currentBlocks = 2;

    private int nParts;
    /// <summary>
    /// Classic mode's shuffled order: randomOrder[i] is the piece laid i-th in the column.
    /// </summary>
    private int[] randomOrder;

    /// <summary>
    /// Escape state from the previous frame, so the first frame of a press can be told apart from a
    /// held key.
    /// </summary>
    private bool lastBackKey = false;

    /// <summary>
    /// Touch count from the previous frame. Zero means the pointer was up, which lets Update tell a
    /// new press from a drag or a release.
    /// </summary>
    private int lastTouchCount = 0;

    private bool isDraging = false;
    private GameObject DragingPart;
    private int DragingPartIndex = 0;
    /// <summary>
    /// Largest distance in world units, on each axis separately, between a released piece and its
    /// solved position that still counts as placed.
    /// </summary>
    private float tolerance = 150f;
    /// <summary>
    /// Running tray slot used when Update slides the remaining pieces back; it is reset before each
    /// use.
    /// </summary>
    private int index;
    /// <summary>
    /// First piece index of the current ColorBlock batch, set by InitPartsColorBlock.
    /// </summary>
    private int colorIndex;

    /// <summary>
    /// The Init methods read the Parts and nParts set here, so they must run after Start.
    /// </summary>
    void Start()
    {
        Instance = this;

        partList.Clear();

        // save part pos rot scale
        Parts = gameObject.GetComponentsInChildren<SpriteRenderer>();
        nParts = Parts.Length;

        PartsPositions = new Vector3[nParts];
        PartsScales = new Vector3[nParts];
        PartsRotations = new Vector3[nParts];

        for (int i = 0; i < nParts; i++)
        {
            int j = i + 1;
            // save all parts' original transport
            PartsPositions[i] = Parts[i].gameObject.transform.position;
            PartsScales[i] = Parts[i].gameObject.transform.localScale;
            PartsRotations[i] = Parts[i].gameObject.transform.eulerAngles;
            // In ColorBlock mode every piece starts hidden and unclickable, and
            // InitPartsColorBlock later shows only the current batch. The collider is looked up by
            // the name part plus i + 1.
            if (Config.sharedConfig.GameMode == GameMode.ColorBlock)
            {
                GameObject.Find("part" + j).GetComponent<BoxCollider2D>().enabled = false;
                Parts[i].enabled = false;
            }
        }
    }

    /// <summary>
    /// Lays out the current ColorBlock batch as a vertical tray column, sized to fit, and records
    /// each piece's tray pose. CheckFinish calls it for each new batch, and Retry calls it again
    /// for the same batch.
    /// </summary>
    public void InitPartsColorBlock()
    {
        // With the first batch, currentBlocks 2 minus blocksArray[0] 2 gives colorIndex 0. After
        // CheckFinish opens the second batch, 4 - 2 gives 2.
        colorIndex = currentBlocks - blocksArray[blocks];
        float maxPixels = 42750f;
        int indexOffset = 0;
        float percent = 0f;

        // Init arrays are sized for this batch only and indexed from zero, unlike classic mode,
        // which indexes by piece; positions are indexed by tray slot, as the tray closes up.
        PartsInitPostions = new Vector3[blocksArray[blocks]];
        PartsInitScales = new Vector3[blocksArray[blocks]];
        PartsInitRotations = new Vector3[blocksArray[blocks]];

        int slot = 0;

        for (int i = 0; i < blocksArray[blocks]; i++)
        {
            // The batch starts at its first piece, colorIndex, so pieces are handed out in child
            // order; a piece of it already placed (before a Retry) keeps its place.
            int index = colorIndex + i;
            int j = index + 1;
            if (partList.Contains(Parts[index].name))
                continue;

            float partSize = 0;
            // Pieces turned by 90 or 270 degrees lie along their height, so height is used as the size.
            if (Mathf.Round(Parts[index].transform.rotation.eulerAngles.z) % 180 == 90)
            {
                partSize = Parts[index].sprite.rect.height;
            }
            else
            {
                partSize = Parts[index].sprite.rect.width;
            }
            // The default scale brings pieces toward a common drawn size: a 250-pixel piece gets
            // 42750 / 1000 = 42.75. The theme and level branches below replace this for chosen
            // size ranges, and sizes that fall in none of them keep the default.
            percent = maxPixels / (partSize * 4);
            
            if (Config.sharedConfig.CurrentTheme == 1)
            {
                if (Config.sharedConfig.CurrentLevel == 5 || Config.sharedConfig.CurrentLevel == 8)
                {
                    if (partSize > 120 && partSize < 250)
                    {
                        percent = 50;
                    }
                    else if (partSize < 60)
                    {
                        percent = 100;
                    }
                }
            }
            else if (Config.sharedConfig.CurrentTheme == 2 &&
                (Config.sharedConfig.CurrentLevel == 3 || Config.sharedConfig.CurrentLevel == 5 || Config.sharedConfig.CurrentLevel == 6 || Config.sharedConfig.CurrentLevel == 7 || Config.sharedConfig.CurrentLevel == 9))
            {
                if (partSize >= 400f)
                {
                    percent = 40;
                }
            }
            else if (Config.sharedConfig.CurrentTheme == 3 && Config.sharedConfig.CurrentLevel == 2)
            {
                if(partSize >= 500f)
                {
                    percent = 30;
                }
                else if (partSize >= 400f)
                {
                    percent = 40;
                }
            }
            else if (Config.sharedConfig.CurrentTheme == 5 &&
                (Config.sharedConfig.CurrentLevel <= 2 || (Config.sharedConfig.CurrentLevel >= 6 && Config.sharedConfig.CurrentLevel <= 8)))
            {
                if (partSize >= 400f)
                {
                    percent = 30;
                }
                else if (partSize > 230)
                {
                    percent = 40;
                }
            }
            else if (Config.sharedConfig.CurrentTheme == 6)
            {
                if (partSize >= 500f)
                {
                    percent = 60;
                }
                else if (partSize > 300f)
                {
                    percent = 80;
                }
                else if (partSize > 200f)
                {
                    percent = 100;
                }
                else if (partSize > 150f)
                {
                    percent = 120;
                }
                else if (partSize > 90f)
                {
                    percent = 150;
                }
                else
                {
                    percent = 200;
                }
            }
            else if (Config.sharedConfig.CurrentTheme == 4)
            {
                if (Config.sharedConfig.CurrentLevel == 5 || Config.sharedConfig.CurrentLevel == 10)
                {
                    if (partSize >= 500f)
                    {
                        percent = 60;
                    }
                    else if (partSize > 100 && partSize < 300)
                    {
                        percent = 120;
                    }
                }
            }
            else if (Config.sharedConfig.CurrentTheme == 7)
            {
                if (Config.sharedConfig.CurrentLevel == 4 || Config.sharedConfig.CurrentLevel == 7)
                {
                    if (partSize >= 400f)
                    {
                        percent = 70;
                    }
                    else if (partSize > 300 && partSize < 400)
                    {
                        percent = 90;
                    }
                    else if (partSize > 100)
                    {
                        percent = 120;
                    }
                }
            }
            else if (Config.sharedConfig.CurrentTheme != 1 &&
                Config.sharedConfig.CurrentTheme != 7 &&
                Config.sharedConfig.CurrentTheme != 6 &&
                Config.sharedConfig.CurrentTheme != 4)
            {
                // This branch is reached by themes 2, 3 and 5 on levels not matched above, and by
                // any other theme number. Pieces of 100 pixels or less keep the default scale.
                if (partSize >= 700f)
                {
                    percent = 40;
                }
                else if (partSize >= 600f)
                {
                    percent = 50;
                }
                else if (partSize >= 500f)
                {
                    percent = 60;
                }
                else if(partSize >= 300f)
                {
                    percent = 80;
                }
                else if (200 < partSize)
                {
                    percent = 90;
                }
                else if (100 < partSize)
                {
                    percent = 110;
                }
            }

            // set active per level
            GameObject.Find("part" + j).GetComponent<BoxCollider2D>().enabled = true;
            // Enabling the renderer together with the collider found by name makes the piece both
            // visible and hittable by Update's raycast.
            Parts[index].enabled = true;

            // give new random position, rotation and scale (smaller in size)
            if (slot == 0)
            {
                // The first piece of a batch left to place goes at the "position" marker; each later
                // one sits 500 units below the one before it.
                Parts[index].transform.position = new Vector3(GameObject.Find("position").transform.position.x,
                                                               GameObject.Find("position").transform.position.y);
            }
            else
            {
                // Anchors on the piece just before this one in child order, so the batch stacks
                // downward from the marker.
                indexOffset = index - 1;
                Parts[index].transform.position = new Vector3(Parts[indexOffset].transform.position.x, Parts[indexOffset].transform.position.y - 500f);
            }
            Parts[index].transform.localScale = new Vector3(percent, percent, 1);

            // slot advances only for pieces actually laid out. Rotation and scale are stored under
            // i, the batch offset, which Update recovers as DragingPartIndex - colorIndex.
            PartsInitPostions[slot++] = Parts[index].transform.position;
            PartsInitRotations[i] = Parts[index].transform.localRotation.eulerAngles;
            PartsInitScales[i] = Parts[index].transform.localScale;
        }
    }

    /// <summary>
    /// Lays out every piece in random order as a column under the position1 marker, and records
    /// each piece's tray pose by piece index. Clearing partList makes every piece start unplaced.
    /// </summary>
    public void InitPartsClassicBlock()
    {
        if (partList != null)
            partList.Clear();

        PartsInitPostions = new Vector3[nParts];
        PartsInitScales = new Vector3[nParts];
        PartsInitRotations = new Vector3[nParts];

        float maxPixels = 10000f;

        // Shuffles by giving each piece a random key from 1 to 9999, then bubble-sorting the keys
        // into descending order while swapping randomOrder alongside. Equal keys keep their
        // relative order.
        randomOrder = new int[nParts];
        int[] randomNum = new int[nParts];
        for (int i = 0; i < nParts; i++)
        {
            randomOrder[i] = i;
            randomNum[i] = UnityEngine.Random.Range(1, 10000);
        }

        for (int i = 0; i < nParts; i++)
        {
            for (int j = 0; j < (nParts - 1); j++)
            {
                if (randomNum[j] < randomNum[j + 1])
                {
                    int tempNum = randomNum[j];
                    randomNum[j] = randomNum[j + 1];
                    randomNum[j + 1] = tempNum;

                    tempNum = randomOrder[j];
                    randomOrder[j] = randomOrder[j + 1];
                    randomOrder[j + 1] = tempNum;
                }
            }
        }

        int indexOffset = 0;
        
        float percent = 0f;
        int initPosYOffset;
        // Scale and spacing depend on piece count. 16 pieces get 10000 / 101, about 99, with a
        // 200-unit gap. 9 get about 66.7 and 150. 6 get 50 and 70. Any other count gets 40 and 70.
        if (Parts.Length == 16)
        {
            percent = maxPixels / 101.0f;
            initPosYOffset = 200;
        }
        else if (Parts.Length == 9)
        {
            percent = maxPixels / 150.0f;
            initPosYOffset = 150;
        }
        else if (Parts.Length == 6)
        {
            percent = maxPixels / 200.0f;
            initPosYOffset = 70;
        }
        else
        {
            percent = maxPixels / 250.0f;
            initPosYOffset = 70;
        }

        for (int i = 0; i < Parts.Length; i++)
        {
            int index = randomOrder[i];

            // give position with order (parts will pile one by one, not all random)
            if (i == 0)
            {
                Parts[index].transform.position = new Vector3(GameObject.Find("position1").transform.position.x,
                                                               GameObject.Find("position1").transform.position.y - 100f);
            }
            else
            {
                // Each piece hangs below the previously laid one by its own texture height plus
                // the gap, so the column follows the shuffled order.
                indexOffset = randomOrder[i - 1];
                Parts[index].transform.position = new Vector3(Parts[indexOffset].transform.position.x,
                    Parts[indexOffset].transform.position.y - Parts[index].sprite.texture.height - initPosYOffset);
            }

            // give new position, rotation and scale (smaller in size)
            Parts[index].transform.localScale = new Vector3(percent, percent, 1);

            // Stored under the piece's own index, which Update's slide-back loop reaches through
            // randomOrder.
            PartsInitPostions[index] = Parts[index].transform.position;
            PartsInitRotations[index] = Parts[index].transform.localRotation.eulerAngles;
            PartsInitScales[index] = Parts[index].transform.localScale;
        }
    }

    /// <summary>
    /// Each frame filters the back key, reads one pointer, handles a press, drag or release, then
    /// checks for completion.
    /// </summary>
    void Update()
    {
        // for android back key
        if (Input.GetKey(KeyCode.Escape))
        {
            // On the first frame Escape is held, the rest of that frame is skipped. While it stays
            // held, input is handled as usual.
            if (lastBackKey == false)
            {
                lastBackKey = true;
                return;
            }
        }
        lastBackKey = Input.GetKey(KeyCode.Escape);

        // Get current input
        Vector2 touchPos = Vector2.zero;
        int currentTouchCount = 0;
        // The dragged piece is drawn 250 screen pixels left of the pointer, so the finger does not
        // cover it.
        Vector2 offsetTouchPos = new Vector2(250f, 0);

        // Only the first touch is followed. With no touches, the left mouse button stands in as a
        // single touch.
        if (Input.touchCount > 0)
        {
            touchPos = Input.GetTouch(0).position;
            currentTouchCount = Input.touchCount;
        }
        else if (Input.GetMouseButton(0))
        {
            touchPos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
            currentTouchCount = 1;
        }

        // A press is a pointer present this frame after none last frame. The raycast with a zero
        // direction just tests which collider lies under the point.
        if (touchPos != Vector2.zero && lastTouchCount == 0)
        {
            // Touch on
            Vector3 wp = Camera.allCameras[0].ScreenToWorldPoint(touchPos);
            RaycastHit2D hit = Physics2D.Raycast(wp, Vector2.zero);

            // when the part changed its position, don't make it drag at the same time
            if (hit && partList != null && partList.Count > 0)
            {
                // Returning here also skips updating lastTouchCount, so the next frame treats the
                // pointer as a fresh press and tests again.
                foreach (string t in partList)
                {
                    if (hit.transform.gameObject.name == t)
                    {
                        return;
                    }
                }
            }

            lastTouchCount = Input.touchCount;

            if (hit && hit.transform.gameObject.name.StartsWith("part") == true)
            {
                if (isDraging == false)
                {
                    isDraging = true;

                    DragingPart = hit.transform.gameObject;

                    // Finds the piece index by matching the hit object against Parts. The solved
                    // scale and rotation are restored at pickup, so the piece is judged in its
                    // final form.
                    for (int i = 0; i < nParts; i++)
                    {
                        if (DragingPart == Parts[i].gameObject)
                        {
                            DragingPartIndex = i;
                            break;
                        }
                    }
                    iTween.ScaleTo(DragingPart, PartsScales[DragingPartIndex], 0.3f); // original scale
                    iTween.RotateTo(DragingPart, PartsRotations[DragingPartIndex], 0.5f); // original rotation

                    // Sorting order 50 draws the dragged piece above the tray and above placed
                    // pieces at 20.
                    DragingPart.GetComponent<SpriteRenderer>().sortingOrder = 50;
                }
            }
        }
        else if (lastTouchCount != 0 && currentTouchCount != 0)
        {
            // Touch dragging
            if (isDraging == true)
            {
                // The drag branch runs whenever the pointer was down last frame and still is,
                // moving the piece to the offset pointer every frame.
                Vector3 wp = Camera.allCameras[0].ScreenToWorldPoint(touchPos - offsetTouchPos);

                DragingPart.transform.position = new Vector2(wp.x, wp.y);
            }
        }
        else if (lastTouchCount != 0 && currentTouchCount == 0 && isDraging == true)
        {
            // Touch released
            lastTouchCount = currentTouchCount;
            // Release means the pointer was down last frame, is up now, and a piece was being
            // dragged.
            isDraging = false;

            // put to the right place or back to original pos
            if (Mathf.Abs(DragingPart.transform.position.x - PartsPositions[DragingPartIndex].x) <= tolerance &&
                Mathf.Abs(DragingPart.transform.position.y - PartsPositions[DragingPartIndex].y) <= tolerance)
            {
                // Both axis distances were within tolerance: 100 and 140 off would pass, while 160
                // off on either axis would not. Recording the name locks the piece against later
                // pickup and counts it toward completion.
                partList.Add(DragingPart.name);
                GamePage.instance.position = PartsPositions[DragingPartIndex];

                DragingPart.transform.position = PartsPositions[DragingPartIndex];
                DragingPart.GetComponent<SpriteRenderer>().sortingOrder = 20;

                // put parts back in original position if released part whithin tolerance
                JigsawPro.AudioClips.instance.JigsawSFX("playJigsaw");

                // Classic slide-back closes up the column: the n-th remaining piece in shuffled
                // order moves to the tray position of the n-th piece in randomOrder. With order 3,
                // 0, 2, 1 and piece 0 placed, pieces 3, 2 and 1 move to the positions saved for 3,
                // 0 and 2.
                if(Config.sharedConfig.GameMode == GameMode.Classic)
                {
                    // gave order (from right and botton corner to left and top)
                    index = 0;
                    int partIndex = 0, k = 0;
                    for (int i = 0; i < Parts.Length; i++)
                    {
                        partIndex = randomOrder[i];

                        if (partList.Contains(Parts[partIndex].name))
                            continue;

                        k = randomOrder[index];
                        iTween.MoveTo(Parts[partIndex].gameObject, PartsInitPostions[k], 0.5f);
                        index++;
                    }
                }
                else if(Config.sharedConfig.GameMode == GameMode.ColorBlock)
                {
                    // A placed ColorBlock piece sorts above 20 by batch count and index, so later
                    // placements draw over earlier ones.
                    DragingPart.GetComponent<SpriteRenderer>().sortingOrder = 20 + currentBlocks + DragingPartIndex;
                    int partIndex = 0;
                    index = 0;
                    // ColorBlock slide-back walks only the current batch, filling tray slots from
                    // zero the same way InitPartsColorBlock filled them.
                    for (int i = 0; i < blocksArray[blocks]; i++)
                    {
                        partIndex = colorIndex + i;
                        if (partList.Contains(Parts[partIndex].name))
                            continue;
                        iTween.MoveTo(Parts[partIndex].gameObject, PartsInitPostions[index], 0.5f);
                        index++;
                    }

                    foreach (SpriteRenderer spriteRenderer in GamePage.instance.blackParts)
                    {
                        if (spriteRenderer == null)
                            continue;

                        // Silhouette names carry the piece number after the 9-character prefix "character" and
                        // pieces after "part", so matching suffixes pair a piece with its
                        // silhouette.
                        if (spriteRenderer.name.Substring(9) == DragingPart.name.Substring(4))
                        {
                            // Removes the matching silhouette once its piece is placed.
                            UnityEngine.Object.Destroy(GameObject.Find("character" + DragingPart.name.Substring(4)));
                        }
                    }
                }

                // Raised on every successful placement, for GamePage to act on.
                GamePage.instance.isPartFish = true;
            }
            else
            {
                Debug.Log("放置" + DragingPartIndex + "失败，回到原位, (" + DragingPart.transform.position.x + "," + DragingPart.transform.position.y + ") -> (" + PartsPositions[DragingPartIndex].x + "," + PartsPositions[DragingPartIndex].y + ");");

                // A missed piece slides back with the rest. Classic restores its tray scale and
                // rotation under its piece index.
                if (Config.sharedConfig.GameMode == GameMode.Classic)
                {
                    // gave order (from right and botton corner to left and top)
                    index = 0;
                    int partIndex = 0, k = 0;
                    for (int i = 0; i < Parts.Length; i++)
                    {
                        partIndex = randomOrder[i];

                        if (partList.Contains(Parts[partIndex].name))
                            continue;

                        k = randomOrder[index];
                        iTween.MoveTo(Parts[partIndex].gameObject, PartsInitPostions[k], 0.5f);
                        index++;
                    }

                    iTween.ScaleTo(DragingPart, PartsInitScales[DragingPartIndex], 0.5f);
                    iTween.RotateTo(DragingPart, PartsInitRotations[DragingPartIndex], 0.5f);
                }
                else if(Config.sharedConfig.GameMode == GameMode.ColorBlock)
                {
                    int partIndex = 0;
                    index = 0;
                    for (int i = 0; i < blocksArray[blocks]; i++)
                    {
                        partIndex = colorIndex + i;
                        if (partList.Contains(Parts[partIndex].name))
                            continue;
                        iTween.MoveTo(Parts[partIndex].gameObject, PartsInitPostions[index], 0.5f);
                        index++;
                    }
                    // ColorBlock tray scale and rotation were stored by batch offset, so piece
                    // index minus colorIndex finds them.
                    iTween.ScaleTo(DragingPart, PartsInitScales[DragingPartIndex - colorIndex], 0.5f);
                    iTween.RotateTo(DragingPart, PartsInitRotations[DragingPartIndex - colorIndex], 0.5f);
                }

                // Returns the missed piece to the normal layer, below any piece being dragged.
                DragingPart.GetComponent<SpriteRenderer>().sortingOrder = 20;
            }
        }

        // Saved for the next frame's press, drag or release test.
        lastTouchCount = currentTouchCount;

        CheckFinish();
    }

    /// <summary>
    /// Runs every frame from Update. Classic finishes when every piece is placed. ColorBlock
    /// compares against currentBlocks, so a finished batch either ends the puzzle or opens the next
    /// one.
    /// </summary>
    public void CheckFinish()
    {
        int count = 0;

        if (Config.sharedConfig.GameMode == GameMode.Classic)
        {
            count = PartsPositions.Length;
        }
        else if (Config.sharedConfig.GameMode == GameMode.ColorBlock)
        {
            count = currentBlocks;
        }

        if (partList != null && partList.Count == count)
        {
            // all parts put in right position
            if (Config.sharedConfig.GameMode == GameMode.Classic)
            {
                GamePage.instance.isFinish = true;
            }
            else if (Config.sharedConfig.GameMode == GameMode.ColorBlock)
            {
                if (partList.Count == Parts.Length)
                {
                    GamePage.instance.isFinish = true;
                }
                else
                {
                    // blocks indexes blocksArray, which has eight entries, enough batches of two for
                    // the 16 pieces of the largest puzzle.
                    blocks++;

                    // Clamps the last batch to the pieces left. With 5 pieces, batches of 2 and 2
                    // give currentBlocks 4; the next entry is then cut to 1 and currentBlocks
                    // becomes 5.
                    if (currentBlocks + blocksArray[blocks] > Parts.Length)
                    {
                        blocksArray[blocks] = Parts.Length - currentBlocks;
                        currentBlocks = Parts.Length;
                    }
                    else
                    {
                        currentBlocks += blocksArray[blocks];
                    }

                    // Shows and enables the silhouettes of the new batch, from the first unplaced
                    // index through currentBlocks - 1. Their colliders are looked up by the name
                    // character plus i + 1.
                    for (int i = partList.Count; i < currentBlocks; i++)
                    {
                        int j = i + 1;

                        // set active per level
                        GameObject.Find("character" + j).GetComponent<BoxCollider2D>().enabled = true;
                        GamePage.instance.blackParts[i].enabled = true;
                        GamePage.instance.blackParts[i].sortingOrder = 20 + currentBlocks + i;
                    }

                    // Lays out the new batch, deriving colorIndex from the blocks and
                    // currentBlocks just updated.
                    InitPartsColorBlock();
                }
            }
        }
    }

    public void OnFinish()
    {
    }

    /// <summary>
    /// Resets touch tracking, plays a pop sound and returns to the LevelSelect scene.
    /// </summary>
    public void GoBack()
    {
        // back button

        lastTouchCount = 0;

        // play bubble pop
        JigsawPro.AudioClips.instance.PlayPoppingBubbleSFX();
        SceneManager.LoadScene("LevelSelect");
    }

    /// <summary>
    /// Lays the current ColorBlock batch out again. partList is kept, so placed pieces stay placed.
    /// </summary>
    public void Retry()
    {
        InitPartsColorBlock();
    }
}
