using System.Collections;
using JigsawPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using Push;

public class MusicGameMainMenu : MonoBehaviour {

    public GameObject btnPiano;
    public GameObject btnDrum;
    public GameObject btnXyiphone;

    int lastTouchCount;

    private bool lastBackKey;


    // Use this for initialization
    void Start() {
        AdsInit.InitBanner();
        Vector2 parentSize = PushController.instance.itemParent.GetComponent<RectTransform>().sizeDelta;
        Vector3 position = new Vector3(parentSize.x / 2f - 105f, parentSize.y / 2f - 105f, 0f);
        PushController.instance.CreateItem(position, 1f);
    }

    // Update is called once per frame
    void Update() {
        if (Input.GetKey(KeyCode.Escape) && !lastBackKey) {
            GoBack();
            lastBackKey = true;
        } else
            lastBackKey = Input.GetKey(KeyCode.Escape);
    }

    public void GoPiano() {
        StartCoroutine(ShowPiano());
    }

    IEnumerator ShowPiano() {
        yield return new WaitForSeconds(0.4f);
        AudioSources.instance.MusicAudioSource().Pause();
        SceneManager.LoadScene("piano");
    }

    public void GoXylophone() {
        StartCoroutine(ShowXylophone());
    }

    IEnumerator ShowXylophone() {
        yield return new WaitForSeconds(0.4f);
        AudioSources.instance.MusicAudioSource().Pause();
        SceneManager.LoadScene("Xylophone");
    }

    public void GoDrum() {
        StartCoroutine(ShowDrum());
    }

    IEnumerator ShowDrum() {
        yield return new WaitForSeconds(0.4f);
        AudioSources.instance.MusicAudioSource().Pause();
        SceneManager.LoadScene("Drum");
    }

	public void GoBack() {
		AudioClips.instance.ButtonSFX();
		SceneManager.LoadScene ("menu");
	}

}
