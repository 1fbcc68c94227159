/*
 * Sets the side-bar colour by sliding the renderer's main texture vertically to offsets held in
 * public fields, and tints a shared glass-ring material. BLinkSideBarColor switches between a
 * colour offset and normalvalue, flipping isChange after a delay. The Set methods jump straight to
 * fixed offsets.
 */
using UnityEngine;
using System.Collections;

public class ChangeEnvironmentColor : MonoBehaviour
{
    public float normalvalue;
    public float bluevalue = 0.8f, yellowvalue = 0.6f, redvalue = 0.2f, greenvalue = 0.4f;
    float speed, currentvalue;
    public float duration;
    bool isChange;
    public Material GlassRing;

    public static ChangeEnvironmentColor instance = null;
    void Awake()
    {
        instance = this;
        currentvalue = normalvalue;
        this.enabled = false;
        GlassRing.SetColor("_TintColor",Color.white);
    }

    /// <summary>
    /// The tint is applied at once. If isChange is false, the bar shows colorvalue and isChange
    /// becomes true after duration seconds. Otherwise the bar shows normalvalue and isChange goes
    /// back to false. A call made before the delay ends takes the same branch again.
    /// </summary>
    public void BLinkSideBarColor(float colorvalue,Color color)
    {
        GlassRing.SetColor("_TintColor",color);
        if (!isChange)
        {
            currentvalue = colorvalue;
            GetComponent<Renderer>().material.SetTextureOffset("_MainTex", new Vector2(0, currentvalue));
            if (currentvalue.Equals(colorvalue))
            {
                StartCoroutine(GiveDelay(duration, true));
            }
        }
        else
        {
            currentvalue = normalvalue;
            GetComponent<Renderer>().material.SetTextureOffset("_MainTex", new Vector2(0, currentvalue));
            if (currentvalue.Equals(normalvalue))
            {
                StartCoroutine(GiveDelay(duration, false));
            }
        }
    }

    public void SetGreen()
    {
        GetComponent<Renderer>().material.SetTextureOffset("_MainTex", new Vector2(0, greenvalue));
    }

    public void SetRed()
    {
        GetComponent<Renderer>().material.SetTextureOffset("_MainTex", new Vector2(0, redvalue));
    }

    public void SetNormal()
    {
        GetComponent<Renderer>().material.SetTextureOffset("_MainTex", new Vector2(0, normalvalue));
    }

    IEnumerator GiveDelay(float time, bool isCheck)
    {
        yield return new WaitForSeconds(time);
        isChange = isCheck;
    }
}
