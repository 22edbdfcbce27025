/*
 * Keeps the online session alive by posting the login hash, the online id and the player name to
 * LoginUpdate.php, then waiting two minutes, in an endless loop.
 */
using UnityEngine;
using System.Collections;

public class OnlineLoginUpdate : MonoBehaviour
{
    // ---------------------------------------------------------------------
    //	Start
    // ---------------------------------------------------------------------
    private void Start()
    {
        // Start the periodic login update
        StartCoroutine(LoginUpdate());
    }

    // ---------------------------------------------------------------------
    //	Periodic Login Update
    // ---------------------------------------------------------------------
    public IEnumerator LoginUpdate()
    {
        // The id and name are read once, so later changes to myGameData are not sent, while the
        // hash is reread on every request.
        string _username = GameInfo.myGameData.onlineId;

        // Device ID
        string _deviceID = string.Empty;
        _deviceID = GameInfo.myGameData.name;

        while (true)
        {
            string URL = GameInfo.urlHeader + "LoginUpdate.php";

            // Request
            WWWForm form = new WWWForm();
            form.AddField("login_hash", GameInfo.hashCode);
            form.AddField("login_id", _username);
            form.AddField("login_device", _deviceID);

            WWW w = new WWW(URL, form);
            yield return w;
            // The reply and any error are ignored, and the loop simply waits for the next round.
            w.Dispose();

            // Update every 2 min
            yield return new WaitForSeconds(120);
        }
    }
}
