/*
 * Puts this object on layer 9 and tags it WayPoint at start.
 */
using UnityEngine;

public class WaypointHandler : MonoBehaviour
{
    void Start()
    {
        gameObject.layer = 9;
        gameObject.tag = "WayPoint";
    }
}
