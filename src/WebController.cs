/*
 * Sends HTTP requests through a lazily created, scene-persistent component so that static code can
 * run coroutines. Send starts SendData on that instance. SendData prefixes the path with the
 * server stored in PlayerPrefs under the server key, or a fallback, then posts the form when one
 * is given and otherwise sends a plain request.
 */
using UnityEngine;
using System.Collections;
using System.Security.Cryptography;
using System.Text;

public class WebController : MonoBehaviour
{
    private static WebController _instance;
    public static WebController instance
    {
        get 
        {
		    if(_instance == null)
		    {
			    var obj = new GameObject();
			    obj.name = "WebController";
			    // DontDestroyOnLoad keeps the object, and the coroutines running on it, alive
			    // across scene loads.
			    DontDestroyOnLoad(obj);
			    _instance = obj.AddComponent<WebController>();
		    }
		    return _instance;
	    }
    }
   
   static Encoding encode = Encoding.UTF8;
   public static void Send(string url, WWWForm form, CallBack func)
   {
        instance.StartCoroutine(SendData(url, form, func));
   }

   private static IEnumerator SendData(string url, WWWForm form, CallBack func)
   {
       WWW w;
       if (form != null)
       {
           w = new WWW(PlayerPrefs.GetString("server", "203.0.113.10:8000") + url, form);
       }
       else
       {
           w = new WWW(PlayerPrefs.GetString("server", "203.0.113.10:8000") + url);
       }
       yield return w;
       if (w.error != null)
       {
	        print(w.error);
            yield break;
       }
        // Only a request without error calls back, with the response body as text.
        func(w.text);
   }
    
}
