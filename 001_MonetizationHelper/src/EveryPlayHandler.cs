/*
 * Lazily creates a single GameObject that holds this component and survives scene loads, then
 * returns that same component from Instance on every later read; callers reach the recording
 * controls below only through that accessor.
 */
using UnityEngine;

public class EveryPlayHandler : MonoBehaviour {

    public EveryPlayHandler() { }
    public static EveryPlayHandler instance = null;
    /// <summary>
    /// The first read builds and caches the component in the public static field, and later reads
    /// return whatever that field holds.
    /// </summary>
    public static EveryPlayHandler Instance
    { 
        get
        {
            if (instance == null)
            {
                // create the gameobject and component dynamically
                GameObject everyplayHandler = new GameObject();
                everyplayHandler.name = "EveryPlayHandler";

                // set the DontDestroyOnLoad so that it stays throughout the scenes
                DontDestroyOnLoad(everyplayHandler);
                everyplayHandler.AddComponent<EveryPlayHandler>();

                // Reading the component back puts the one actually attached to the new GameObject
                // into the field.
                instance = everyplayHandler.GetComponent<EveryPlayHandler>();
            }
            return instance;
        }
    }

    //EveryPlay methods to use 
    public void StartRecording()
    {
    }

    public void StopRecording()
    {
    }

    public void PlayLastRecording()
    {
    }

    public void PauseRecording()
    {
    }

    public void ResumeRecording()
    {
    }

    public void DisableVideoButton(GUIItemButton pButton)
    {
    }

}
