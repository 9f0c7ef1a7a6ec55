using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Downloads each picture once per key and keeps it.
/// </summary>
public class PP_BufferManager : MonoBehaviour {
	Dictionary<string, Texture2D> mImgs = new Dictionary<string, Texture2D>();

	/// <summary>
	/// Calls back with the picture, or with null when the download fails.
	/// </summary>
	public void GetImg(string url, string key, Action<Texture2D> callback) {
		if(mImgs.ContainsKey(key)) {
			callback(mImgs[key]);
		}
		else {
			StartCoroutine(DownloadImg(url, key, callback));
		}
	}

	IEnumerator DownloadImg(string url, string key, Action<Texture2D> callback) {
		WWW www = new WWW(url);
		yield return www;

		Texture2D img = null;
		if(www.error == null) {
			img = www.texture;
			mImgs[key] = img;
		}
		www.Dispose();
		callback(img);
	}
}
