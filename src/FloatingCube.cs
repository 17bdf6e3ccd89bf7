/*
 * Eases a platform cube between a floating height of -0.25 and a sunk height of -1 on y, keeping
 * its x and z. The standMe flag of the cubeFall component on the same object chooses the direction
 * each frame. currentCondition turns true only after the cube settles afloat, and cubeFall checks
 * it before dropping the cube.
 */
using UnityEngine;

public class FloatingCube : MonoBehaviour
{
    public bool currentCondition;
    Vector3 sinkPos, floatingPos;
    static float speed = 10f;
    cubeFall cubeFall_this;

    void Awake()
    {
        sinkPos = new Vector3(transform.position.x, -1f, transform.position.z);
        floatingPos = new Vector3(transform.position.x, -0.25f, transform.position.z);
        cubeFall_this = GetComponent<cubeFall>();
    }

    void Start()
    {
        transform.position = floatingPos;
    }

    void Update()
    {
        if (cubeFall_this.standMe)
        {
            currentCondition = false;
            if (transform.position.y > sinkPos.y)
            {
                // With speed 10 at 60 fps, each frame closes about a sixth of the remaining gap.
                // The else branch snaps the cube to -1 once it gets there.
                transform.position = new Vector3(sinkPos.x, Mathf.Lerp(transform.position.y, sinkPos.y, Time.deltaTime * speed), sinkPos.z);
            }
            else
            {
                transform.position = sinkPos;
            }
        }
        else
        {
            if (transform.position.y < floatingPos.y)
            {
                transform.position = new Vector3(sinkPos.x, Mathf.Lerp(transform.position.y, floatingPos.y, Time.deltaTime * speed), sinkPos.z);
            }
            if (Vector3.Distance(floatingPos, transform.position) <= 0.02f)
            {
                currentCondition = true;
                transform.position = floatingPos;
            }
        }
    }
}
