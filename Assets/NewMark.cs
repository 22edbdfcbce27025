/*
 * Loops the guiTexture through imgs, half a second per frame, restarting after the last.
 */
using UnityEngine;
using System.Collections;

public class NewMark : MonoBehaviour
{
    //如果有多种状态，就用数组的方式，多准备几张图片，要按顺序排列好，依次播放
    public Texture2D[] imgs;
    // Use this for initialization
    void Start()
    {
        StartCoroutine(PlayAnimation());
    }

    IEnumerator PlayAnimation()
    {
        if (imgs == null || imgs.Length == 0)
            yield break;
        for (int i = 0; i < imgs.Length; i++)
        {
            //调用协同程序，每隔0.5秒，就变换图片
            guiTexture.texture = imgs[i];
            yield return new WaitForSeconds(0.5f);
        }
        // Restarts from frame zero; a null or empty array ends the loop instead.
        StartCoroutine(PlayAnimation());
    }
}
