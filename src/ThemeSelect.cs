using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement; 

using JigsawPro;
using TheNextFlow.UnityPlugins;


public class ThemeSelect : MonoBehaviour
{

	// Use this for initialization
	void Start ()
	{
		if ((float) Screen.width / Screen.height >=1.89f) {
			GameObject.Find ("back").GetComponent<RectTransform>().localPosition = new Vector3 (GameObject.Find ("back").GetComponent<RectTransform>().localPosition.x, GameObject.Find ("back").GetComponent<RectTransform>().localPosition.y - 40.0f, 0);
    	}
		if ((Config.sharedConfig.Channel.ToLower() != "oppo"  && SceneManager.GetActiveScene().name=="ThemeSelectClassic") || (PlayerPrefs.HasKey("IsUnlock") && PlayerPrefs.GetInt("IsUnlock") == 1 && 
			SceneManager.GetActiveScene().name=="ThemeSelectClassic")) {
			GameObject.Find ("Theme3").transform.GetChild(0).gameObject.SetActive (false);
			GameObject.Find ("Theme3").GetComponent<Image> ().color = new Color (1, 1, 1, 1);
			GameObject.Find ("Theme5").transform.GetChild(0).gameObject.SetActive (false);
			GameObject.Find ("Theme5").GetComponent<Image> ().color = new Color (1, 1, 1, 1);
			GameObject.Find ("Theme6").transform.GetChild(0).gameObject.SetActive (false);
			GameObject.Find ("Theme6").GetComponent<Image> ().color = new Color (1, 1, 1, 1);
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
	}


	public void GoLevelSelect(int themeIndex){
		JigsawPro.AudioClips.instance.ButtonSFX ();
		JigsawPro.Config.sharedConfig.CurrentTheme = themeIndex;
		if (!PlayerPrefs.HasKey ("IsUnlock")) {
			PlayerPrefs.SetInt ("IsUnlock", 0);
		}
		if (Config.sharedConfig.Channel.ToLower() == "oppo") {
			if (SceneManager.GetActiveScene ().name == "ThemeSelectClassic" && PlayerPrefs.GetInt ("IsUnlock") == 0) {
				if (themeIndex == 2 || themeIndex == 3 || themeIndex == 5) {
				
					StartCoroutine (UnlockThemeNotice ());
					return;
				}
			}
		}
		
		StartCoroutine ("GoNextScene");
	}

	IEnumerator UnlockThemeNotice(){
		yield return new WaitForSeconds (0.5f);
		//开启对话框
		MobileNativePopups.OpenAlertDialog ("解锁提示", "限时特惠，只需0.6元就可以解锁所有拼图主题", "解锁", "取消", () => {
			int payMoney = 60;
			

			#if UNITY_ANDROID
				
			using (AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			using (AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))  
			{
				currentActivity.Call("doPay",payMoney);
			}
			
			#elif UNITY_IPHONE
			UnlockTheme();
			#else
			UnlockTheme();
			#endif

		}, () => {

		});
	}

	public void UnlockTheme(){
		PlayerPrefs.SetInt ("IsUnlock", 1);
		GameObject.Find ("Theme3").transform.GetChild(0).gameObject.SetActive (false);
		GameObject.Find ("Theme3").GetComponent<Image> ().color = new Color (1, 1, 1, 1);
		GameObject.Find ("Theme5").transform.GetChild(0).gameObject.SetActive (false);
		GameObject.Find ("Theme5").GetComponent<Image> ().color = new Color (1, 1, 1, 1);
		GameObject.Find ("Theme6").transform.GetChild(0).gameObject.SetActive (false);
		GameObject.Find ("Theme6").GetComponent<Image> ().color = new Color (1, 1, 1, 1);
	}

	IEnumerator GoNextScene(){
		yield return new WaitForSeconds (0.5f);
		SceneManager.LoadScene ("LevelSelect");
	}
	public void GoBack()
	{
		JigsawPro.AudioClips.instance.ButtonSFX ();
		AdsInit.ShowInter();
		StartCoroutine (goback ());
	}

	IEnumerator goback(){
		yield return new WaitForSeconds (0.5f);
		SceneManager.LoadScene ("Menu");
		if (JigsawPro.Config.sharedConfig.GameMode == GameMode.ColorBlock) {
			Umeng.Analytics.PageEnd ("GameColorBlock");
		} else if (JigsawPro.Config.sharedConfig.GameMode == GameMode.Classic) {
			Umeng.Analytics.PageEnd ("GameClassic");
		}
	}
}
