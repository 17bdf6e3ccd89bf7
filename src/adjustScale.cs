/*
 * Scales the object so that 150 units fill one grid cell: a 600-wide parent grid gives a cell size
 * of 150 and a scale of 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class adjustScale : MonoBehaviour
{
	adjustGrid ad;
	public  float cellsize;
	 void Start ()
	{
		ad=gameObject.GetComponentInParent<adjustGrid> ();
		cellsize=ad.width/4;
		gameObject.transform.localScale=new Vector3(cellsize/150,cellsize/150,cellsize/150);
	}

	void Update ()
	{
	
	}
}
