using UnityEngine;
using System.Collections;

[RequireComponent(typeof(Camera))]
public class CameraColorAnimation : MonoBehaviour
{
    public Color[] colors = new Color[4]{Color.red, Color.green, Color.blue, Color.black};
    public float duration = 1f;
    // Use this for initialization

    IEnumerator Start()
    {
        while (true)
        {
            // T: run this for as long as the scene is and/or app is running
            for (int i = 0; i < colors.Length; i++)
            {
                // T: run this iterative process through all possible colours of the array
                Color startColor = camera.backgroundColor;
                Color targetColor = colors[i];

                float startTime = Time.time;
                while (Time.time-startTime<duration)
                {
                    // Fraction of the fade done: 0.25 s into a 1 s duration gives 0.25. The loop
                    // ends before reaching 1, so a fade may stop just short of its target colour.
                    float amount = (Time.time-startTime)/duration;
                    camera.backgroundColor = Color.Lerp(startColor, targetColor, amount);
                    yield return null;
                }
            }
        }
    }
}
