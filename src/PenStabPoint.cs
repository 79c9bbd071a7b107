/*
 * Spawns a given pen prefab at the pivot's position and rotation, parents it here while keeping
 * its world placement, and flags the point as active.
 */
using UnityEngine;

/// <summary>
/// 自动穿刺时的出现点，echo流星转上地图时，动画里call这个的穿刺时开始
/// </summary>
public class PenStabPoint : MonoBehaviour {
    public GameObject myPivot;
    public bool isActived;
    void Start()
    {
        
    }

    public void Active(GameObject pen)
    {
        var newPen = Instantiate(pen, myPivot.transform.position, myPivot.transform.rotation);
        newPen.transform.SetParent(transform,true);

        isActived = true;
    }
}
