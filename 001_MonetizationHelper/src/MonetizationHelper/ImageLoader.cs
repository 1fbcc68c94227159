/*
 * Downloads an image from a URL in a coroutine and, once the request finishes, uses it as this
 * object's GUITexture texture.
 */
using UnityEngine;
using System.Collections;
 
namespace MonetizationHelper
{
	public class ImageLoader : MonoBehaviour {
	    public void LoadFromURL(string url) {
	        StartCoroutine(LoadImageFromURL(url));
	    }
	 
	    private IEnumerator LoadImageFromURL(string url) {
	        WWW www = new WWW(url);
	        yield return www;
	        gameObject.GetComponent<GUITexture>().texture = www.texture; 
	        www.Dispose();
	    }
	}
}
