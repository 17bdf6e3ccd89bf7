/*
 * Turns a direction button click into a flag on the currently controlled object. The flag set
 * follows this button's name: Btn_Up, Btn_Down, Btn_Left or Btn_Right. It goes to the object's
 * roll component when it has one, and otherwise to its sepHeroRoll. The static objInControl is
 * shared with changeSepHeroBtn and starts as the Hero object.
 */
using UnityEngine;

public class moveButton : MyButton
{
    GameObject hero;
    GameObject sepHero1;
    GameObject sepHero2;
    public static GameObject objInControl;


    protected override void ConcreteClickEvent()
    {
        if (gameObject.name == "Btn_Up")
        {
            if (objInControl.GetComponent<roll>())
            {
                objInControl.GetComponent<roll>().upBtn = true;
            }
            else
            {
                objInControl.GetComponent<sepHeroRoll>().upBtn = true;
            }
        }
        if (gameObject.name == "Btn_Down")
        {
            if (objInControl.GetComponent<roll>())
            {
                objInControl.GetComponent<roll>().downBtn = true;
            }
            else
            {
                objInControl.GetComponent<sepHeroRoll>().downBtn = true;
            }
        }
        if (gameObject.name == "Btn_Left")
        {
            if (objInControl.GetComponent<roll>())
            {
                objInControl.GetComponent<roll>().leftBtn = true;
            }
            else
            {
                objInControl.GetComponent<sepHeroRoll>().leftBtn = true;
            }
        }
        if (gameObject.name == "Btn_Right")
        {
            if (objInControl.GetComponent<roll>())
            {
                objInControl.GetComponent<roll>().rightBtn = true;
            }
            else
            {
                objInControl.GetComponent<sepHeroRoll>().rightBtn = true;
            }
        }

    }

    void Start()
    {
        hero = GameObject.Find("Hero");
        // Each moveButton's Start resets the shared target to Hero, so after scene start it points
        // at Hero until reassigned.
        objInControl = hero;
    }
}
