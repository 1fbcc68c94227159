/*
 * Hides banner ads on wake, then loads the scene at build index PostLevel after four seconds, or
 * after one second via ShowLoading; ShowPerk swaps this object for the perk screen and records
 * that in PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LoadingHandler : MonoBehaviour

{
    public int PostLevel;
    protected bool isSupported;
    public Slider ProgressSlider;

    float timer = 0f;
    public GameObject _PerkScreen;

    private void Awake()
    {
        ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Hide_Banner_Ads, string.Empty, null);
        // Invoke finds the method by its name string, so renaming LoadNextLevel would silently
        // stop the load.
        Invoke("LoadNextLevel", 4);

    }

    void LoadNextLevel()
    {
        SceneManager.LoadScene(PostLevel);
    }

    void ShowPerk()
    {
        PerkShown = 1;
        _PerkScreen.SetActive(true);
        gameObject.SetActive(false);
    }
    public void ShowLoading()
    {
        Invoke("LoadNextLevel", 1);
    }
    public int PerkShown
    {
        get
        {
            // GetInt returns 0 until the key has been set, so the perk counts as not shown by
            // default.
            return PlayerPrefs.GetInt("ShowPerk");
        }

        set
        {
            PlayerPrefs.SetInt("ShowPerk", value);
        }
    }
}
