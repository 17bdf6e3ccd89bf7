/*
 * Keeps the attached object alive across scene loads, starting from its first Start.
 */
using UnityEngine;

public class DontDestroy : MonoBehaviour {

	void Start ()
    {
        DontDestroyOnLoad(gameObject);
	}
}
