/*
 * Splits a standing Hero into its two halves. Entering the trigger freezes Hero and starts the
 * timer in Update, which hides Hero from 0.3 s. On the first frame from 0.6 s, the halves are
 * moved to sepHeroPos and shown. sepHero[0] gets its highlight, its children, its sepHeroRoll and
 * control, and the switch button appears. The timer then stops.
 */
using System.Collections.Generic;
using UnityEngine;
public class ring : MonoBehaviour {
    /// <summary>
    /// Both lists need two entries, matched by index, before Awake; the constructor argument only
    /// sets capacity.
    /// </summary>
    public List<GameObject> sepHero = new List<GameObject>(2);
    public List<Vector3> sepHeroPos = new List<Vector3>(2);
    private int i;
    private bool flag;
    private float time;
    private AudioSource audio;
    private GameObject hero;
    private GameObject changeSepHeroBtn;
    // Use this for initialization
    void Awake() {
        //load两个分离的人
        this.sepHero[0] = GameObject.Find("sepHero1");
        this.sepHero[1] = GameObject.Find("sepHero2");
        this.changeSepHeroBtn = GameObject.Find("UI Canvas").transform.Find("Btn_ChangeSepHero").gameObject;
        audio = GameObject.Find("RingSound").GetComponent<AudioSource>();
    }
    void OnTriggerEnter(Collider other) {
        if (other.tag == "hero") {
            // The tagged collider is a child of the block, so its parent is taken as Hero.
            hero = other.gameObject.transform.parent.gameObject;
            if (hero.GetComponent<roll>().con == roll.condition.stand) {
                flag = true;
                hero.GetComponent<roll>().canMove = false;
                audio.Play();
            }
        }
    }
    void Update() {
        if (flag) {
            time += Time.deltaTime;
        }
        // Before any entry time stays 0, so neither branch runs and hero is never read while still
        // null.
        if (time >= 0.3f && time < 0.5f) {

            hero.SetActive(false);
        }

        else if (time >= 0.6f && time < 1.0f) {
            while (i < sepHero.Count) {
                sepHero[i].transform.position = sepHeroPos[i];
                sepHero[i].SetActive(true);
                i++;
            }
            i = 0;
            sepHero[0].GetComponent<FXManage>().PlayAnim();
            //加载子物体
            foreach (Transform child in sepHero[0].transform) {
                child.gameObject.SetActive(true);
            }
            moveButton.objInControl = sepHero[0];
            changeSepHeroBtn.SetActive(true);
            sepHero[0].GetComponent<sepHeroRoll>().enabled = true;
            flag = false;
            time = 0f;
        }
    }
}
