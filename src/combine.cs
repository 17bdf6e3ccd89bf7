/*
 * Sits on sepHero1 and joins the two halves back into Hero. Each physics step caches both
 * positions and their midpoint. When sepHero2 stays in this trigger within 2.1 units and the
 * halves share z or x, Hero is rotated to lie along that line, set to horilie or verlie, placed at
 * the midpoint and re-enabled. heroCome then hides both halves and the switch button and gives
 * control back to Hero.
 */
using UnityEngine;
public class combine : MonoBehaviour {
    public GameObject sep2;
    public Vector3 sep1Pos;
    public Vector3 sep2Pos;
    public Vector3 centerPos;
    public GameObject hero;
    private GameObject changeSepHeroBtn;
    public bool flag = false;
    /// <summary>
    /// GameObject.Find returns only active objects, so sepHero2 and Hero must be active here; the
    /// button is reached through transform.Find, which also finds inactive children.
    /// </summary>
    void Awake() {
        sep2 = GameObject.Find("sepHero2");
        hero = GameObject.Find("Hero");
        changeSepHeroBtn = GameObject.Find("UI Canvas").transform.Find("Btn_ChangeSepHero").gameObject;
    }
    void FixedUpdate() {
        sep1Pos = transform.position;
        sep2Pos = sep2.transform.position;
        centerPos = (sep1Pos + sep2Pos) / 2;
    }
    void OnTriggerStay(Collider other) {
        // Adjacent halves sit 2 units apart, so the 2.1 limit leaves a margin for float error.
        if (other.gameObject.name == "sepHero2" && Vector3.Distance(sep1Pos, sep2Pos) <= 2.1f) {
            if (sep1Pos.z == sep2Pos.z) {
                hero.transform.eulerAngles = new Vector3(0, 0, 90);
                hero.GetComponent<roll>().con = roll.condition.horilie;
                gameObject.GetComponent<sepHeroRoll>().enabled = false;
                sep2.GetComponent<sepHeroRoll>().enabled = false;
                hero.transform.position = centerPos;
                hero.GetComponent<roll>().enabled = true;
                heroCome();
            } else if (sep1Pos.x == sep2Pos.x) {
                hero.transform.eulerAngles = new Vector3(90, 0, 0);
                hero.GetComponent<roll>().con = roll.condition.verlie;
                gameObject.GetComponent<sepHeroRoll>().enabled = false;
                sep2.GetComponent<sepHeroRoll>().enabled = false;
                hero.transform.position = centerPos;
                hero.GetComponent<roll>().enabled = true;
                heroCome();
            }
        }
    }
    public void heroCome() {
        sep2.SetActive(false);
        gameObject.SetActive(false);
        hero.SetActive(true);
        changeSepHeroBtn.SetActive(false);
        moveButton.objInControl = hero;
    }
}
