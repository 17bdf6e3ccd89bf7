/*
 * Drops the hero in at level start. It begins at y = 32 and waits 0.8 s, then falls 29 units in
 * 0.15 s and snaps to y = 2. On landing it plays a sound, becomes the controlled object and
 * enables roll 0.5 s later.
 */
using UnityEngine;

public class land : MonoBehaviour
{
    private float time;

    public Vector3 startPos;

    public AudioSource audio;   

    private float timer = 0.15f;   // 下落时间

    private float delayedTime = 0.8f;   // 延时

    // Use this for initialization
    void Start()
    {
        transform.position = new Vector3(transform.position.x, 32, transform.position.z);
        audio = GameObject.Find("land").GetComponent<AudioSource>();
        startPos = new Vector3(transform.position.x, 2, transform.position.z);
    }

    void FixedUpdate()
    {
        time += Time.deltaTime;
        if (delayedTime < time && time <= timer + delayedTime)
        {
            // A speed of 29/0.15 units per second carries it from 32 to about 3 over the fall
            // window; the snap to startPos then sets it exactly to 2.
            transform.position += new Vector3(0, -(29 / timer) * Time.deltaTime, 0);
        }
        if (time > timer + delayedTime)
        {
            transform.position = startPos;
            audio.Play();
            // From here on, swipe gestures steer this object.
            moveButton.objInControl = gameObject;
            StartCoroutine(MyInvoke.Delay(() => 
            {
                GetComponent<roll>().enabled = true;
            }, .5f));
            // Disabling this component stops FixedUpdate, so the landing runs only once.
            this.enabled = false;
        }
    }
}
