/*
 * Mutes or unmutes the game's audio and swaps the sound button's sprite. UseSound stores the
 * choice in a static flag and applies it through the controller found on the Audio Controller
 * object. Start reapplies the stored flag, so the setting carries into each scene where Start
 * runs.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoundController : MonoBehaviour
{
    private static SoundController soundCtrl;
    static bool useSound = true;
    public GameObject soundBtn;
    public Sprite openSound;
    public Sprite closeSound;
    public static bool UseSound
    {
        get { return useSound; }
        set
        {
            useSound = value;
            soundCtrl.ChangeSoundUse(useSound);
        }
    }

    void Start()
    {
        soundCtrl = GameObject.Find("Audio Controller").GetComponent<SoundController>();
        soundBtn = GameObject.Find("FrontUI Canvas").transform.Find("PausePanel/Btn_Sound").gameObject;
        openSound = Resources.Load<Sprite>("openSound");
        closeSound = Resources.Load<Sprite>("closeSound");
        ChangeSoundUse(useSound);
    }

    private void ChangeSoundUse(bool condition)
    {
        if (GameObject.Find("BgSound"))
        {
            GameObject.Find("BgSound").GetComponent<AudioSource>().mute = !condition;
        }
        GameObject.Find("buttonclick").GetComponent<AudioSource>().mute = !condition;

        // Each child's AudioSource is muted as well, so every child needs an AudioSource.
        foreach (Transform t in transform)
        {
            t.gameObject.GetComponent<AudioSource>().mute = !condition;
        }
        if (condition)
        {
            soundBtn.GetComponent<Image>().sprite = openSound;
        }
        else
        {
            soundBtn.GetComponent<Image>().sprite = closeSound;
        }
    }
}
