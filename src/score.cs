/*
 * GetStar turns a move count into 1–3 stars from scoreList[level]: at most x gives 3, at most y
 * gives 2, more gives 1. For level 1, 22 moves earn 3, 30 earn 2 and 36 earn 1.
 */
using UnityEngine;
using UnityEngine.UI;
public class score : MonoBehaviour
{
    public static Vector2[] scoreList = { Vector2.zero, new Vector2(22, 35), new Vector2(55, 70), new Vector2(20, 25), new Vector2(53, 75), new Vector2(200, 300)};
    public static int GetStar(int level, int move)
    {
        int star = 0;
        if (move <= scoreList[level].x)
        {
            star = 3;
        }
        else if (move <= scoreList[level].y && move > scoreList[level].x)
        {
            star = 2;
        }
        else
        {
            star = 1;
        }
        return star;
    }
}
