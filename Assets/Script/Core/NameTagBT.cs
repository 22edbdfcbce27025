/*
 * Draws another player's frog name through OnGUI, using the same visibility test as NameTag; the
 * name is read once in Start.
 */
using UnityEngine;

public class NameTagBT : MonoBehaviour
{
    private FrogController fc;
    private Vector3 screenPos;
    private string frogName;
    private bool showNameTag;

    void Start()
    {
        fc = transform.parent.gameObject.GetComponent(typeof(FrogController)) as FrogController;
        if (!GameInfo.CheckGamePlayer(fc.frogId))
        {
            frogName = GameInfo.gamePlayers[fc.frogId].name;
            showNameTag = true;
        }
    }

    void OnGUI()
    {
        if (showNameTag)
        {
            screenPos = Camera.main.WorldToScreenPoint(transform.parent.position);

            if (screenPos.x > 0.0f && screenPos.x < 480.0f && screenPos.y > 0.0f && screenPos.y < 320.0f && screenPos.z > 0.5)
            {
                // GUI rects count y from the top, so 280 minus the screen y flips the axis: a frog
                // at screen y 100 gets a label top of 180.
                GUI.Label(new Rect(screenPos.x - 20.0f, 280.0f - screenPos.y, 100, 20), frogName);
            }
            else
            {
                GUI.Label(new Rect(screenPos.x - 20.0f, 280.0f - screenPos.y, 100, 20), string.Empty);
            }

        }
    }
}
