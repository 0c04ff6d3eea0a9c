using UnityEngine;
using JigsawPro;
using Push;
using UnityEngine.UI;

public class AdsInit : MonoBehaviour {

    public static bool showBanner = false;
    public static bool showNative;//是否展示原生广告
    public static bool showInter;//是否展示插屏广告

    #region Banner
    public static void InitBanner() {
        if (!showBanner)
            return;
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity")) {
                jo.Call("AddBannerAds",1);
            }
        }
    }

    public static void CloseBanner() {
        if (!showBanner)
            return;
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity")) {
                jo.Call("DestoryAds", 1);
                
            }
        }
    }
    #endregion

    #region Inter

    public static void InitInter() {
        if (!showInter)
            return;
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity")) {
                jo.Call("InitInter",1);
            }
        }
    }

    public static void ShowInter() {
        if (!showInter)
            return;
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity")) {
                jo.Call("ShowInter",1);
            }
        }
    }
    #endregion

    #region NativeAds

    public static void InitNativeAds() {
        if (!showNative)
            return;
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity")) {
                jo.Call("InitNativeAd",1);
            }
        }
    }


    public static void ShowNativeAds() {
        if (!showNative)
            return;
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity")) {
                jo.Call("ShowNativeAd",1);
            }
        }
    }

    public static void HideNativeAds() {
        if (!showNative)
            return;
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity")) {
                jo.Call("HideNativeAd",1);
            }
        }
    }
    #endregion
}
