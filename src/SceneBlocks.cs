/*
 * Runs a drag-and-drop placement puzzle on the SpriteRenderer children of this object. Start
 * records each child's world position, scale and rotation as its target, then hides it and turns
 * off its collider. InitPartsCakeBlock must run before anything can be dragged, because it reveals
 * the current batch of parts at two spawn points. Update turns the first touch or held mouse
 * button into pick-up, drag and drop: a drop near the matching target snaps the part into place,
 * and a miss sends it back. CheckFinish runs every frame and either opens the next batch or sets
 * CakePage.instance.isFinish once every part is placed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Assertions;

using UnityEngine.UI;

using UnityEngine.SceneManagement;

public class SceneBlocks:MonoBehaviour {
	//dynamic game Objects
	private Vector3 model_position;
	/// <summary>
	/// World positions of the "model" and "model1" objects. The first revealed part of a batch goes
	/// to the first one, and every other part goes to the second.
	/// </summary>
	private Vector3 model_position1;
	/// <summary>
	/// Start sets this, so it points at the most recently started component.
	/// </summary>
	public  static SceneBlocks Instance;

	//parts
	Vector3[] Parts_initPostions;
	/// <summary>
	/// The Parts_init arrays hold spawn values for the current batch, indexed by position within
	/// the batch. The three arrays below them are indexed like Parts and hold the targets recorded
	/// in Start.
	/// </summary>
	Vector3[] Parts_initRotations;
	Vector3[] Parts_initScales;
	Vector3[] Parts_Postions;
	Vector3[] Parts_Scales;
	Vector3[] Parts_Rotations;

	SpriteRenderer[] Parts;
	//================================

	private  int blocks=0;
	/// <summary>
	/// Number of parts per batch. The field blocks selects the current entry, and CheckFinish may
	/// shorten the last entry.
	/// </summary>
	private  int[] blocksArray=new int[]{2,2,2,2,2,2,2,2};

	/// <summary>
	/// Index just past the last part of the current batch. For example, after the first batch
	/// blocks is 1 and currentBlocks is 4, so colorIndex is 2 and the batch covers Parts 2 and 3.
	/// </summary>
	private  int currentBlocks=2;

	private int nParts;

	//parts Postion
	private float tolerance = 150f;
	private float Xfactor = 600f;
	private float Yfactor = 150f;
	private float distance = 300f;

	private int[] randomOrder;

	private bool lastBackKey;

	/// <summary>
	/// Touch count from the previous frame. A press counts as new only while this is zero.
	/// </summary>
	private int lastTouchCount;

	/// <summary>
	/// Names of the placed parts. The list is static, so it outlives the scene, and Start clears
	/// it.
	/// </summary>
	private static List<String> partList=new List<string>();

	private static List<Vector3> partPosition = new List<Vector3>();

	private bool isDraging=false;

	private GameObject DragingPart;

	private int DragingPartIndex;

	private int index = 0;

	private int colorIndex;

	private bool isPlace;

	/// <summary>
	/// Names of the parts whose targets are already taken. Dropping onto one of these targets goes
	/// down the failure path.
	/// </summary>
	private List<string> partContainer = new List<string>();
	// Use this for initialization
	void Start () 
	{
		Instance = this;
		partList.Clear();
		partContainer.Clear();
		Parts = gameObject.GetComponentsInChildren<SpriteRenderer>();
		nParts = Parts.Length;

		Parts_Postions = new Vector3[nParts];
		Parts_Scales = new Vector3[nParts];
		Parts_Rotations = new Vector3[nParts];
		//Record init info
		for(int i=0;i<nParts;i++)
		{
			Parts_Postions[i] = Parts[i].gameObject.transform.position;
			Parts_Scales[i] =  Parts[i].gameObject.transform.localScale;
			Parts_Rotations[i] = Parts[i].gameObject.transform.eulerAngles;
			// A part stays hidden and cannot be hit by the raycast until InitPartsCakeBlock
			// enables it.
			Parts[i].gameObject.GetComponent<BoxCollider2D>().enabled = false;
			Parts[i].enabled = false;
		}

		// GameObject.Find looks the objects up by name, so objects named "model" and "model1" must
		// exist in the scene.
		model_position = GameObject.Find ("model").transform.position;
		model_position1 = GameObject.Find ("model1").transform.position;
	}

	public void InitPartsCakeBlock(){
		// colorIndex is the index in Parts of the first part in the current batch.
		colorIndex = currentBlocks - blocksArray[blocks];
		Parts_initPostions = new Vector3[blocksArray[blocks]];
		Parts_initScales = new Vector3[blocksArray[blocks]];
		Parts_initRotations = new Vector3[blocksArray[blocks]];

		float partScale = 120;
		int slot = 0;
			
		for(int i=0;i<blocksArray[blocks];i++)
		{
			int partIndex = colorIndex + i;
			// Placed parts are skipped, so slot counts only the unplaced ones. This lets Retry lay
			// out the remaining parts again.
			if(partList.Contains(Parts[partIndex].name)){
				continue;
			}
			
			Parts[partIndex].gameObject.GetComponent<BoxCollider2D>().enabled = true;
			Parts[partIndex].enabled = true;
		
		if(slot == 0){
				Parts[partIndex].transform.position=new Vector3(model_position.x,model_position.y); 

			}else{
				Debug.Log("height=" + Parts[partIndex].sprite.texture.height);
				
				Parts[partIndex].transform.position=(new Vector3(model_position1.x,model_position1.y)); 
			}
			
			// Parts appear at a spawn scale of 120. Picking a part up tweens it to the scale it
			// had in Start.
			Parts[partIndex].transform.localScale = new Vector3(partScale,partScale,1f);
			Parts_initPostions [slot++] = Parts [partIndex].transform.position;
			Parts_initRotations [i] = Parts [partIndex].transform.localRotation.eulerAngles;
			Parts_initScales [i] = Parts [partIndex].transform.localScale;
				
		}
	}
	// Update is called once per frame
	void Update () 
	{
		// On the first frame Escape is held, the rest of Update is skipped. Releasing Escape
		// clears lastBackKey.
		if(Input.GetKey(KeyCode.Escape))
		{
			if(!lastBackKey)
			{
				lastBackKey=true;
				return;
			}
		}
		else
		{
			lastBackKey=Input.GetKey(KeyCode.Escape);
		}


		Vector2 touchPos = Vector2.zero;
		int currentTouchCount = 0;

		// While dragging, the part sits 250 screen pixels to the left of the pointer.
		Vector2 offsetTouchPos = new Vector2(250, 0);
		
		//Update the current touch count
		if(Input.touchCount > 0)
		{
			//Does the user touch on the screen?
			touchPos = Input.GetTouch(0).position;
			currentTouchCount = Input.touchCount;
		}
		else if(Input.GetMouseButton(0))
		{
			touchPos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
			currentTouchCount = 1;
		}
		
		if(touchPos != Vector2.zero && lastTouchCount == 0)
		{
			Vector3 worldPoint = Camera.allCameras[0].ScreenToWorldPoint(touchPos);
			RaycastHit2D hit = Physics2D.Raycast(worldPoint,Vector2.zero);

			// A press on a part that is already placed returns at once, without updating
			// lastTouchCount or calling CheckFinish.
			if(hit && partList!=null && partList.Count>0) {
				foreach(string placedName in partList) {
					if(hit.transform.gameObject.name==placedName) {
						return;
					}
				}
			}

			lastTouchCount = Input.touchCount;

			// Only objects whose names start with "part" can be picked up, and only when no drag
			// is already running.
			if(hit && hit.transform.gameObject.name.StartsWith("part") && !isDraging) {
				isDraging = true;

				DragingPart = hit.transform.gameObject;


				for(int i=0;i<nParts;i++)
				{
					if(DragingPart == Parts[i].gameObject)
					{
						DragingPartIndex = i;
						break;
					}
				}
				// The part tweens to its target scale and rotation and is drawn above the others
				// while it is carried.
				iTween.ScaleTo(DragingPart, Parts_Scales[DragingPartIndex], 0.3f);
				iTween.RotateTo(DragingPart, Parts_Rotations[DragingPartIndex], 0.5f);
				DragingPart.GetComponent<SpriteRenderer>().sortingOrder = 100;
			}
		}else if(lastTouchCount != 0 && currentTouchCount != 0) {
			if(isDraging) {
				Vector3 worldPoint = Camera.allCameras[0].ScreenToWorldPoint(touchPos - offsetTouchPos);
				DragingPart.transform.position = new Vector2(worldPoint.x,worldPoint.y);
			}
		}else if(lastTouchCount != 0 && currentTouchCount == 0 && isDraging) {
			int i = 0;
			for(i=0;i<nParts;i++){
				string partName = DragingPart.name;
				// Parts are paired by the last two characters of their names. The dragged part is
				// tested against the target of the part whose name suffix matches.
				if(Parts[i].transform.gameObject.name.Substring(Parts[i].transform.gameObject.name.Length - 2,2) == partName.Substring(partName.Length - 2,2))
				{
					DragingPartIndex = i;
				}else{
					continue;
				}
					
				// The drop counts only if the part is within 150 world units of the target on both
				// x and y.
				if(Mathf.Abs(DragingPart.transform.position.x - Parts_Postions[DragingPartIndex].x) <= tolerance) {
					if(Mathf.Abs(DragingPart.transform.position.y - Parts_Postions[DragingPartIndex].y) <= tolerance) {
						if(partContainer.Contains(Parts[DragingPartIndex].name)){
							isPlace = true;
							break;
						}
						CakePage.instance.position = Parts_Postions[DragingPartIndex];
						CakePage.instance.isPartFish = true;

						DragingPart.transform.position = Parts_Postions[DragingPartIndex];
						Debug.Log("放置" + DragingPartIndex + "到位置(x" + touchPos.x + ",y" + touchPos.y + ")");

						JigsawPro.AudioClips.instance.JigsawSFX("playJigsaw");

						DragingPart.GetComponent<SpriteRenderer>().sortingOrder = 20;
						partList.Add(DragingPart.name);
						partContainer.Add(Parts[i].name);
						// Placed parts are drawn in order of their index, for example 20 + 2 + 1 =
						// 23 for index 1 when currentBlocks is 2.
						DragingPart.GetComponent<SpriteRenderer>().sortingOrder = 20 + currentBlocks + DragingPartIndex;

						int partIndex = 0;
						index = 0;
						// The unplaced parts of the batch fill the spawn slots in order, so the
						// first unplaced part moves to slot 0.
						for (int j=0; j<blocksArray[blocks]; j++)
                        {
							partIndex = colorIndex + j;
								if (! partList.Contains(Parts[partIndex].name))
								{
                                	iTween.MoveTo(Parts[partIndex].gameObject, Parts_initPostions[index], 0.5f);
                            		index++;
								}
                        }
						
						//删掉阴影中对应的部分
						foreach (SpriteRenderer sr in CakePage.instance.blackParts) {
							if (sr != null) {
								// Matches on the last four characters of the name and destroys the
								// object named "character" plus that suffix.
								if (sr.name.Substring (sr.name.Length - 4, 4) == Parts [DragingPartIndex].name.Substring (Parts [DragingPartIndex].name.Length - 4, 4)) {
									UnityEngine.Object.Destroy (GameObject.Find ("character" + Parts [DragingPartIndex].name.Substring (Parts [DragingPartIndex].name.Length - 4, 4)));
								}
							}
						}
						break;
						
					}
				}
			}

			// Reaching i >= nParts means no matching part was close enough to its target. The
			// batch is laid out again, and the dragged part returns to its spawn scale and
			// rotation.
			if(i >= nParts || isPlace){
				isPlace = false;
				Debug.Log("放置" + DragingPartIndex + "失败，回到原位, (" + DragingPart.transform.position.x + "," + DragingPart.transform.position.y + ") -> (" + Parts_Postions[DragingPartIndex].x + "," + Parts_Postions[DragingPartIndex].y + ");");

                int partIndex = 0;
                index = 0;
                for (int j=0; j<blocksArray[blocks]; j++)
                {
					partIndex = colorIndex + j;
					if (!partList.Contains(Parts[partIndex].name))
					{
						iTween.MoveTo(Parts[partIndex].gameObject, Parts_initPostions[index], 0.5f);
                      	index++;
					}
                }
				// Spawn arrays are indexed relative to the batch. For example, with colorIndex 2,
				// part 3 uses entry 1.
				iTween.ScaleTo (DragingPart, Parts_initScales [DragingPartIndex - colorIndex], 0.5f);
				iTween.RotateTo (DragingPart, Parts_initRotations [DragingPartIndex - colorIndex], 0.5f);
				DragingPart.GetComponent<SpriteRenderer>().sortingOrder = 20;
			}

			lastTouchCount = currentTouchCount;
			isDraging = false;
		}

		lastTouchCount = currentTouchCount;
		// Runs every frame, even when no drop happened.
		CheckFinish();
	}

	//检测完成情况
	public void CheckFinish(){
		//检测方案：检测是否完成当前层数，如果是则挖出下层形状轮廓
		if(partList!=null && partList.Count == currentBlocks){
			
			if(partList.Count == Parts.Length){
				
				CakePage.instance.isFinish = true;
			}else{
				blocks ++;
				
				// Shortens the last batch to the parts that are left. For example, with 7 parts,
				// currentBlocks 6 and a next batch of 2: 6 + 2 > 7, so that batch becomes 1 and
				// currentBlocks becomes 7.
				if(currentBlocks + blocksArray[blocks] > Parts.Length){//判断剩余的数量是否够拆解的
					blocksArray[blocks] = Parts.Length - currentBlocks;
					currentBlocks = Parts.Length;	
				}else{
					currentBlocks = currentBlocks + blocksArray [blocks];	
				}
				// Turns on the collider of each "character" object and each blackParts outline for
				// the new batch, from index partList.Count up to currentBlocks minus 1.
				for(int i= partList.Count; i<currentBlocks; i++){
					string partName = Parts [i].transform.gameObject.name;
					GameObject.Find ("character" + partName.Substring (partName.Length - 4, 4)).GetComponent<BoxCollider2D> ().enabled = true;
					CakePage.instance.blackParts[i].enabled = true;
					CakePage.instance.blackParts [i].sortingOrder = 20 + currentBlocks + i;
				}
				// Reveals the new batch at the spawn points.
				InitPartsCakeBlock ();
			}
		}
	}
	
	public void OnFinish()
	{
	}
	
	//Button Functions
	public void GoBack()
	{
		// Clears the touch state, plays a sound and loads the LevelSelect scene.
		lastTouchCount = 0;
		JigsawPro.AudioClips.instance.PlayPoppingBubbleSFX();
		SceneManager.LoadScene("LevelSelect");
	}
	
	//Button Functions
	public void Retry()
	{
		// Moves the unplaced parts of the current batch back to their spawn slots.
		InitPartsCakeBlock ();
	}
	
}
