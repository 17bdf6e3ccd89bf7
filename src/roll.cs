/*
 * Rolls the hero block one step at a time, driven by arrow keys or by direction flags set from
 * buttons and swipes in the physics loop. Each move computes four pivot points from the current
 * position and pose, updates con to the new pose and starts the rolling phase. The static
 * isrolling flag is shared by every roll instance, so no instance starts a move while any block is
 * rolling. A roll rotates 90° about one pivot over 90/speed = 0.2 s. The transform is then snapped
 * to whole units and right angles.
 */
using UnityEngine;
using UnityEngine.UI;

public class roll : MonoBehaviour
{
    /// <summary>
    /// stand is upright. verlie lies along the z axis and is entered or left through up and down
    /// moves. horilie lies along the x axis and is entered or left through left and right moves.
    /// </summary>
    public enum condition
    {
        stand = 0,
        verlie = 1,
        horilie = 2
    }

    /// <summary>
    /// time counts seconds since the current roll began and is reset to 0 when the roll ends.
    /// </summary>
    protected float time;                       //翻滚时间
    protected float speed;                      //翻滚速度

    //滚动时旋转轴的位置
    public Vector3 uppos;
    /// <summary>
    /// uppos and the three pivots below are the points RotateAround turns about. They are
    /// recomputed at the start of each move. When standing they sit 2 below and 1 to the side. When
    /// lying they sit 1 below, and 2 to the side along the long axis.
    /// </summary>
    public Vector3 downpos;
    public Vector3 leftpos;
    public Vector3 rightpos;

    //判断是否前后左右翻滚
    protected bool isuproll;
    protected bool isdownroll;
    protected bool isleftroll;
    protected bool isrightroll;

    //判断是否滚动
    public static bool isrolling = false;
    protected bool endroll;

    //砖块的状态，判断要改变的旋转轴
    public condition con;
    /// <summary>
    /// The pose before the latest move; lose reads it to choose whether gravity turns on at once or
    /// after a short delay.
    /// </summary>
    public condition precon;

    //与滚动相关的音源
    public AudioSource audio;

    //移动次数显示
    public Text moveText;

    /// <summary>
    /// These flags are set by the BtnDown methods or by swipe. Each one is cleared only when its
    /// move actually starts, so a press made during a roll or while canMove is false is kept and
    /// acts later.
    /// </summary>
    public bool upBtn;
    public bool downBtn;
    public bool leftBtn;
    public bool rightBtn;

    /// <summary>
    /// canMove gates only the start of new moves; a roll already under way still finishes, because
    /// that part of FixedUpdate lies outside the check.
    /// </summary>
    public bool canMove = true;

    private lose lose;

    void Awake()
    {
        audio = GameObject.Find("roll").GetComponent<AudioSource>();
        moveText = GameObject.Find("Text_StepNum").GetComponent<Text>();
        lose = GetComponentInChildren<lose>();
    }

    void OnEnable()
    {
        // Re-enabling the component, as land does after the drop, restores input.
        canMove = true;
    }

    // Use this for initialization
    void Start()
    {
        // At 450 a roll lasts 90 / 450 = 0.2 s.
        speed = 450.0f;
        // The first pivots assume the block starts standing.
        uppos = transform.position;
        uppos += new Vector3(0, -2, -1);
        downpos = transform.position;
        downpos += new Vector3(0, -2, 1);
        leftpos = transform.position;
        leftpos += new Vector3(1, -2, 0);
        rightpos = transform.position;
        rightpos += new Vector3(-1, -2, 0);
    }

    protected void AdjustTransform()
    {
        // Rotating by frame-sized steps drifts a little. This snaps each Euler angle to a right
        // angle and the position to whole units, so the next pivots land on the grid.
        transform.eulerAngles = new Vector3(adjust(transform.eulerAngles.x),
                                            adjust(transform.eulerAngles.y),
                                            adjust(transform.eulerAngles.z));
        transform.position = new Vector3(Mathf.Round(transform.position.x),
                                         Mathf.Round(transform.position.y),
                                         Mathf.Round(transform.position.z));
    }

