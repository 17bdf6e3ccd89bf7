/*
 * Checks the two halves every physics step and merges them into Hero once sepHero1 is active and
 * they lie exactly 2 units apart. With equal x this is a vertical merge: 270° about x and verlie.
 * With equal z it is a horizontal merge: 270° about z and horilie. Both halves are hidden and Hero
 * appears at their midpoint.
 */
using UnityEngine;
public class combineSepHero : MonoBehaviour {
    public GameObject sepHero1;
    public GameObject sepHero2;
    public GameObject hero;
    public Vector3 sep1Pos;
    public Vector3 sep2Pos;
    public Vector3 heroPos;
    public Vector3 centerPos;
    /// <summary>
    /// GameObject.Find skips inactive objects, so both halves and Hero must be active when Awake
    /// runs.
    /// </summary>
    void Awake() {
        sepHero1 = GameObject.Find("sepHero1");
        sepHero2 = GameObject.Find("sepHero2");
        hero = GameObject.Find("Hero");
        sep1Pos = sepHero1.transform.position;
        sep2Pos = sepHero2.transform.position;
    }
    void FixedUpdate() {
        sep1Pos = sepHero1.transform.position;
        sep2Pos = sepHero2.transform.position;
        //上下合并
        //竖
        if (sep1Pos.x == sep2Pos.x  && sepHero1.activeInHierarchy) {
            // Example: sepHero1 at (0,1,4) and sepHero2 at (0,1,2) give centerPos (0,1,3).
            if (sep1Pos.z == sep2Pos.z + 2 || sep1Pos.z == sep2Pos.z - 2 ) {
                centerPos = (sep1Pos + sep2Pos) / 2;
                hero.transform.eulerAngles = new Vector3(270, 0, 0);
                hero.GetComponent<roll>().con = roll.condition.verlie;
                sepHero1.SetActive(false);
                sepHero2.SetActive(false);
                hero.transform.position = centerPos;
                hero.SetActive(true);
            }
        }
        //横
        if (sep1Pos.z == sep2Pos.z && sepHero1.activeInHierarchy) {
            if (sep1Pos.x == sep2Pos.x + 2 || sep1Pos.x == sep2Pos.x - 2) {
                centerPos = (sep1Pos + sep2Pos) / 2;
                hero.transform.eulerAngles = new Vector3(0, 0, 270);
                hero.GetComponent<roll>().con = roll.condition.horilie;
                sepHero1.SetActive(false);
                sepHero2.SetActive(false);
                hero.transform.position = centerPos;
                hero.GetComponent<roll>().enabled = true;
                hero.SetActive(true);
            }
        }
    }
}
