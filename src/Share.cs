/*
 * Static helpers that call into Android Java code. share gets a plugin singleton through its
 * static instance method and calls ShareOnClick. The two leadBolt methods wrap the current
 * activity and load an ad by id. They use AndroidJavaClass, so they work only in an Android
 * player.
 */
using UnityEngine;

public class Share : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	// The main menu's Share button sends this message.
	void CallToShareMethod(){
		share();
	}

	public static void share(){
		AndroidJavaClass _refPlugins = new AndroidJavaClass ("com.drasadex.commandostrike.Plugins");
		AndroidJavaObject _objPlugins = _refPlugins.CallStatic<AndroidJavaObject> ("instance");
		_objPlugins.Call ("ShareOnClick");
	}

	public static void leadBolt(){
		AndroidJavaClass _unityPlayer = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		AndroidJavaObject _currentActivity = _unityPlayer.GetStatic<AndroidJavaObject> ("currentActivity");
		// The using block releases the Java object reference once loadAd returns.
		using (AndroidJavaObject _leadBolt = new AndroidJavaObject ("com.unity.wrapper.LeadBoltUnity" , _currentActivity)) {
			_leadBolt.Call ("loadAd" , "YOUR_LEADBOLT_AD_ID");
		}
	}

	public static void leadBoltWall(){
		AndroidJavaClass _unityPlayer = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		AndroidJavaObject _currentActivity = _unityPlayer.GetStatic<AndroidJavaObject> ("currentActivity");
		using (AndroidJavaObject _leadBolt = new AndroidJavaObject ("com.unity.wrapper.LeadBoltUnity" , _currentActivity)) {
			_leadBolt.Call ("loadAd" , "YOUR_LEADBOLT_WALL_AD_ID");
		}
	}
}