    void FixedUpdate()
    {
        if (canMove)
        {
            // Keys are read with GetKey, so holding one chains moves back to back. Branches are
            // checked in the order down, up, right, left. The first to start a move sets
            // isrolling, and that blocks the others in the same step.
            if (Input.GetKey("down") || downBtn)
            {
                if (!isrolling)//赋值旋转轴
                {
                    // The move counter goes up as soon as a move starts, before any rotation.
                    GameUI.move++;                              //移动次数+1
                    moveText.text = GameUI.move.ToString();           //显示移动次数

                    // From stand, a down move tips the block into verlie, and from verlie it
                    // stands up again. From horilie it rolls over its short side and keeps its
                    // pose, so con is left unchanged.
                    if (con == roll.condition.stand)
                    {
                        precon = roll.condition.stand;
                        uppos = transform.position;
                        uppos += new Vector3(0, -2, -1);
                        downpos = transform.position;
                        downpos += new Vector3(0, -2, 1);
                        leftpos = transform.position;
                        leftpos += new Vector3(1, -2, 0);
                        rightpos = transform.position;
                        rightpos += new Vector3(-1, -2, 0);
                        con = roll.condition.verlie;
                    }
                    else if (con == roll.condition.verlie)
                    {
                        precon = roll.condition.verlie;
                        uppos = transform.position;
                        uppos += new Vector3(0, -1, -2);
                        downpos = transform.position;
                        downpos += new Vector3(0, -1, 2);
                        leftpos = transform.position;
                        leftpos += new Vector3(1, -1, 0);
                        rightpos = transform.position;
                        rightpos += new Vector3(-1, -1, 0);
                        con = roll.condition.stand;
                    }
                    else if (con == roll.condition.horilie)
                    {
                        precon = roll.condition.horilie;
                        uppos = transform.position;
                        uppos += new Vector3(0, -1, -1);
                        downpos = transform.position;
                        downpos += new Vector3(0, -1, 1);
                        leftpos = transform.position;
                        leftpos += new Vector3(2, -1, 0);
                        rightpos = transform.position;
                        rightpos += new Vector3(-2, -1, 0);
                    }

                    // Static, so setting it here also blocks every other roll instance until this
                    // roll ends.
                    isrolling = true;

                    // The down key drives the roll named up, turning about uppos around
                    // Vector3.left. The up key drives isdownroll, right drives isleftroll and left
                    // drives isrightroll.
                    isuproll = true;
                    downBtn = false;
                }
            }

            if (Input.GetKey("up") || upBtn)
            {
                if (!isrolling)//赋值旋转轴
                {
                    GameUI.move++;                              //移动次数+1
                    moveText.text = GameUI.move.ToString();           //显示移动次数

                    if (con == roll.condition.stand)
                    {
                        precon = roll.condition.stand;
                        uppos = transform.position + new Vector3(0, -2, -1);
                        downpos = transform.position + new Vector3(0, -2, 1);
                        leftpos = transform.position + new Vector3(1, -2, 0);
                        rightpos = transform.position + new Vector3(-1, -2, 0);
                        con = roll.condition.verlie;
                    }
                    else if (con == roll.condition.verlie)
                    {
                        precon = roll.condition.verlie;
                        uppos = transform.position + new Vector3(0, -1, -2);
                        downpos = transform.position + new Vector3(0, -1, 2);
                        leftpos = transform.position + new Vector3(1, -1, 0);
                        rightpos = transform.position + new Vector3(-1, -1, 0);
                        con = roll.condition.stand;
                    }
                    else if (con == roll.condition.horilie)
                    {
                        precon = roll.condition.horilie;
                        uppos = transform.position + new Vector3(0, -1, -1);
                        downpos = transform.position + new Vector3(0, -1, 1);
                        leftpos = transform.position + new Vector3(2, -1, 0);
                        rightpos = transform.position + new Vector3(-2, -1, 0);
                    }

                    isrolling = true;

                    isdownroll = true;
                    upBtn = false;
                }
            }

            if (Input.GetKey("right") || rightBtn)
            {
                if (!isrolling)//赋值旋转轴
                {
                    GameUI.move++;                              //移动次数+1
                    moveText.text = GameUI.move.ToString();           //显示移动次数

                    // Right and left mirror up and down with x and z swapped: stand and horilie
                    // trade places, and verlie keeps its pose.
                    if (con == roll.condition.stand)
                    {
                        precon = roll.condition.stand;
                        uppos = transform.position + new Vector3(0, -2, -1);
                        downpos = transform.position + new Vector3(0, -2, 1);
                        leftpos = transform.position + new Vector3(1, -2, 0);
                        rightpos = transform.position + new Vector3(-1, -2, 0);
                        con = roll.condition.horilie;
                    }
                    else if (con == roll.condition.horilie)
                    {
                        precon = roll.condition.horilie;
                        uppos = transform.position + new Vector3(0, -1, -1);
                        downpos = transform.position + new Vector3(0, -1, 1);
                        leftpos = transform.position + new Vector3(2, -1, 0);
                        rightpos = transform.position + new Vector3(-2, -1, 0);
                        con = roll.condition.stand;
                    }
                    else if (con == roll.condition.verlie)
                    {
                        precon = roll.condition.verlie;
                        uppos = transform.position + new Vector3(0, -1, -2);
                        downpos = transform.position + new Vector3(0, -1, 2);
                        leftpos = transform.position + new Vector3(1, -1, 0);
                        rightpos = transform.position + new Vector3(-1, -1, 0);
                    }

                    isrolling = true;

                    isleftroll = true;
                    rightBtn = false;
                }
            }

            if (Input.GetKey("left") || leftBtn)
            {
                if (!isrolling)//赋值旋转轴
                {
                    GameUI.move++;                              //移动次数+1
                    moveText.text = GameUI.move.ToString();           //显示移动次数

                    if (con == roll.condition.stand)
                    {
                        precon = roll.condition.stand;
                        uppos = transform.position + new Vector3(0, -2, -1);
                        downpos = transform.position + new Vector3(0, -2, 1);
                        leftpos = transform.position + new Vector3(1, -2, 0);
                        rightpos = transform.position + new Vector3(-1, -2, 0);
                        con = roll.condition.horilie;
                    }
                    else if (con == roll.condition.horilie)
                    {
                        precon = roll.condition.horilie;
                        uppos = transform.position + new Vector3(0, -1, -1);
                        downpos = transform.position + new Vector3(0, -1, 1);
                        leftpos = transform.position + new Vector3(2, -1, 0);
                        rightpos = transform.position + new Vector3(-2, -1, 0);
                        con = roll.condition.stand;
                    }
                    else if (con == roll.condition.verlie)
                    {
                        precon = roll.condition.verlie;
                        uppos = transform.position + new Vector3(0, -1, -2);
                        downpos = transform.position + new Vector3(0, -1, 2);
                        leftpos = transform.position + new Vector3(1, -1, 0);
                        rightpos = transform.position + new Vector3(-1, -1, 0);
                    }

                    isrolling = true;

                    isrightroll = true;
                    leftBtn = false;
                }
            }
        }


        if (isrolling)
        {
            time += Time.deltaTime;

            // After 0.2 s the roll ends. This step adds no rotation, because isrolling is cleared
            // before the rotate blocks run, and AdjustTransform absorbs any overshoot or
            // shortfall.
            if (time >= 90.0f / speed)
            {
                isuproll = false;
                isdownroll = false;
                isleftroll = false;
                isrightroll = false;

                isrolling = false;



                time = 0.0f;
                AdjustTransform();
                audio.Play();
            }
        }

        if (isuproll && isrolling)
        {
            // While speed × time is at most 45 (the first 0.1 s), the block turns at half rate,
            // 225°/s, covering about 22.5°. The remaining 0.1 s at 675°/s adds about 67.5°, for
            // 90° in total.
            if (speed * time <= 45.0f)
                transform.RotateAround(uppos, Vector3.left, .5f * speed * Time.deltaTime);
            if (speed * time > 45.0f)
                transform.RotateAround(uppos, Vector3.left, 1.5f * speed * Time.deltaTime);
        }

        if (isdownroll && isrolling)
        {
            if (speed * time <= 45.0f)
                transform.RotateAround(downpos, Vector3.right, .5f * speed * Time.deltaTime);
            if (speed * time > 45.0f)
                transform.RotateAround(downpos, Vector3.right, 1.5f * speed * Time.deltaTime);
        }

        if (isleftroll && isrolling)
        {
            if (speed * time <= 45.0f)
                transform.RotateAround(leftpos, Vector3.back, .5f * speed * Time.deltaTime);
            if (speed * time > 45.0f)
                transform.RotateAround(leftpos, Vector3.back, 1.5f * speed * Time.deltaTime);
        }



        if (isrightroll && isrolling)
        {
            if (speed * time <= 45.0f)
                transform.RotateAround(rightpos, Vector3.forward, .5f * speed * Time.deltaTime);
            if (speed * time > 45.0f)
                transform.RotateAround(rightpos, Vector3.forward, 1.5f * speed * Time.deltaTime);
        }


    }

    /// <summary>
    /// Maps an Euler angle in degrees to a right angle by band: below 50 gives 0, 50–150 gives 90,
    /// 150–230 gives 180 and 230–300 gives 270. Values of 300 or more fall through to the default
    /// 0. The exact boundaries 50, 150 and 230 also give 0. For example, 89.6 becomes 90 and 358.9
    /// becomes 0.
    /// </summary>
    private float adjust(float x)
    {
        float result = 0;
        if (x < 50.0f)
            result = 0.0f;
        if (x > 50.0f && x < 150)
            result = 90.0f;
        if (x < 230.0f && x > 150)
            result = 180.0f;
        if (x < 300.0f && x > 230)
            result = 270.0f;
        return result;
    }

    /// <summary>
    /// Hooks for on-screen buttons. They only raise a flag, which FixedUpdate consumes when it
    /// starts the move.
    /// </summary>
    public void upBtnDown()
    {
        upBtn = true;
    }
    public void downBtnDown()
    {
        downBtn = true;
    }

    public void leftBtnDown()
    {
        leftBtn = true;
    }

    public void rightBtnDown()
    {
        rightBtn = true;

    }
}
