/*
 * Holds static game-state events that callers raise through the trigger methods, plus a shared
 * list of objects to clean up. Each trigger does nothing when its event has no subscribers.
 */
using System.Collections.Generic;
using UnityEngine;


public class EventManager: MonoBehaviour{
    public static EventManager instance = null;

    public delegate void GameEvent();
    public static event GameEvent OnGameStart;
    public static event GameEvent OnGameOver;
    public static event GameEvent OnPause;
    public static event GameEvent OnResume;

    private static List<GameObject> ActiveObjects = new List<GameObject>();
    public static List<GameObject> ActiveObjectList { get { return ActiveObjects; } }

    void Awake()
    {
        instance = this;
    }

    public static void OnGameStartTrigger(){
        if(OnGameStart != null){
            // Clears pause and resume subscribers before the start event, so they must subscribe
            // again after each start.
            OnPause = null;
            OnResume = null;
            OnGameStart();
        }
    }

    public static void OnPauseTrigger(){
        if(OnPause != null){
            OnPause();
        }
    }

    public static void OnResumeTrigger(){
        if(OnResume != null){
            OnResume();
        }
    }

    public static void OnGameOverTrigger(){
        if(OnGameOver != null){
            // Tracked objects are destroyed and the list emptied only when game over has
            // subscribers.
            foreach(GameObject obj in ActiveObjectList){
                if (obj != null){
                    Destroy(obj);
                }
            }
            ActiveObjectList.Clear();
            OnGameOver(); 
        }
    }
}
