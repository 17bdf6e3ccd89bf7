/*
 * Drives a loading bar's slider and its two texts. Each component is looked up on first use and
 * cached in a private field.
 */
using UnityEngine;
using UnityEngine.UI;
public class LoadingBar : MonoBehaviour
{
    Slider _slider;
    Text _text_per;
    Text _text_des;
    public Slider slider
    {
        get 
        {
            // Unity's bool check treats a destroyed component as missing, so the getter looks the
            // component up again.
            if (!_slider)
            {
                _slider = GetComponent<Slider>();
            }
            return _slider;
        }
    }
    public Text text_per
    {
        get
        {
            if (!_text_per)
            {
                _text_per = transform.Find("Text_Per").GetComponent<Text>();
            }
            return _text_per;
        }
    }

    public Text text_des
    {
        get
        {
            if (!_text_des)
            {
                _text_des = transform.Find("Text_Des").GetComponent<Text>();
            }
            return _text_des;
        }
    }

    public void SetLoadingPercentage(int num)
    {
        // Takes a percentage, so 45 sets the slider value to 0.45 and the label to 45%.
        slider.value = num / 100f;
        text_per.text = num.ToString() + "%";
    }

    public void SetDesText(string s)
    { 
        text_des.text = s;
    }
}
