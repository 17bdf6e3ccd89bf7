/*
 * Starts a bundle update from a UI click and reports its progress. Start subscribes four handlers
 * to the shared GameUpdater instance, so Start must run before a click reaches DoUpdate. A click
 * starts the update, replaces the sibling Text with an in-progress message and hides both this
 * button and Btn_No. Per-bundle progress, completion and failures are only logged; the all-done
 * handler shows Btn_Exit and a completion message.
 */
using UnityEngine;
using UnityEngine.UI;
using newx;
using UnityEngine.EventSystems;

public class BeginUpdateBtn : MonoBehaviour, IPointerClickHandler
{
    GameUpdater updater;
    // Use this for initialization
    void Start()
    {
        updater = GameUpdater.instance;
        updater.OnOneUpdated += OnOneUpdated;
        updater.OnAllUpdated += OnAllUpdated;
        updater.OnOneUpdating += OnOneUpdating;
        updater.OnOneFailed += OnOneFailed;
    }


    public void OnPointerClick(PointerEventData eventData)
    {
        // The download address comes from the "updateUrl" PlayerPrefs key, or a built-in default
        // when that key is absent.
        updater.DoUpdate("publish/vc", PlayerPrefs.GetString("updateUrl", "http://updates.example/android/vc"), "password");
        transform.parent.Find("Text").GetComponent<Text>().text = "正在更新，请稍后";
        gameObject.SetActive(false);
        transform.parent.Find("Btn_No").gameObject.SetActive(false);

    }
    void OnOneUpdating(UpdateInfo info)
    {
        Debug.Log("Update progress:" + info.totalSizeUpdated + "/" + info.totalSize);
    }
    void OnOneUpdated(UpdateInfo info)
    {
        Debug.Log("Bundle update completed!! Name: " + info.bundleName + " Size:" + info.bundleSize);
        Debug.Log("Update counter:" + info.numBundleUpdated + "/" + info.numBundle);
    }
    void OnAllUpdated(UpdateInfo info)
    {
        Debug.Log("All bundles update COMPLETE!!!");
        transform.parent.Find("Btn_Exit").gameObject.SetActive(true);
        transform.parent.Find("Text").GetComponent<Text>().text = "更新完成";
    }
    void OnOneFailed(UpdateInfo info)
    {
        Debug.Log("Update error.File name:" + info.bundleName);
    }
}
