/*
 * When the standing Hero enters this trigger, it plays a sound, blocks the Hero's roll input and
 * waits 0.1 s. It then slides the Hero one cell in direct and snaps it to whole coordinates.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TranslationMark : MonoBehaviour {
    /// <summary>
    /// up and down slide along +z and −z, left and right along −x and +x; any other value leaves
    /// slideDirection at zero.
    /// </summary>
    public direction direct;
    static float complete_time = 0.2f;
    Vector3 slideDirection;
    GameObject hero;
    AudioSource audio;
    // Use this for initialization
    void Start() {
        audio = GameObject.Find("TranslationSound").GetComponent<AudioSource>();
        this.hero = GameObject.Find("Hero");
        if (direct == direction.up) {
            slideDirection = new Vector3(0, 0, 1);
        } else if (direct == direction.down) {
            slideDirection = new Vector3(0, 0, -1);
        } else if (direct == direction.left) {
            slideDirection = new Vector3(-1, 0, 0);
        } else if (direct == direction.right) {
            slideDirection = new Vector3(1, 0, 0);
        }
    }

    /// <summary>
    /// Unity runs OnTriggerEnter as a coroutine when it returns IEnumerator, which allows the 0.1 s
    /// wait.
    /// </summary>
    IEnumerator OnTriggerEnter(Collider other)
    {
        // Only a Hero in the stand condition slides; in other conditions it crosses the tile with
        // no effect.
        if (other.tag == "hero" && hero.GetComponent<roll>().con == roll.condition.stand)
        {
            audio.Play();
            hero.GetComponent<roll>().canMove = false;
            yield return new WaitForSeconds(0.1f);
            StartCoroutine(trans());
        }
    }
    IEnumerator trans() {
        float time = 0;
        // Speed is 2 / complete_time units per second; the last step moves only for the time left
        // of complete_time, so the block slides exactly 2 units, one cell.
        while (time < complete_time) {
            float step = Mathf.Min(Time.deltaTime, complete_time - time);
            hero.transform.position += slideDirection * step * (2 / complete_time);
            time += step;
            yield return null;
        }
        // Rounding removes the float drift left by the per-frame steps before input is allowed
        // again.
        hero.transform.position = new Vector3(Mathf.Round(hero.transform.position.x), Mathf.Round(hero.transform.position.y), Mathf.Round(hero.transform.position.z));
        hero.GetComponent<roll>().canMove = true;
    }
}
