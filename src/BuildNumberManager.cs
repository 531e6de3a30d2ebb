/*
 * Shows a version label at startup, prefixing "v" to the iOS build string on iPhone and to the
 * Android string on every other platform.
 */
using UnityEngine;
using UnityEngine.UI;

public class BuildNumberManager : MonoBehaviour {

	public GameObject buildNumber;
	public string AndroidBuildNumber;
	public string iOSBuildNumber;

	// Use this for initialization
	void Start () {
		buildNumber.GetComponent<Text>().text = "v"+(Application.platform == RuntimePlatform.IPhonePlayer ? iOSBuildNumber : AndroidBuildNumber).ToString();

	}
}
