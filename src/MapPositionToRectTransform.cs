/*
 * Every late update, moves this object to the waypoint's screen point in sourceCamera.
 */
using UnityEngine;

public class MapPositionToRectTransform : MonoBehaviour
{
    public Transform waypoint;
    public Camera sourceCamera;

    void LateUpdate()
    {
        transform.position = sourceCamera.WorldToScreenPoint(waypoint.position);
    }
}
