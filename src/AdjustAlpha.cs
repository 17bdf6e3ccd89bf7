/*
 * Hides a tile's mesh once the object falls below a y of -4; nothing here turns the renderer back
 * on.
 */
using UnityEngine;

public class AdjustAlpha : MonoBehaviour
{

    private MeshRenderer meshRenderer;
    private float disappearDistance = -4;

    void Start()
    {
        meshRenderer = GetComponent<MeshRenderer>();
    }
    
    void Update()
    {
        // 当格子 y 轴小于指定值时让格子消失 
        if (transform.position.y < disappearDistance)
            meshRenderer.enabled = false;
    }
}
