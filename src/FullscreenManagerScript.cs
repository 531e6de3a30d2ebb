/*
 * Keeps the Android app in immersive fullscreen: each time the application focus event fires, it
 * asks the activity's content view to hide the status and navigation bars. On other platforms the
 * call returns at once.
 */
using UnityEngine;

public class FullscreenManagerScript : MonoBehaviour {

	void Start () {
	
	}

	void ensureAndroidFullscreen() {
		if (Application.platform != RuntimePlatform.Android)
			return;
		int sdk_ver = new AndroidJavaClass("android.os.Build$VERSION").GetStatic<int>("SDK_INT");
		// The flag combination is only requested from SDK level 19 upward, and lower levels are
		// left unchanged.
		if (sdk_ver >= 19) {
			AndroidJavaClass uiClass = new AndroidJavaClass("android.view.View");
			AndroidJavaObject activity = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
			// A view may only be changed from Android's UI thread, not the engine's.
			activity.Call("runOnUiThread", new AndroidJavaRunnable(() => {
				AndroidJavaObject view = activity.Call<AndroidJavaObject>("findViewById", new AndroidJavaClass("android.R$id").GetStatic<int>("content"));
				view.Call("setSystemUiVisibility", uiClass.GetStatic<int>("SYSTEM_UI_FLAG_LAYOUT_STABLE") | uiClass.GetStatic<int>("SYSTEM_UI_FLAG_LAYOUT_HIDE_NAVIGATION") | uiClass.GetStatic<int>("SYSTEM_UI_FLAG_LAYOUT_FULLSCREEN") | uiClass.GetStatic<int>("SYSTEM_UI_FLAG_HIDE_NAVIGATION") | uiClass.GetStatic<int>("SYSTEM_UI_FLAG_FULLSCREEN") | uiClass.GetStatic<int>("SYSTEM_UI_FLAG_IMMERSIVE_STICKY"));
			}));
		}
	}
	
	void OnApplicationFocus() {
        ensureAndroidFullscreen ();
	}
}
