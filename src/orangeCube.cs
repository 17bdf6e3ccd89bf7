using UnityEngine;

public class orangeCube : MonoBehaviour
{
    public int flag;
    public roll rl;
    public bool cube_beginFall;
    void Awake()
    {
        rl = gameObject.GetComponentInParent<roll>();
        cube_beginFall = false;
    }
    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "orangeCube")
        {
            // Counts contacts with orange tiles since the last frame.
            flag++;
        }
    }
    void Update()
    {
        if (gameObject.tag == "hero")
        {
            // Falling starts only while the hero stands upright. The count is cleared every frame.
            if (flag != 0 && rl.con == roll.condition.stand)
            {

                cube_beginFall = true;



            }
            flag = 0;
        }

    }
}
