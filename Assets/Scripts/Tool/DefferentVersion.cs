/*
 * Sets GameInfo.popUpWin for three seconds after start, then clears the flag and destroys this
 * object.
 */
using UnityEngine;
using System.Collections;

public class DefferentVersion : MonoBehaviour {

    void Start () {
        GameInfo.popUpWin = true;

        StartCoroutine(NextEvent());
    }
    
    IEnumerator NextEvent(){
        yield return new WaitForSeconds(3.0f);
        GameInfo.popUpWin = false;
        Destroy(this.gameObject);

     }

}
