using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Needs a Text component on the same GameObject, or GetComponent returns null and Start throws.
/// </summary>
public class test : MonoBehaviour {
	private void Start () {
		// Save key is "LevelSteps" plus the current level number, such as "LevelSteps3" for level
		// 3.
		GetComponent<Text> ().text = "Your Least Steps: " + ES2.Load<int> ("LevelSteps" + win.level.ToString());
	}
}
