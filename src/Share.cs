/*
 * When this object is clicked, captures the screen after the frame has rendered and saves it as a
 * time-stamped PNG under the persistent data path. Outside the editor, it then opens the Android
 * share chooser through a SEND intent carrying the image, a text and a subject.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using System;

public class Share : MonoBehaviour {
	private bool isProcessing;



	void OnMouseDown() {
		StartCoroutine(ShareScreenshot());
	}

	public IEnumerator ShareScreenshot() {
		isProcessing = true;

		// wait for graphics to render
		yield return new WaitForEndOfFrame();
		// Created after WaitForEndOfFrame because ReadPixels copies the finished frame; the
		// texture is destroyed as soon as it is encoded to PNG.
		Texture2D screenTexture = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, true);
		screenTexture.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
		screenTexture.Apply();

		byte[] dataToSave = screenTexture.EncodeToPNG();
		Destroy(screenTexture);
		// The name has one-second resolution, so two captures in the same second write to the same
		// file.
		string destination = Path.Combine(Application.persistentDataPath, System.DateTime.Now.ToString("yyyy-MM-dd-HHmmss") + ".png");

		File.WriteAllBytes(destination, dataToSave);

		// The Android Java calls run only on a device; in the editor the PNG is still written.
		if(!Application.isEditor)
		{
			AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
			AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
			intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));

			AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
			AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject>("parse", "file://" + destination);
			intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_STREAM"), uriObject);

			intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), "Edge balance is an amazing Game");
			intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), "SUBJECT");
			intentObject.Call<AndroidJavaObject>("setType", "image/png");

			// option for the intent launcher
			AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
			currentActivity.Call("startActivity", intentObject);
		}

		isProcessing = false;
		GetComponent<GUITexture>().enabled = true;
	}



}
