/*
 * Shares a texture on Android. shareImage stores the texture and score, then, unless isProcessing
 * is set, encodes the texture to PNG and writes it under persistentDataPath with a timestamped
 * name. Outside the editor it builds an ACTION_SEND intent with the file URI, message text and
 * subject, and starts it from Unity's current activity. The work runs synchronously, so
 * isProcessing is set and cleared within one call.
 */
using UnityEngine;
using System;
using System.Diagnostics;
using System.IO;


public class ShareImage : MonoBehaviour {
	public static ShareImage Instance;

	private bool isProcessing;

	private string subject = "Rogue Ninja";
	private string imageName = "your image name";
	private Texture2D texToShare;
	private int scoreToShare;

	private string shareText = "Check out my High Score!";
	private string gameLink = "Download the game on play store at \nhttps://play.google.com/store/apps/details?id=com.zenranex.RogueNinja&pcampaignid=GPC_shareGame";
	
	void Awake()
	{
		Instance = this;
	}

	public void shareImage(Texture2D texture, int score)
	{
		scoreToShare = score;
		texToShare = texture;
		// Texture and score are stored before the check, so a call made while busy still
		// overwrites them.
		if (!isProcessing)
			ShareScreenshotAndroid ();
	}

	void ShareScreenshotAndroid()
	{
		isProcessing = true;
		byte[] dataToSave = texToShare.EncodeToPNG();
		// The name uses local time to the second (yyyy-MM-dd-HHmmss), so two shares in the same
		// second write the same file.
		string destination = Path.Combine (Application.persistentDataPath, System.DateTime.Now.ToString ("yyyy-MM-dd-HHmmss") + ".png");
		
		UnityEngine.Debug.Log (destination);
		File.WriteAllBytes (destination, dataToSave);
		
		// In the editor only the PNG is written; the Java bridge calls run only in player builds.
		if (!Application.isEditor)
		{
			AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
			AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
			intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
			
			AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
			AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject>("parse", "file://" + destination);
			
			intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_STREAM"), uriObject);
			// The message is shareText followed directly by gameLink, with nothing inserted
			// between them.
			intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), shareText + gameLink);
			intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), subject);
			intentObject.Call<AndroidJavaObject>("setType", "image/png");
			
			AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
			
			// The intent is started directly, not wrapped in a chooser.
			currentActivity.Call("startActivity", intentObject);
		}
		isProcessing = false;	
	}
}
