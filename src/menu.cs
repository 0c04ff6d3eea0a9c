using System.Collections;
using JigsawPro;
using Umeng;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using LitJson;
using Push;

public class menu : MonoBehaviour {

    public static int SoundType;

	public static int selectMode = 1;

    public GameObject privacyObj;
    public GameObject feedbackObj;
    private string llkStarId = "5F9BDCn";
    private string popStarId = "5VMJqeA";

    private bool lastBackKey;

    public Text VersionChannel;

    public static bool isTypePiano;
    private static bool started;

    void Awake() {
        if (!PlayerPrefs.HasKey("showPrivacy")) {
            privacyObj.SetActive(true);
        }
    }

    private void Start() {
        isTypePiano = false;
        if (Config.sharedConfig == null) {
            Config.sharedConfig = new Config();
            Config.sharedConfig.Channel = "None";
        }
        if (!started) {
            Config.sharedConfig.Channel = GetChannel();
            SetShowAD(Config.sharedConfig.Channel);
            Analytics.StartWithAppKeyAndChannelId("YOUR_UMENG_APP_KEY", Config.sharedConfig.Channel);
            Analytics.EnableActivityDurationTrack(false);
            started = true;
        }
        Vector2 parentSize = PushController.instance.itemParent.GetComponent<RectTransform>().sizeDelta;
        Vector3 position = new Vector3(parentSize.x / 2f - 134f, -(parentSize.y / 2f - 105f), 0f);
        PushController.instance.CreateItem(position, 1.1f);
        PushController.instance.CreateList(-100, 1f);
        VersionChannel.text = Config.sharedConfig.Channel + "_" + Application.version;
        AdsInit.CloseBanner();
        AdsInit.InitInter();
        AdsInit.InitNativeAds();
    }

    public void btnShowPrivacy() {
        privacyObj.SetActive(true);
    }

    public void btnHidePrivacy() {
        PlayerPrefs.SetInt("showPrivacy", 1);
        privacyObj.SetActive(false);
    }

    public void btnShowFeedbackObj() {
        feedbackObj.SetActive(true);
    }

    public void btnHideFeedbackObj() {
        feedbackObj.SetActive(false);
    }

    public void SetShowAD(string channel) {
        StartCoroutine(GetADInfo(channel));
    }

    IEnumerator GetADInfo(string channel) {
        string url = "https://push.example/ChildPianoAD.json";
        using (WWW www = new WWW(url)) {
            yield return www;
            if (www == null || !string.IsNullOrEmpty(www.error)) {
                Debug.Log("读取ADJSON失败");
            } else {
                yield return new WaitForEndOfFrame();

                JsonData jsonData = JsonMapper.ToObject(www.text);
                channel = channel.ToLower();
                if (channel == "honor" || channel == "huawei") {
                    channel = "huawei";
                } else if (channel == "mi" || channel == "xiaomi" || channel == "redmi") {
                    channel = "xiaomi";
                } else if (channel == "oneplus" || channel == "oppo" || channel == "reno" || channel == "find") {
                    channel = "oppo";
                } else if (channel == "vivo") {
                    channel = "vivo";
                }
                AdsInit.showNative = (bool)jsonData[channel]["showNative"];
                AdsInit.showBanner = (bool)jsonData[channel]["showBanner"];
                AdsInit.showInter = (bool)jsonData[channel]["showInter"];
                AdsInit.CloseBanner();
                AdsInit.InitInter();
                AdsInit.InitNativeAds();
            }
        }
    }

    private string GetChannel() {
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity")) {
                return jo.Call<string>("GetChannel");
            }
        }
    }


    void Update() {
        if (Input.GetKey(KeyCode.Escape) && !lastBackKey) {
            lastBackKey = true;
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
                using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity")) {
                    jo.Call("DoExit",1);
                }
            }
        } else
            lastBackKey = Input.GetKey(KeyCode.Escape);
    }

    public void ShowPaint() {
        AudioClips.instance.ButtonSFX();
        StartCoroutine(Gopaint());
    }

    IEnumerator Gopaint() {
        yield return new WaitForSeconds(0.4f);
        Analytics.PageBegin("GamePaint");
        SceneManager.LoadSceneAsync("SelectAlbum");
    }

    public void ShowMusic() {
        AudioClips.instance.ButtonSFX();
        StartCoroutine(GoMusic());
    }

    IEnumerator GoMusic() {
        yield return new WaitForSeconds(0.4f);
        Analytics.PageBegin("GameMusic");
        SceneManager.LoadSceneAsync("MusicGameMainMenu");
    }

    public void ShowSongs() {        
        AudioClips.instance.ButtonSFX();
        StartCoroutine(GoSongs());
    }

    IEnumerator GoSongs() {
        yield return new WaitForSeconds(0.4f);
		AudioSources.instance.MusicAudioSource().Pause();
        Analytics.PageBegin("GamePianoSong");
        SceneManager.LoadSceneAsync("Piano");
        isTypePiano = true;
    }

    public void ShowSounds() {
        AudioClips.instance.ButtonSFX();
        StartCoroutine(GoSounds());
    }

    IEnumerator GoSounds() {
        yield return new WaitForSeconds(0.4f);
		AudioSources.instance.MusicAudioSource().Pause();
        Analytics.PageBegin("GameSounds");
        SceneManager.LoadSceneAsync("SoundsMenu");
    }

    public void ChoseNextScene(int play) {
        if (play == 1) {
            Config.sharedConfig.GameMode = GameMode.ColorBlock;
            selectMode = 1;
        } else if (play == 2) {
            Config.sharedConfig.GameMode = GameMode.Classic;
            selectMode = 2;
        } else if (play == 3) {
            Config.sharedConfig.GameMode = GameMode.ColorBlock;
            selectMode = 3;
        } else if (play==4) {
            Config.sharedConfig.GameMode = GameMode.Classic;
            selectMode = 4;
        }
        AudioClips.instance.ButtonSFX();
        StartCoroutine("GoNextScene");
    }

    IEnumerator GoNextScene() {
        yield return new WaitForSeconds(0.4f);
        if (Config.sharedConfig.GameMode == GameMode.ColorBlock) {
            Analytics.PageBegin("GameColorBlock");
            SceneManager.LoadScene("ThemeSelectClassic");
        } else if (Config.sharedConfig.GameMode == GameMode.Classic) {
            Analytics.PageBegin("GameClassic");
            SceneManager.LoadScene("ThemeSelect");
        }
    }

    public void DownloadLLK() {
        Analytics.Event("LLK");
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity")) {
                jo.Call("GoLLK", 1);
            }
        }
    }

    public void DownloadPopStar() {
        Analytics.Event("PopStar");
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity")) {
                jo.Call("GoPopStar", 1);
            }
        }
    }
}
