/*
 * Pushes the hero away when it collides with a tile. The tile works out which side of it the hero
 * stands on and adds a velocity change of 10 up and 10 outward. The static flag is shared by all
 * tiles, so after one push no tile pushes again until some tile's Start sets it back to true.
 */
using UnityEngine;

/// <summary>
/// 只在第一次碰到英雄时施加作用力
/// 加在格子上面
/// </summary>
public class Cube_AddForce : MonoBehaviour
{
    public static bool flag;
    Vector3 direction;

    GameObject hero;
    lose lose;

    void Start ()
    {
        flag = true;
        hero = GameObject.Find("anim_Hero");
        lose = hero.GetComponent<lose>();
	}
	
    void OnCollisionEnter(Collision collision)
    {
        if (flag && collision.collider.gameObject == hero) // 作用在 Hero 上
        {
            print(transform.position);
            GetDirection();
            print(direction);
            hero.GetComponent<Rigidbody>().AddForce(direction, ForceMode.VelocityChange);
            
            flag = false;
        }
    }

    void GetDirection()
    {
        float forcemag = 10;
        // A z gap of 1 (±0.1) means the tile is one unit ahead of the hero. If no side matches,
        // direction keeps its last value.
        if (Mathf.Abs(transform.position.z - hero.transform.position.z - 1) <= 0.1f)
            direction = new Vector3(0, forcemag, -forcemag);
        else if (Mathf.Abs(hero.transform.position.z - transform.position.z - 1) <= 0.1f)
            direction = new Vector3(0, forcemag, forcemag);
        else if (Mathf.Abs(transform.position.x - hero.transform.position.x - 1) <= 0.1f)
            direction = new Vector3(-forcemag, forcemag, 0);
        else if (Mathf.Abs(hero.transform.position.x - transform.position.x - 1) <= 0.1f)
            direction = new Vector3(forcemag, forcemag, 0);
    }
}
