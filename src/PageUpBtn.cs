using UnityEngine;

/// <summary>
/// Empty marker component; Start and Update do nothing.
/// </summary>
public class PageUpBtn : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
