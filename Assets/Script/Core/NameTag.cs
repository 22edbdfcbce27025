/*
 * Places a name label over another player's frog. When GameInfo.CheckGamePlayer returns false for
 * the parent FrogController's frogId, the label shows that player's name and follows the parent's
 * screen position.
 */
using UnityEngine;

public class NameTag : MonoBehaviour
{

    private FrogController fc;
    private bool showNameTag;

    private Vector3 screenPos;
    // Use this for initialization
    void Start()
    {
        fc = transform.parent.gameObject.GetComponent(typeof(FrogController)) as FrogController;
        showNameTag = false;
        if (!GameInfo.CheckGamePlayer(fc.frogId))
        {
            guiText.text = GameInfo.gamePlayers[fc.frogId].name;
            showNameTag = true;
        }
    }
   
    void Update()
    {
        if (showNameTag)
        {
            ShowNameTag();
        }
    }

    void LateUpdate()
    {
        if (showNameTag)
        {
            ShowNameTag();
        }
    }

    private void ShowNameTag()
    {
        screenPos = Camera.main.WorldToScreenPoint(transform.parent.position);
        // The label is shown only while the parent lies inside a 480 by 320 pixel area and more
        // than 0.5 units in front of the main camera; otherwise it is pushed 1000 pixels up, out
        // of view.
        if (screenPos.x > 0.0f && screenPos.x < 480.0f && screenPos.y > 0.0f && screenPos.y < 320.0f && screenPos.z > 0.5)
        {
            transform.position = Vector3.zero;
            transform.rotation = Quaternion.identity;
            guiText.pixelOffset = new Vector2(screenPos.x - 15.0f, screenPos.y + 40.0f);
        }
        else
        {
            guiText.pixelOffset = new Vector2(screenPos.x, screenPos.y + 1000);
        }
    }
}
