/*
 * Shows the frame rate, averaged over half-second windows, while mainMenu.showFPS is on.
 */
using UnityEngine;

public class fps : MonoBehaviour
{
    private float updateInterval  = 0.5f;
    private float accum = 0;
    private int frames = 0;
    private float timeleft;

    public void Start()
    {
        if( ! GetComponent<GUIText>() )
        {
            print ("FramesPerSecond needs a GUIText component!");
            enabled = false;
            return;
        }
        timeleft = updateInterval;
    }

    public void Update()
    {
    if (mainMenu.showFPS){
        timeleft -= Time.deltaTime;
        // Each frame adds its own rate, so 30 frames at 60 fps in 0.5 s average to 60.
        accum += Time.timeScale / Time.deltaTime;
        ++frames;

        if( timeleft <= 0.0f )
        {
            GetComponent<GUIText>().text = "" + (accum / frames).ToString("f2");
            timeleft = updateInterval;
            accum = 0.0f;
            frames = 0;
        }
        }
    }
     public void Main () {
     
     }
}
