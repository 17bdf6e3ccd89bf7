/*
 * Shows the first child as a highlight box and plays "sepHero_changeAnim" from its start; 0.6 s
 * later setFalse hides the box and disables the Animator again. sepHeroRoll and ring call PlayAnim
 * when a split half takes control.
 */
using UnityEngine;

public class FXManage : MonoBehaviour {
    public GameObject boxCanvas;
    public bool flag = false;
    // Use this for initialization
    void Start() {
        boxCanvas = transform.GetChild(0).gameObject;
    }
    // Update is called once per frame
    void Update() {
        if (flag) {
            flag = false;
        }
    }
    public void PlayAnim() {
        boxCanvas.transform.eulerAngles = Vector3.zero;
        boxCanvas.SetActive(true);
        gameObject.GetComponent<Animator>().enabled = true;
        gameObject.GetComponent<Animator>().Play("sepHero_changeAnim", 0, 0f);
        Invoke("setFalse", 0.6f);
    }
    public void setFalse() {
        boxCanvas.SetActive(false);
        gameObject.GetComponent<Animator>().enabled = false;
    }
}
