/*
 * Handles a piece falling off the board. It starts when this piece's trigger touches a
 * border-tagged collider, or when Flag is set to true. The piece then stops moving, its collider
 * becomes solid and gravity is enabled, and the Border object is hidden. After 0.5 s the move
 * counter is reset and the current scene is reloaded. Pieces tagged sepHero deactivate themselves
 * at Start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class lose : MonoBehaviour
{
    private roll rl;
    public Vector3 velocityDirection;
    public bool flag;
    public GameObject changeButton;
    private GameObject border;

    public float r1, r2; //r1:上界，r2:下界

    public bool Flag
    {
        get { return flag; }
        set
        {
            flag = value;
            if (flag)
            {
                // Every start of the failure shrinks the collider by a further 5 percent.
                GetComponent<BoxCollider>().size *= .95f;
                StartCoroutine(Lose());
            }
        }
    }

    // Use this for initialization
    void Awake()
    {
        if (gameObject.tag == "hero")
        {
            // Only hero-tagged pieces look up roll on a parent; sepHero pieces use their own
            // sepHeroRoll inside Lose.
            rl = GetComponentInParent<roll>();
        }
    }

    void Start()
    {
        changeButton = GameObject.Find("changeButton");
        border = GameObject.Find("Border");
        if (gameObject.tag == "sepHero")
        {
            // Split pieces start inactive.
            gameObject.SetActive(false);
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "border")
        {
            // A second border contact before the reload starts another Lose coroutine and shrinks
            // the collider again.
            flag = true;
            GetComponent<BoxCollider>().size *= .95f;
            StartCoroutine(Lose());
        }
    }

    private IEnumerator Lose()
    {
        if (this.gameObject.tag == "hero")
        {
            rl.canMove = false;
            // If the last roll began from a lying pose, gravity is turned on 0.05 s later through
            // Begin_Collider; from standing it is turned on at once.
            if (rl.precon != roll.condition.stand)
            {
                StartCoroutine(Begin_Collider());
            }
            else
            {
                this.gameObject.GetComponentInChildren<BoxCollider>().isTrigger = false;
                this.gameObject.GetComponentInChildren<Rigidbody>().useGravity = true;
            }
        }
        else
        {
            this.GetComponent<sepHeroRoll>().canMove = false;
            this.gameObject.GetComponent<BoxCollider>().isTrigger = false;
            this.gameObject.GetComponent<Rigidbody>().useGravity = true;
        }
        border.SetActive(false);
        yield return new WaitForSeconds(.5f);
        // The move counter is cleared before the reload, so the restarted level counts from zero.
        GameUI.move = 0;
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    public IEnumerator Begin_Collider()
    {
        yield return new WaitForSeconds(.05f);
        this.gameObject.GetComponentInChildren<BoxCollider>().isTrigger = false;
        this.gameObject.GetComponentInChildren<Rigidbody>().useGravity = true;
    }
}
