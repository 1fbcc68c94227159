/*
 * Spawns basketball prefabs at a fixed position with a random rotation after a delay, and adds
 * itself to MainGameManager's ArcadeFlickProvider list in Start. Game events only enable or
 * disable the component. The subscriptions made in Awake are removed in OnDestroy.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class FlickItemProvider : MonoBehaviour
{
    public GameObject FlickItem;
    GameObject GeneratedFlickItem;
    public Vector3 FlickItemPosition;
    Quaternion FlickItemRotation;
    public float delaytime;
    public bool Generated = true;
    public static FlickItemProvider instance;

    void Awake()
    {
        instance = this;
        this.enabled = true;
        EventManager.OnGameStart += OnGameStart;
        EventManager.OnPause += OnPause;
        EventManager.OnResume += OnResume;
        EventManager.OnGameOver += OnGameOver;
    }

    void OnDestroy()
    {
        EventManager.OnGameStart -= OnGameStart;
        EventManager.OnPause -= OnPause;
        EventManager.OnResume -= OnResume;
        EventManager.OnGameOver -= OnGameOver;
    }

    void Start()
    {
        MainGameManager.instance.ArcadeFlickProvider.Add(this.gameObject);
    }

    /// <summary>
    /// Each call starts its own delay, so several quick calls spawn one ball each.
    /// </summary>
    public void GenerateBall(GameMode mode)
    {
        StartCoroutine(TimeDelay(delaytime));
    }

    void GenerateItem()
    {
        // Uses a random whole-degree rotation on all three axes, and the clone is renamed
        // BasketBall.
        FlickItemRotation = Quaternion.Euler((float)Random.Range(0, 360), (float)Random.Range(0, 360), (float)Random.Range(0, 360));
        GeneratedFlickItem = Instantiate(FlickItem, FlickItemPosition, FlickItemRotation) as GameObject;
        GeneratedFlickItem.name = "BasketBall";
    }

    IEnumerator TimeDelay(float time)
    {
        yield return new WaitForSeconds(time);
        GenerateItem();
    }

    void OnGameStart()
    {
        this.enabled = true;
    }

    void OnPause()
    {
        // Disabling the component does not stop a running TimeDelay coroutine, so a pending spawn
        // still happens while the game is paused.
        this.enabled = false;
    }

    void OnResume()
    {
        this.enabled = true;
    }

    void OnGameOver()
    {
        this.enabled = false;
    }
}
