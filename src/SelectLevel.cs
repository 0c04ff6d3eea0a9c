using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class SelectLevel : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{

	}


	public void GoBack()
	{
		SceneManager.LoadScene ("ThemeSelect");
	}

	/// <summary>
	/// Stores the chosen level in the shared config before GamePage loads.
	/// </summary>
	public void GoGamePage (int number){
		JigsawPro.Config.sharedConfig.CurrentLevel = number;
		SceneManager.LoadScene ("GamePage");
	}
	
}
