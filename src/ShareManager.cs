/*
 * Copies the frame shown by Source's render texture into a reused Texture2D and displays it in
 * ScreenPhoto. On request, it writes that image as a PNG named with a timestamp in the persistent
 * data folder. Outside the editor it then opens an Android share chooser carrying the image and a
 * localized message with the score. A share encodes screenTexture, which exists only after
 * MakeScreenShot's coroutine has run once. isProcessing blocks a second share while one is in
 * progress.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public class ShareManager : MonoBehaviour {

    public RawImage Source;
    public RawImage ScreenPhoto;

    public Text ScoreText;

    /// <summary>
    /// Taken from Source in Start; the as-cast gives null if Source's texture is not a
    /// RenderTexture.
    /// </summary>
    private RenderTexture RT;

    private Texture2D screenTexture; 

    /// <summary>
    /// True for the span of one share coroutine; StartShareScreenshot ignores calls while it is
    /// set.
    /// </summary>
    private bool isProcessing;

    // Use this for initialization
    void Start () {
        RT = Source.texture as RenderTexture;
	}

    public void StartShareScreenshot()
    {
        if (!isProcessing)
        {
            StartCoroutine(ShareScreenshot());
        }
    }

    public void UpdateScoreText(int Score)
    {
        ScoreText.text = Score.ToString();
    }

    public void MakeScreenShot()
    {
        StartCoroutine(MakeScreenshotCoroutine());
    }

    /// <summary>
    /// Waits 0.1 s so the render texture holds the current score before its pixels are read.
    /// ReadPixels copies from the active RenderTexture into a buffer of the same size, made once and
    /// reused by every later capture.
    /// </summary>
    private IEnumerator MakeScreenshotCoroutine()
    {
        yield return new WaitForSeconds(0.1f);
        RenderTexture.active = RT;

        if (screenTexture == null)
        {
            screenTexture = new Texture2D(RT.width, RT.height, TextureFormat.RGB24, false);
        }
        screenTexture.ReadPixels(new Rect(0, 0, screenTexture.width, screenTexture.height), 0, 0);
        // Apply uploads the read pixels, so ScreenPhoto shows this capture rather than the
        // previous one.
        screenTexture.Apply();

        ScreenPhoto.texture = screenTexture;
    }

    private IEnumerator ShareScreenshot()
    {
        isProcessing = true;

        yield return new WaitForSeconds(0.1f);
        Debug.Log(1);
        // Throws if no capture has been made yet, because only MakeScreenshotCoroutine creates
        // screenTexture.
        byte[] dataToSave = screenTexture.EncodeToPNG();

        // The name has one-second resolution, so two shares within the same second write the same
        // path, and the later write replaces the earlier file.
        string destination = Path.Combine(Application.persistentDataPath,
                               System.DateTime.Now.ToString("yyyy-MM-dd-HHmmss") + ".png");

        File.WriteAllBytes(destination, dataToSave);

        // The Android bridge calls run only on a device; in the editor the PNG is still written
        // but nothing is shared.
        if (!Application.isEditor)
        {
            AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
            AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
            intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));

            AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
            AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject>("parse", "file://" + destination);

            intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), Managers.localizationManager.GetLocalizatedString("look"));
            // The message joins two localized strings around the score currently shown in
            // ScoreText, then appends the store link and a hashtag.
            intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), Managers.localizationManager.GetLocalizatedString("i_just_get") + " " + ScoreText.text + " " + Managers.localizationManager.GetLocalizatedString("in_daadoo") + " https://play.google.com/store/apps/details?id=com.IxneTro.daadooplanetexpress #DaaDooPlanetExpress");

            intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_STREAM"), uriObject);
            intentObject.Call<AndroidJavaObject>("setType", "image/png");
            AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");

            AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");

            // The chooser lets the user pick the receiving app; its title is the localized share
            // string.
            AndroidJavaObject jChooser = intentClass.CallStatic<AndroidJavaObject>("createChooser", intentObject, Managers.localizationManager.GetLocalizatedString("share"));
            currentActivity.Call("startActivity", jChooser);
        }

        isProcessing = false;
    }
}
