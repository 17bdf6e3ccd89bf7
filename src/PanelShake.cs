/*
 * Makes a UI element hop once after it is enabled. It rises for 0.05 s, pauses for 0.05 s, then
 * falls for 0.05 s, moving 1000 units per second.
 */
using UnityEngine;

public class panelShake : MonoBehaviour {

	bool flag;

	float time;

	//砖块跳动参数定义
	int shakeAmount=1000;

	void OnEnable ()
	{
		// time is not reset here, so re-enabling the element after a hop leaves time past 0.2 and
		// no new hop runs.
		flag = true;
	}
	
	void Update ()
	{
		if (flag)
			time += Time.deltaTime;

		//以下为弹动效果
		//上升
		if (time > 0.05 && time <= 0.1f)
		{
			GetComponent<RectTransform>().position += new Vector3(0, shakeAmount * Time.deltaTime, 0);
		}
		//在峰值作停留
		if (time > 0.10f && time <= 0.15f)
		{
		}
		//下落
		if (time > 0.15 && time <= 0.20f)
		{
			GetComponent<RectTransform>().position += new Vector3(0, -shakeAmount * Time.deltaTime, 0);
		}
	}
}
