/*
 * Shows a custom ad panel using an image cached on disk. On enable, an empty static list is
 * fetched with a SOAP POST. Otherwise a random entry is picked and shown if its image file exists,
 * and the list is refetched if not. After a fetch, the response text before the first '<' is
 * parsed as JSON. Each entry's image is downloaded and saved by package name, then the entry at
 * randomAdNo is displayed. Clicking the ad opens its store link and closes the panel.
 */
using UnityEngine;
using System.Collections;
using System.Xml;
using System.IO;
using LitJson;
using UnityEngine.UI;
using System.Net;

public class Webservice : MonoBehaviour {
	public GameObject customAdPanel;
	public GameObject AdImage;
    public static bool isLog;
	private string linkToFarward;
	private string filePath;
	/// <summary>
	/// adList and randomAdNo are static, so the list is fetched once per process.
	/// </summary>
	private static JsonData adList;
	private static int randomAdNo;
	void OnEnable(){
		
		Debug.Log ("PATH : "+Application.persistentDataPath + "/");
		// adList is null on the first enable in a process, so that enable always fetches.
		if (adList == null || adList.Count == 0) {

			POST ();

		} else {
		    // The integer Random.Range excludes its upper bound, keeping the index within
		    // 0..Count-1.
		    randomAdNo = Random.Range (0, adList.Count);
			string adPath = AdImagePath (adList [randomAdNo] ["PackageName"].ToString ());
			// A missing image file means the cache is incomplete, so the whole list is fetched
			// again.
			if (adPath != null && File.Exists (adPath)) {
				StartCoroutine (DisplayAd ());
			} else {
				POST ();
			}
		}
	}
	IEnumerator DisplayAd(){
		string adPath = AdImagePath (adList [randomAdNo] ["PackageName"].ToString ());
		// A package name that resolves outside the data folder gives no path, and the ad is
		// skipped.
		if (adPath == null) {
			Debug.Log ("Invalid PackageName : " + adList [randomAdNo] ["PackageName"].ToString ());
			yield break;
		}
		customAdPanel.SetActive (true);
		linkToFarward = adList [randomAdNo] ["StoreURL"].ToString ();
		Debug.Log ("Link to open : " + linkToFarward);
		WWW imgwww = new WWW ("file://" + adPath);
		// Even a local file loads over frames, so the image is read once the load is done.
		yield return imgwww;
		AdImage.transform.GetComponent<Image> ().sprite= Sprite.Create (imgwww.texture,new Rect(0,0,imgwww.texture.width, imgwww.texture.height),new Vector2(0.5f,0.5f), 100f, 0, SpriteMeshType.FullRect, Vector4.zero);
	}
	/// <summary>
	/// Declared async void, so the caller does not wait; any failure in the request is caught and
	/// logged below.
	/// </summary>
	async void POST(){
		Debug.Log ("Post Called");
		HttpWebRequest webRequest = CreateWebRequest ();
		XmlDocument xmlDoc = new XmlDocument ();
		xmlDoc.LoadXml (
			@"<?xml version=""1.0"" encoding=""utf-8""?>
                <soap:Envelope xmlns:xsi=""http://www.w3.org/2001/XMLSchema-instance"" xmlns:xsd=""http://www.w3.org/2001/XMLSchema"" xmlns:soap=""http://schemas.xmlsoap.org/soap/envelope/"">
                  <soap:Body>
                    <GetBrariVik xmlns=""http://tempuri.org/"">
                        <PackageName>com.example.edgebalance3d</PackageName>
                        <StoreID>1</StoreID>
                        <VersionType>0</VersionType>
                    </GetBrariVik>
                  </soap:Body>
                </soap:Envelope>");
		
		try{
			using (Stream stream = await webRequest.GetRequestStreamAsync ()) {
				xmlDoc.Save (stream);
			}

			using (WebResponse response = await webRequest.GetResponseAsync ()) {
				using (StreamReader rd = new StreamReader (response.GetResponseStream ())) {
					string soapResult = await rd.ReadToEndAsync ();
					// Only the text before the first '<' is passed on as JSON.
					string[] parts = soapResult.Split('<');
                    Debug.Log (parts [0]);
					StartCoroutine(GetImageData(parts [0]));
				}
			}

		}catch(System.Exception exc){
			Debug.Log ("Exc : " + exc);
		}
	}
	IEnumerator GetImageData(string receivedjson){
		Debug.Log ("GetImageData  called");
		adList = JsonMapper.ToObject (receivedjson);
		// Images download one after another, each yield waiting for its request; a failed download
		// is logged and the loop continues.
		for (int i = 0; i < adList.Count; i++) {
			string imageURL = adList [i]["ImageURL"].ToString ();
			WWW imgwww = new WWW (imageURL);
			yield return imgwww;
			if (imgwww.isDone && string.IsNullOrEmpty (imgwww.error)) {
				filePath = AdImagePath (adList [i]["PackageName"].ToString ());
				if (filePath == null) {
					Debug.Log ("Invalid PackageName : " + adList [i]["PackageName"].ToString ());
					continue;
				}
				File.WriteAllBytes (filePath, imgwww.bytes);
			} else {
				Debug.Log ("Error : " + imgwww.error);
			}
		}
		// DisplayAd shows whatever entry randomAdNo points to, which is 0 before any pick.
		if (adList.Count > 0) {
			StartCoroutine (DisplayAd ());
		}
	}
	public HttpWebRequest CreateWebRequest (){
        Debug.Log ("CreateWebRequest Called");
		HttpWebRequest webRequest = (HttpWebRequest)WebRequest.Create ("http://adservice.example/brarivik.asmx?op=getbrarivik");
        Debug.Log ("No Error ");
		webRequest.Headers.Add ("SOAP:Action");
		webRequest.ContentType = "text/xml;charset=\"utf-8\"";
		webRequest.Accept = "application/json";
		webRequest.Method = "POST";

		return webRequest;
	}
	public void CloseBtnClicked(){
		customAdPanel.SetActive (false);
	}
	private static string AdImagePath(string packageName){
		try {
			string baseDir = Path.GetFullPath (Application.persistentDataPath + "/");
			string full = Path.GetFullPath (Path.Combine (baseDir, packageName));
			// Accepts only paths strictly inside the data folder: "com.a.b" resolves to baseDir
			// plus "com.a.b", while "../x" leaves it and gives null; invalid path characters throw
			// ArgumentException, which also gives null.
			return (full.StartsWith (baseDir) && full.Length > baseDir.Length) ? full : null;
		} catch (System.ArgumentException) {
			return null;
		}
	}
	public void OnAdClicked(){
		Debug.Log ("Ad Clicked");
		// linkToFarward is set by DisplayAd, so a click needs an ad to have been displayed first.
		Application.OpenURL (linkToFarward);
		CloseBtnClicked ();
	}
}
