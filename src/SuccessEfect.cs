/*
 * Plays a celebration made of balloons, bubbles or rockets over a UI canvas. VectoryAnima picks
 * one of the three kinds at random and starts seven coroutines of that kind; the coroutine
 * numbered i waits i seconds. Each coroutine clones that kind's red or default, blue and purple
 * prefabs under Canvas. It places each clone at a random local x in [-800, 800) and a local y of
 * -600, then uses iTween to move it upward in world space. The static instance keeps the first
 * component that starts.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SuccessEfect : MonoBehaviour
{

  /// <summary>
  /// Each kind has three prefabs, one per color: balloon, bubble and rocket.
  /// </summary>
  public GameObject ballonPrefb;

  public GameObject blueBallonPrefb;

  public GameObject purpleBallonPrefb;
  
  public GameObject redBubblePrefb;

  public GameObject blueBubblePrefb;
  
  public GameObject purpleBubblePrefb;

  public GameObject redRocketPrefb;

  public GameObject blueRocketPrefb;
  
  public GameObject purpleRocketPrefb;
  
  /// <summary>
  /// Parent of every spawned clone. Local positions are measured in its space.
  /// </summary>
  public GameObject Canvas;

  public GameObject bubbleEffect;

  public GameObject blueBubbleEffect;
  
  public GameObject purpleBubbleEffect;

  public GameObject rocketEffect;

  public GameObject blueRocketEffect;
  
  public GameObject purpleRocketEffect;
  public static SuccessEfect instance;
  // Use this for initialization
  void Start ()
  {
    // Later copies of this component leave instance unchanged.
    if (instance == null)
    {
      instance = this;
    }
  }
	
  // Update is called once per frame
  void Update ()
  {
		
  }

  public void VectoryAnima()
  {
    // The integer overload of Random.Range excludes its upper bound, so this returns 0, 1 or 2.
    // The value 2 selects rockets.
    int ballonType = UnityEngine.Random.Range(0, 3);

    // Seven waves, each holding three clones of one kind.
    for (int i = 0; i < 7; i++)
    {
      if (ballonType == 0)
      {
        StartCoroutine(BallonMove(i));
      }else if (ballonType == 1)
      {
        StartCoroutine(BubblenMove(i));
      }else
      {
        StartCoroutine(RocketMove(i));
      }
    }

  }

  private IEnumerator BallonMove(int num)
  {
    // Wave 0 starts at once, and wave 6 starts after 6 seconds.
    yield return new WaitForSeconds(num * 1f);
    GameObject ballonClone = GameObject.Instantiate(ballonPrefb);
    // All three balloon clones in a wave share the name "ballon" followed by the wave number.
    ballonClone.name = "ballon" + num;
    //克隆且赋值后，还要给子物体赋值，指定父物体为哪个Canvas
    //子物体改变大小等属性
    ballonClone.transform.SetParent(Canvas.transform, false);
    // The integer Random.Range call picks x from -800 to 799. The z value comes from the world
    // position of the default balloon prefab.
    ballonClone.transform.localPosition = new Vector3(UnityEngine.Random.Range(-800,800), -600,
	    ballonPrefb.transform.position.z);
    // After parenting, the scale is reset to one. The clone then moves in world space 100 units to
    // the right and up to Screen.height / 2 * 3, using integer division, over 45 seconds. For
    // example, a height of 1081 gives 540 * 3 = 1620.
    ballonClone.transform.localScale = new Vector3(1, 1, 1);

    //使用ITWeen平滑的运动出生点也是任意宽度
    iTween.MoveTo (ballonClone, new Vector3(ballonClone.transform.position.x + 100f,Screen.height /2*3,
	    ballonClone.transform.position.z), 45);
    
    

    // The blue balloon drifts 100 units to the left and takes 30 seconds.
    ballonClone = GameObject.Instantiate(blueBallonPrefb);
    ballonClone.name = "ballon" + num;
    //克隆且赋值后，还要给子物体赋值，指定父物体为哪个Canvas
    //子物体改变大小等属性
    ballonClone.transform.SetParent(Canvas.transform, false);
    ballonClone.transform.localPosition = new Vector3(UnityEngine.Random.Range(-800,800), -600,
	    ballonPrefb.transform.position.z);
    ballonClone.transform.localScale = new Vector3(1, 1, 1);

    //使用ITWeen平滑的运动出生点也是任意宽度
    iTween.MoveTo (ballonClone, new Vector3(ballonClone.transform.position.x - 100f,Screen.height /2*3,
	    ballonClone.transform.position.z), 30);
    
    // The purple balloon moves the same way as the blue one.
    ballonClone = GameObject.Instantiate(purpleBallonPrefb);
    ballonClone.name = "ballon" + num;
    //克隆且赋值后，还要给子物体赋值，指定父物体为哪个Canvas
    //子物体改变大小等属性
    ballonClone.transform.SetParent(Canvas.transform, false);
    ballonClone.transform.localPosition = new Vector3(UnityEngine.Random.Range(-800,800), -600,
	    ballonPrefb.transform.position.z);
    ballonClone.transform.localScale = new Vector3(1, 1, 1);

    //使用ITWeen平滑的运动出生点也是任意宽度
    iTween.MoveTo (ballonClone, new Vector3(ballonClone.transform.position.x - 100f,Screen.height /2*3,
	    ballonClone.transform.position.z), 30);
  }
  
  private IEnumerator BubblenMove(int num)
  {
	  // Every bubble clone drifts 100 units to the left toward the same height over 30 seconds.
	  // Its z value also comes from the balloon prefab.
	  yield return new WaitForSeconds(num * 1f);
	  
	  GameObject bubbleClone = GameObject.Instantiate(redBubblePrefb);
	  // Bubble clones get fixed names by color, so clones from different waves share names.
	  bubbleClone.name = "redbubble";
	  //克隆且赋值后，还要给子物体赋值，指定父物体为哪个Canvas
	  //子物体改变大小等属性
	  bubbleClone.transform.SetParent(Canvas.transform, false);
	  bubbleClone.transform.localPosition = new Vector3(UnityEngine.Random.Range(-800,800), -600,
		  ballonPrefb.transform.position.z);
	  bubbleClone.transform.localScale = new Vector3(1, 1, 1);

	  //使用ITWeen平滑的运动出生点也是任意宽度
	  iTween.MoveTo (bubbleClone, new Vector3(bubbleClone.transform.position.x - 100f,Screen.height /2*3,
		  bubbleClone.transform.position.z), 30);
	  
	  bubbleClone = GameObject.Instantiate(blueBubblePrefb);
	  bubbleClone.name = "bluebubble";
	  //克隆且赋值后，还要给子物体赋值，指定父物体为哪个Canvas
	  //子物体改变大小等属性
	  bubbleClone.transform.SetParent(Canvas.transform, false);
	  bubbleClone.transform.localPosition = new Vector3(UnityEngine.Random.Range(-800,800), -600,
		  ballonPrefb.transform.position.z);
	  bubbleClone.transform.localScale = new Vector3(1, 1, 1);

	  //使用ITWeen平滑的运动出生点也是任意宽度
	  iTween.MoveTo (bubbleClone, new Vector3(bubbleClone.transform.position.x - 100f,Screen.height /2*3,
		  bubbleClone.transform.position.z), 30);
	  
	  bubbleClone = GameObject.Instantiate(purpleBubblePrefb);
	  bubbleClone.name = "purplebubble";
	  //克隆且赋值后，还要给子物体赋值，指定父物体为哪个Canvas
	  //子物体改变大小等属性
	  bubbleClone.transform.SetParent(Canvas.transform, false);
	  bubbleClone.transform.localPosition = new Vector3(UnityEngine.Random.Range(-800,800), -600,
		  ballonPrefb.transform.position.z);
	  bubbleClone.transform.localScale = new Vector3(1, 1, 1);

	  //使用ITWeen平滑的运动出生点也是任意宽度
	  iTween.MoveTo (bubbleClone, new Vector3(bubbleClone.transform.position.x - 100f,Screen.height /2*3,
		  bubbleClone.transform.position.z), 30);
  }
  
  private IEnumerator RocketMove(int num)
  {
	  // Rockets follow the same timing, placement and movement as the bubbles.
	  yield return new WaitForSeconds(num * 1f);
	  GameObject rocketClone = GameObject.Instantiate(redRocketPrefb);
	  rocketClone.name = "redrocket";
	  //克隆且赋值后，还要给子物体赋值，指定父物体为哪个Canvas
	  //子物体改变大小等属性
	  rocketClone.transform.SetParent(Canvas.transform, false);
	  rocketClone.transform.localPosition = new Vector3(UnityEngine.Random.Range(-800,800), -600,
		  ballonPrefb.transform.position.z);
	  rocketClone.transform.localScale = new Vector3(1, 1, 1);

	  //使用ITWeen平滑的运动出生点也是任意宽度
	  iTween.MoveTo (rocketClone, new Vector3(rocketClone.transform.position.x - 100f,Screen.height /2*3,
		  rocketClone.transform.position.z), 30);
    
	  
	  // Like the bubbles, the rocket clones are named only by color.
	  rocketClone = GameObject.Instantiate(blueRocketPrefb);
	  rocketClone.name = "bluerocket";
	  //克隆且赋值后，还要给子物体赋值，指定父物体为哪个Canvas
	  //子物体改变大小等属性
	  rocketClone.transform.SetParent(Canvas.transform, false);
	  rocketClone.transform.localPosition = new Vector3(UnityEngine.Random.Range(-800,800), -600,
		  ballonPrefb.transform.position.z);
	  rocketClone.transform.localScale = new Vector3(1, 1, 1);

	  //使用ITWeen平滑的运动出生点也是任意宽度
	  iTween.MoveTo (rocketClone, new Vector3(rocketClone.transform.position.x - 100f,Screen.height /2*3,
		  rocketClone.transform.position.z), 30);

	  rocketClone = GameObject.Instantiate(purpleRocketPrefb);
	  rocketClone.name = "purplerocket";
	  //克隆且赋值后，还要给子物体赋值，指定父物体为哪个Canvas
	  //子物体改变大小等属性
	  rocketClone.transform.SetParent(Canvas.transform, false);
	  rocketClone.transform.localPosition = new Vector3(UnityEngine.Random.Range(-800,800), -600,
		  ballonPrefb.transform.position.z);
	  rocketClone.transform.localScale = new Vector3(1, 1, 1);

	  //使用ITWeen平滑的运动出生点也是任意宽度
	  iTween.MoveTo (rocketClone, new Vector3(rocketClone.transform.position.x - 100f,Screen.height /2*3,
		  rocketClone.transform.position.z), 30);
  }
	
}
