/*
 * Checks the online login with the server before the online menu opens: it hides the failure
 * indicator, waits one second, and posts the login hash to ServerCheck.php. If the request errors,
 * it shows the failure indicator, hides the connecting one, waits three seconds and returns to the
 * "main" menu; otherwise it switches to the "onlineLogin" menu. Both outcomes go through the
 * controller cached in Start.
 */
using UnityEngine;
using System.Collections;

public class OnlineLoginServer : MonoBehaviour
{
    // Connecting status
    public GameObject connecting;
    public GameObject failed;
    MultiPlayerController _multiPlayerController;

    // ---------------------------------------------------------------------
    //	Start
    // ---------------------------------------------------------------------
    private void Start()
    {
        // The object named "_GameEngine" must exist when Start runs, because both branches of
        // ServerCheck call this controller.
        _multiPlayerController = GameObject.Find("_GameEngine").GetComponent(typeof(MultiPlayerController)) as MultiPlayerController;

        // Check Connecting Status
        failed.SetActiveRecursively(false);
        StartCoroutine(ServerCheck());
    }

    // ---------------------------------------------------------------------
    //	Update
    // ---------------------------------------------------------------------
    private void Update()
    {

    }


    // ---------------------------------------------------------------------
    //	Error Check to PHP
    // ---------------------------------------------------------------------
    IEnumerator ServerCheck()
    {
        // Wait
        yield return new WaitForSeconds(1);

        string URL = GameInfo.urlHeader + "ServerCheck.php";

        WWWForm form = new WWWForm();
        form.AddField("login_hash", GameInfo.hashCode);

        WWW w = new WWW(URL, form);
        yield return w;

        // Only a request error counts as failure; the reply body is never read, so any reply
        // without an error counts as a successful login.
        if (w.error != null)
        {
            w.Dispose();
            // Back to the title
            StartCoroutine(BackToMultiPlayerMain());
        }
        else
        {
            w.Dispose();
            // OK. Login Success
            _multiPlayerController.MenuSwitcher("onlineLogin");
        }
    }

    // ---------------------------------------------------------------------
    //	Back to multi player main
    // ---------------------------------------------------------------------
    IEnumerator BackToMultiPlayerMain()
    {
        failed.SetActiveRecursively(true);
        connecting.SetActiveRecursively(false);

        // Wait 3 seconds
        yield return new WaitForSeconds(3);

        // Unity reports a destroyed object as false here, so the menu is not switched if this
        // object was destroyed during the three-second wait.
        if (gameObject)
        {
            _multiPlayerController.MenuSwitcher("main");
        }
    }
}
