/*
 * On click, sets changeBegan on the controlled object's sepHeroRoll, and does nothing when the
 * object has none.
 */
using UnityEngine;

public class changeSepHeroBtn :MyButton
{

    GameObject obj;

    protected override void ConcreteClickEvent()
    {
        obj = moveButton.objInControl;


        if (obj.GetComponent<sepHeroRoll>())
        {
            obj.GetComponent<sepHeroRoll>().changeBegan = true;
        }




    }
}
