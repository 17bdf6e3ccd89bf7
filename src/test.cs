using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Needs a Text component on the same GameObject, or GetComponent returns null and Start throws.
/// </summary>
public class test : MonoBehaviour {
	private void Start () {
		// The least steps are kept in GameInitScript's record of the current level.
		GetComponent<Text> ().text = "Your Least Steps: " + GameInitScript.GetLevelInfo(win.level).least_step;
	}
}
