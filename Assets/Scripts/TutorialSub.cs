/*
 * Shows a set of tutorial buttons after a countdown and keeps the first button's horizontal
 * position in step with GameInfo.dPad. Start places the first button, scales it for two tutorial
 * names, hides every button and starts a coroutine that polls dPad every 0.3 seconds. LateUpdate
 * counts _limit down each frame and reveals the buttons once it drops below zero, then disables
 * the component. The layout chosen depends on the object's clone name.
 */
using UnityEngine;
using System.Collections;

public class TutorialSub : MonoBehaviour
{
    public GameObject[] btns;
    private GameObject target;
    private float _limit;
    /// <summary>
    /// Countdown length in LateUpdate calls, copied into _limit at Start.
    /// </summary>
    private float delay = 150;
    /// <summary>
    /// dPad value last applied by SwitchBtn, so the monitor can tell when it changes.
    /// </summary>
    private int _currentDpad;

    void Start()
    {
        _limit = delay;
        // Scale against a 480x320 layout; a 960-pixel-wide screen gives 2, doubling the button's x
        // and width.
        float pixelScaleX = Screen.width / 480f;
        float pixelScaleY = Screen.height / 320f;

        // Runs before the scaling below, so the scaled x is the one SwitchBtn just wrote.
        SwitchBtn();
        StartCoroutine(SwitchBtnMonitor());

        if (this.name == "Tutorial_UseItem(Clone)")
        {
            guiTexture.pixelInset = new Rect(16, -5, guiTexture.pixelInset.width, guiTexture.pixelInset.height);
            target = GameObject.FindWithTag("Frog");
            Vector3 viewportPos = Camera.main.WorldToViewportPoint(target.transform.position);
            GUITexture tex = btns[0].guiTexture;
            tex.pixelInset = new Rect(tex.pixelInset.x * pixelScaleX, tex.pixelInset.y * pixelScaleY, tex.pixelInset.width * pixelScaleX, tex.pixelInset.height * pixelScaleY);
        }
        else if (this.name == "Tutorial_ClickItem(Clone)")
        {
            Debug.Log(pixelScaleX);
            GUITexture tex = btns[0].guiTexture;
            tex.pixelInset = new Rect(tex.pixelInset.x * pixelScaleX, tex.pixelInset.y * pixelScaleY, tex.pixelInset.width * pixelScaleX, tex.pixelInset.height * pixelScaleY);
        }

        // Buttons stay hidden until the LateUpdate countdown finishes.
        foreach(GameObject btn in btns) {
            btn.SetActiveRecursively(false);
        }
    }

    void LateUpdate()
    {
        // Starting from 150, the check first passes on the 152nd call, when _limit has reached -1.
        if (_limit < 0) 
            ShowBtn();
        _limit--;
    }

    void ShowBtn()
    {
        foreach (GameObject btn in btns)
        {
            btn.SetActiveRecursively(true);
        }

        // Stops LateUpdate so the buttons are shown once; the dPad coroutine keeps running.
        enabled = false;
    }

    private IEnumerator SwitchBtnMonitor()
    {
        while (true) {
            // Repositions only when dPad has changed since the last switch.
            if (_currentDpad != GameInfo.dPad) 
                SwitchBtn();
            yield return new WaitForSeconds(0.3f);
        }

    }

    private void SwitchBtn() 
    {
        _currentDpad = GameInfo.dPad;

        // Only x changes, and y, width and height are kept; UseItem and unknown names are left
        // where they are.
        if (GameInfo.dPad == 1)
        {
            switch (this.name)
            {
                case "Tutorial_Dpad(Clone)":
                    btns[0].guiTexture.pixelInset = new Rect(373, btns[0].guiTexture.pixelInset.y, btns[0].guiTexture.pixelInset.width, btns[0].guiTexture.pixelInset.height);
                    break;
                case "Tutorial_Tilt(Clone)":
                    btns[0].guiTexture.pixelInset = new Rect(373, btns[0].guiTexture.pixelInset.y, btns[0].guiTexture.pixelInset.width, btns[0].guiTexture.pixelInset.height);
                    break;
                case "Tutorial_ClickItem(Clone)":
                    btns[0].guiTexture.pixelInset = new Rect(0, btns[0].guiTexture.pixelInset.y, btns[0].guiTexture.pixelInset.width, btns[0].guiTexture.pixelInset.height);
                    break;
                case "Tutorial_UseItem(Clone)":
                    break;
                case "Tutorial_GetItem(Clone)":
                    btns[0].guiTexture.pixelInset = new Rect(373, btns[0].guiTexture.pixelInset.y, btns[0].guiTexture.pixelInset.width, btns[0].guiTexture.pixelInset.height);
                    break;
                default:
                    break;
            }
        }
        else {
            switch (this.name)
            {
                case "Tutorial_Dpad(Clone)":
                    btns[0].guiTexture.pixelInset = new Rect(0, btns[0].guiTexture.pixelInset.y, btns[0].guiTexture.pixelInset.width, btns[0].guiTexture.pixelInset.height);
                    break;
                case "Tutorial_Tilt(Clone)":
                    btns[0].guiTexture.pixelInset = new Rect(0, btns[0].guiTexture.pixelInset.y, btns[0].guiTexture.pixelInset.width, btns[0].guiTexture.pixelInset.height);
                    break;
                case "Tutorial_ClickItem(Clone)":
                    btns[0].guiTexture.pixelInset = new Rect(405, btns[0].guiTexture.pixelInset.y, btns[0].guiTexture.pixelInset.width, btns[0].guiTexture.pixelInset.height);
                    break;
                case "Tutorial_UseItem(Clone)":
                    break;
                case "Tutorial_GetItem(Clone)":
                    btns[0].guiTexture.pixelInset = new Rect(0, btns[0].guiTexture.pixelInset.y, btns[0].guiTexture.pixelInset.width, btns[0].guiTexture.pixelInset.height);
                    break;
                default:
                    break;
            }
        }

        // btns must be non-empty and btns[0] must carry a TouchEvent, which is told to refresh its
        // position after the move.
        TouchEvent touchEvent = btns[0].GetComponent(typeof(TouchEvent)) as TouchEvent;
        touchEvent.GetPosition();

    }
}
