/*
 * Moves whichever split half has this component enabled. Each physics step, while canMove holds, a
 * Space press or changeBegan hands control to sepOther. An arrow key or one of the four button
 * flags starts a 90° roll about one bottom edge, which counts as a move. A roll lasts 90/speed
 * seconds and then clears its flags and plays the landing sound; no new roll or switch starts
 * while it runs.
 */
using UnityEngine;
using UnityEngine.UI;
public class sepHeroRoll : MonoBehaviour {
    public AudioSource changeSepHeroAudio;
    /// <summary>
    /// The other half, found by name in Start; switching enables its component and disables this
    /// one.
    /// </summary>
    public GameObject sepOther;
    //旋转使用的两个参数
    private float time;
    /// <summary>
    /// Base rotation rate in degrees per second, set to 450 in Start, which gives a roll time of
    /// 90/450 = 0.2 s.
    /// </summary>
    private float speed;
    //旋转的中心点
    public Vector3 uppos;
    public Vector3 downpos;
    public Vector3 leftpos;
    public Vector3 rightpos;
    //控制旋转的bool常量
    public bool isrolling;
    private bool isuproll;
    private bool isdownroll;
    private bool isleftroll;
    private bool isrightroll;
    //手机控制
    public bool upBtn;
    /// <summary>
    /// Set by on-screen buttons and cleared only when their roll starts, so one set during a roll
    /// starts the next roll as soon as the current one ends.
    /// </summary>
    public bool downBtn;
    public bool leftBtn;
    public bool rightBtn;
    public bool canMove = true;
    public AudioSource audio;
    public Text moveText;
    /// <summary>
    /// Set by tap's OnTap and cleared only on a switch, so a tap during a roll takes effect after
    /// the roll.
    /// </summary>
    public bool changeBegan;
    void Start() {
        changeSepHeroAudio = GameObject.Find("ChangeSepHeroSound").GetComponent<AudioSource>();
        audio = GameObject.Find("roll").GetComponent<AudioSource>();
        moveText = GameObject.Find("Text_StepNum").GetComponent<Text>();
        speed = 450;
        //分离时，确认哪个hero为激活；
        if (this.gameObject.name == "sepHero2") {
            sepOther = GameObject.Find("sepHero1");
            this.enabled = false;
        }
        //方块分躯体
        if (this.gameObject.name == "sepHero1") {
            sepOther = GameObject.Find("sepHero2");
            this.enabled = false;
        }
    }
    private void OnEnable() {
        canMove = true;
    }
    void FixedUpdate() {
        if (canMove) {
            //切换
            if (Input.GetKeyDown(KeyCode.Space) || changeBegan) {
                if (!isrolling) {
                    changeSepHeroAudio.Play();
                    changeBegan = false;
                    gameObject.GetComponent<FXManage>().boxCanvas.SetActive(false);
                    gameObject.GetComponent<Animator>().enabled = false;
                    // Pointing moveButton.objInControl at the other half also redirects taps to
                    // it.
                    moveButton.objInControl = sepOther;
                    sepOther.GetComponent<sepHeroRoll>().enabled = true;
                    sepOther.GetComponent<FXManage>().PlayAnim();
                    this.enabled = false;
                    // Returning ends the step, so the half that just lost control starts no roll.
                    return;
                }

            }
            if (!isrolling) {
                // Between rolls the position is snapped to whole units, removing RotateAround
                // drift before pivots are taken from it.
                transform.position = new Vector3(Mathf.Round(transform.position.x), Mathf.Round(transform.position.y), Mathf.Round(transform.position.z));
            }
            // Down starts the isuproll roll about uppos. Branches run in the order down, up,
            // right, left; once one sets isrolling, the later ones do nothing and keep their
            // button flags.
            if (Input.GetKey("down") || downBtn) {
                if (!isrolling) {
                    gameObject.GetComponent<FXManage>().boxCanvas.SetActive(false);
                    // Each roll adds one to the shared GameUI.move counter and shows it in the
                    // step label.
                    GameUI.move += 1;
                    moveText.text = GameUI.move.ToString();
                    //转动轴心
                    uppos = transform.position;
                    // All four pivots are refreshed though one is used: each lies one unit below
                    // the centre and one unit along −z, +z, +x or −x, matching a 2-unit cube.
                    uppos += new Vector3(0, -1, -1);
                    downpos = transform.position;
                    downpos += new Vector3(0, -1, 1);
                    leftpos = transform.position;
                    leftpos += new Vector3(1, -1, 0);
                    rightpos = transform.position;
                    rightpos += new Vector3(-1, -1, 0);

                    isrolling = true; isuproll = true; downBtn = false;
                }

            }
            // Up rolls with isdownroll about downpos, the +z edge.
            if (Input.GetKey("up") || upBtn) {
                if (!isrolling) {
                    gameObject.GetComponent<FXManage>().boxCanvas.SetActive(false);

                    GameUI.move += 1;
                    moveText.text = GameUI.move.ToString();

                    //转动轴心
                    uppos = transform.position;
                    uppos += new Vector3(0, -1, -1);
                    downpos = transform.position;
                    downpos += new Vector3(0, -1, 1);
                    leftpos = transform.position;
                    leftpos += new Vector3(1, -1, 0);
                    rightpos = transform.position;
                    rightpos += new Vector3(-1, -1, 0);
                    isrolling = true; isdownroll = true; upBtn = false;
                }

            }
            // Right rolls with isleftroll about leftpos, the +x edge.
            if (Input.GetKey("right") || rightBtn) {
                if (!isrolling) {
                    gameObject.GetComponent<FXManage>().boxCanvas.SetActive(false);
                    GameUI.move += 1;
                    moveText.text = GameUI.move.ToString();

                    //转动轴心
                    uppos = transform.position;
                    uppos += new Vector3(0, -1, -1);
                    downpos = transform.position;
                    downpos += new Vector3(0, -1, 1);
                    leftpos = transform.position;
                    leftpos += new Vector3(1, -1, 0);
                    rightpos = transform.position;
                    rightpos += new Vector3(-1, -1, 0);
                    isrolling = true; isleftroll = true; rightBtn = false;
                }

            }
            // Left rolls with isrightroll about rightpos, the −x edge.
            if (Input.GetKey("left") || leftBtn) {
                if (!isrolling) {
                    gameObject.GetComponent<FXManage>().boxCanvas.SetActive(false);

                    GameUI.move += 1;
                    moveText.text = GameUI.move.ToString();

                    //转动轴心
                    uppos = transform.position;
                    uppos += new Vector3(0, -1, -1);
                    downpos = transform.position;
                    downpos += new Vector3(0, -1, 1);
                    leftpos = transform.position;
                    leftpos += new Vector3(1, -1, 0);
                    rightpos = transform.position;
                    rightpos += new Vector3(-1, -1, 0);
                    isrolling = true; isrightroll = true; leftBtn = false;
                }

            }
        }
        //判断结束时间
        if (isrolling) {
            // The timer runs before the rotation code below, so the step that reaches 90/speed
            // ends the roll without rotating further.
            time += Time.deltaTime;
            if (time >= 90 / speed) {
                if (isuproll) { isuproll = false; }
                if (isdownroll) { isdownroll = false; }
                if (isleftroll) { isleftroll = false; }
                if (isrightroll) { isrightroll = false; }
                isrolling = false;
                time = 0;
                audio.Play();

            }
        }
        //开始动画
        if (isuproll && isrolling) {
            // While speed*time is at most 45, the first 0.1 s, the rate is 225°/s, then 675°/s:
            // 0.1×225 + 0.1×675 = 90°, a quarter turn that starts slow and finishes fast.
            if (speed * time <= 45) {
                transform.RotateAround(uppos, Vector3.left, 0.5f * speed * Time.deltaTime);
            }
            if (speed * time > 45) {
                transform.RotateAround(uppos, Vector3.left, 1.5f * speed * Time.deltaTime);
            }
        }
        if (isdownroll && isrolling) {
            if (speed * time <= 45) {
                transform.RotateAround(downpos, Vector3.right, 0.5f * speed * Time.deltaTime);
            }
            if (speed * time > 45) {
                transform.RotateAround(downpos, Vector3.right, 1.5f * speed * Time.deltaTime);
            }
        }
        if (isleftroll && isrolling) {
            if (speed * time <= 45) {
                transform.RotateAround(leftpos, Vector3.back, 0.5f * speed * Time.deltaTime);
            }
            if (speed * time > 45) {
                transform.RotateAround(leftpos, Vector3.back, 1.5f * speed * Time.deltaTime);
            }
        }
        if (isrightroll && isrolling) {
            if (speed * time <= 45) {
                transform.RotateAround(rightpos, Vector3.forward, 0.5f * speed * Time.deltaTime);
            }
            if (speed * time > 45) {
                transform.RotateAround(rightpos, Vector3.forward, 1.5f * speed * Time.deltaTime);
            }

        }

    }
    private float adjust(float x) {
        float result = 0;
        if (x < 50) {
            result = 0;
        }
        if (x > 50 && x < 150) {
            result = 90;
        }
        if (x > 150 && x < 230) {
            result = 180;
        }
        if (x > 230 && x < 300) {
            result = 270;
        }
        return result;
    }
}
