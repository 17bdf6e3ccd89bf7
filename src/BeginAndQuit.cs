/*
 * Begin loads the "selectLevel" scene 0.2 seconds after it is called, with the wait run as a
 * coroutine.
 */
using UnityEngine;
using UnityEngine.UI;

public class BeginAndQuit : MonoBehaviour
{
    public Button begin;
    private static System.Action ac;

    public void Begin()
    {
        StartCoroutine(MyInvoke.Delay(() => { Application.LoadLevel("selectLevel"); }, .2f));

    }
}
