/*
 * Shows the average frame rate on screen, refreshed about every half second.
 */
using UnityEngine;

public class fps : UnityEngine.MonoBehaviour
{
    static float frames;
    static float timeleft;
    float nowframe;

    static float accum = 0;

    void printFrame()
    {

        float framerate = 0.0f;
        timeleft -= Time.deltaTime;
        // Adds timeScale/deltaTime each frame. At timeScale 1 and 20 ms frames this adds 50, and
        // dividing the sum by the frame count gives the mean.
        accum += Time.timeScale / Time.deltaTime;
        ++frames;
        if (timeleft <= 0.0)
        {
            framerate = accum / frames;
            nowframe = framerate;
            timeleft = 0.5f;
            accum = 0.0f;
            frames = 0.0f;
        }

    }

	void Update()
	{
        printFrame();
	}
	void OnGUI()
	{
        GUI.Label(new Rect(100, 10, 100, 100), "" + nowframe.ToString("f2"));
	}
}
