/*
 * Shows the frame rate on screen by counting the frames rendered in windows of at least
 * updateInterval real seconds and drawing the latest average as a black label.
 */
using UnityEngine;

public class FPS : MonoBehaviour {

    public float updateInterval = 0.5f;
    private float lastInterval;
    int frames;
   public float fps;
    void Start()
    {
        lastInterval = Time.realtimeSinceStartup;
        frames = 0;
    }
    void OnGUI()
    {
       
            // Lower depth draws in front, so -1000 keeps the label over other OnGUI layers.
            GUI.depth = -1000;
            GUI.color = Color.black;
            GUILayout.Label("" + fps.ToString("f2"));

        
    }
    void Update()
    {
        ++frames;
        // Real time is used, so pausing or scaling game time does not skew the count.
        float timeNow = Time.realtimeSinceStartup;
        if (timeNow > lastInterval + updateInterval)
        {
            // With 31 frames over 0.52 s the value is 59.615…, which the label shows as 59.62.
            fps = frames / (timeNow - lastInterval);
            frames = 0;
            lastInterval = timeNow;
        }
    }
}
