/*
 * Shows the stars earned on a level button. The level number is parsed from the parent
 * SelectLevelBtn's levelName, its saved star count is fetched from GameInitScript, and that many
 * star images are enabled.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class LevelLoadStar : MonoBehaviour {

    public string levelString;
    public int starNum;
    Image star1, star2, star3;
	// Use this for initialization
	void Start () {
        levelString = transform.parent.gameObject.GetComponent<SelectLevelBtn>().levelName;
        // Substring(5) drops the first five characters, so a name such as Level12 yields 12.
        starNum = GameInitScript.GetLevelInfo(Convert.ToInt32(levelString.Substring(5))).star;
        star1 = transform.Find("Image_Star1").gameObject.GetComponent<Image>();
        star2 = transform.Find("Image_Star2").gameObject.GetComponent<Image>();
        star3 = transform.Find("Image_Star3").gameObject.GetComponent<Image>();
        if (starNum == 3)
        {
            star1.enabled = true;
            star2.enabled = true;
            star3.enabled = true;
        }
        else if (starNum == 2)
        {
            star1.enabled = true;
            star2.enabled = true;
        }
        else if(starNum == 1)
        {
            star1.enabled = true;
        }
	}
}
