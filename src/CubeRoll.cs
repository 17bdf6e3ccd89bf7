/*
 * Rolls a cube one grid step for each arrow key. A polling coroutine starts a roll. The roll
 * counts a step, asks the subclass for the pivot, turns the cube around it over several frames,
 * then snaps its rotation and position. canMove is the lock between these steps: it is cleared
 * when a roll starts and set again inside AdjustAngles, so a held key cannot start a second roll
 * until the first has snapped.
 */
using UnityEngine;
using System.Collections;

public abstract class CubeRoll : MonoBehaviour
{
    // hero说明暂时用stand
    public enum condition { stand, verlie, horilie };
    public condition con;
    public condition precon;
    protected const float speed = 450f;
    protected Vector3 uppos, downpos, leftpos, rightpos;
    public AudioSource audio;
    public bool canMove = true;
    public TextMesh moveText; // 用来计数的
    public bool upBtn, downBtn, leftBtn, rightBtn;

    protected void Start()
    {
        moveText = GameObject.Find("StepNumPanel_Text").GetComponent<TextMesh>();
        moveText.text = "Step：" + 0;
        StartCoroutine(GetButtonDown());
    }

    /// <summary>
    /// Polls once per frame. Up wins over down, left and right when several keys are held, and a
    /// key that stays held starts a new roll as soon as the previous one releases canMove.
    /// </summary>
    protected IEnumerator GetButtonDown()
    {
        while (true)
        {
            if (canMove)
            {
                if (Input.GetKey(KeyCode.UpArrow))
                {
                    StartCoroutine(RollCube("up"));
                }
                else if (Input.GetKey(KeyCode.DownArrow))
                {
                    StartCoroutine(RollCube("down"));
                }
                else if (Input.GetKey(KeyCode.LeftArrow))
                {
                    StartCoroutine(RollCube("left"));
                }
                else if (Input.GetKey(KeyCode.RightArrow))
                {
                    StartCoroutine(RollCube("right"));
                }
            }
            yield return null;
        }
    }

    /// <summary>
    /// 人在地面上上下左右滚动时
    /// </summary>
    public IEnumerator RollCube(string direction)
    {
        canMove = false;
        AddMoveNum();
        // Must run before the loop, because the pivot fields it fills are read on every frame of
        // the rotation.
        SetRotatePoint(direction);
        float time = 0;
        float speedRatio = 0;
        // speed*time acts as a scaled clock. Up to 45, each frame turns at half speed; after that
        // it turns at 1.5 times. By 80 the cube has turned about 0.5·45 + 1.5·35 = 75 degrees,
        // plus the last frame's step, and AdjustTransform then snaps that to 90.
        while (time * speed <= 80) // 位置（也可说是时间）
        {
            time += Time.deltaTime; // 速度；度/帧
            if (speed * time <= 45)
                speedRatio = 0.5f;
            else if (speed * time >= 45)
                speedRatio = 1.5f;
            switch (direction)
            {
                case "up":
                    transform.RotateAround(uppos, Vector3.right, speedRatio * speed * Time.deltaTime);
                    break;
                case "down":
                    transform.RotateAround(downpos, Vector3.left, speedRatio * speed * Time.deltaTime);
                    break;
                case "left":
                    transform.RotateAround(leftpos, Vector3.forward, speedRatio * speed * Time.deltaTime);
                    break;
                case "right":
                    transform.RotateAround(rightpos, Vector3.back, speedRatio * speed * Time.deltaTime);
                    break;

            }
            yield return null; // 不同帧数均可完成imin内的角度转化
        }
        AdjustTransform();
    }

    /// <summary>
    /// 计数
    /// </summary>
    protected void AddMoveNum()
    {
        // GameUI.move is static and shared; win.Awake resets it to 0 when a level loads.
        GameUI.move++;
        moveText.text = "Step：" + GameUI.move;
    }

    /// <summary>
    /// 角度调整
    /// </summary>
    protected void AdjustTransform()
    {
        transform.eulerAngles = new Vector3(AdjustAngles(transform.eulerAngles.x),
                                       AdjustAngles(transform.eulerAngles.y),
                                       AdjustAngles(transform.eulerAngles.z));
        // Rounding x, y and z to whole numbers removes the drift left by the frame-based rotation,
        // so each roll ends on a grid point.
        transform.position = new Vector3(Mathf.Round(transform.position.x), Mathf.Round(transform.position.y), Mathf.Round(transform.position.z));
    }

    /// <summary>
    /// 选角度
    /// </summary>
    protected float AdjustAngles(float x)
    {
        // Maps an Euler angle to a quarter turn by range, e.g. 75 → 90 and 200 → 180. Values of
        // 300 or more, and exactly 50, 150 or 230, stay 0. Setting canMove here is what ends the
        // lock taken in RollCube.
        float result = 0;
        if (x < 50) { result = 0; }
        if (x > 50 && x < 150) { result = 90; }
        if (x > 150 && x < 230) { result = 180; }
        if (x > 230 && x < 300) { result = 270; }
        canMove = true;
        return result;
    }

    /// <summary>
    /// //确定支点的位置 需求是up_dow+left_right的最后坐标
    /// </summary>
    protected abstract void SetRotatePoint(string direction);
}
