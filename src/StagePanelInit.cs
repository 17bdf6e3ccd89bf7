/*
 * Labels the stage panel by splitting win.level into a big stage of five levels and a small stage
 * within it, showing the big stage as a Roman numeral. On click, it wobbles the panel about y
 * through three chained 0.3-second tweens.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.EventSystems;
public class StagePanelInit : MonoBehaviour, IPointerClickHandler {
	// Use this for initialization
	void Start () {
        int bigStageNum = win.level / 5 + 1;
        int smallStageNum = win.level % 5;
        // A multiple of five is the last level of the previous stage. Level 10 gives 10/5+1 = 3
        // with remainder 0, which is corrected to big stage 2, small stage 5. Level 7 gives big
        // stage 2, small stage 2.
        if (smallStageNum == 0)
        {
            smallStageNum = 5;
            bigStageNum--;
        }
        string bigStageText = string.Empty;
        transform.Find("Text_SmallStage").gameObject.GetComponent<Text>().text = smallStageNum.ToString();
        switch (bigStageNum)
        {
            case 1: bigStageText = "Ⅰ"; break;
            case 2: bigStageText = "Ⅱ"; break;
            case 3: bigStageText = "Ⅲ"; break;
            case 4: bigStageText = "Ⅳ"; break;
            case 5: bigStageText = "Ⅴ"; break;
            case 6: bigStageText = "Ⅵ"; break;
            case 7: bigStageText = "Ⅶ"; break;
            case 8: bigStageText = "Ⅷ"; break;
            case 9: bigStageText = "Ⅸ"; break;
            case 10: bigStageText = "Ⅹ"; break;
        }
        transform.Find("Text_BigStage").gameObject.GetComponent<Text>().text = bigStageText;
	}

    public void OnPointerClick(PointerEventData eventData)
    {
        transform.DORotate(new Vector3(0, -50, 0), 0.3f, RotateMode.FastBeyond360)
            .OnComplete(() =>
                {
                    transform.DORotate(new Vector3(0, 40, 0), 0.3f, RotateMode.FastBeyond360)
                        .OnComplete(() => {
                            transform.DORotate(new Vector3(0, 0, 0), 0.3f, RotateMode.FastBeyond360);
                        });
                });
    }
}
