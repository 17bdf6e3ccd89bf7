/*
 * Sizes the grid cells to a quarter of this panel's width and moves GridContent's right edge out
 * by four widths. For example, a 600-wide panel gets 150-unit cells.
 */
using UnityEngine;
using UnityEngine.UI;

public class adjustGrid : MonoBehaviour
{
	GridLayoutGroup grid;
	public  float width;
	

	void Start ()
	{
		grid = GetComponentInChildren<GridLayoutGroup> ();
		width = gameObject.GetComponent<RectTransform> ().rect.width;
		
		grid.cellSize=new Vector2(width/4,width/4);

		transform.FindChild ("GridContent").GetComponent<RectTransform> ().offsetMax=new Vector2(width*4,0);
	}
}
