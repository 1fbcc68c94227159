/*
 * Slider knob drawn as a GUITexture whose position is in normalized screen space between two end
 * markers, leftTexture and rightTexture. Start turns the knob's distance from the left end into
 * slidervalue, as a fraction of the distance between the two ends. Update starts a drag when a
 * mouse press hits the knob. While the button is held, the knob follows the cursor's x within the
 * two ends and slidervalue is recomputed.
 */
using UnityEngine;

public class HorozontalSlider : MonoBehaviour
{
    public enum SliderType
    {
        music,
        sfx
    }

    public SliderType sliderType;
    private Rect Default;
    bool toucActive;
    public GUITexture rightTexture, leftTexture;
    private Vector3 pos;
    /// <summary>
    /// Each slider sets this in Awake, so with both a music and an sfx slider it refers to
    /// whichever woke last.
    /// </summary>
    public static HorozontalSlider instance;
    public float slidervalue;
    float slideLenth, currentSlideLenth;
    void Awake()
    {
        instance = this;
    }

    // Use this for initialization
    void Start()
    {
        Default = GetComponent<GUITexture>().pixelInset;
        pos = transform.position;
        slideLenth = (rightTexture.transform.position - leftTexture.transform.position).magnitude;
        currentSlideLenth = (transform.position - leftTexture.transform.position).magnitude;
        // Example: ends at x 0.2 and 0.8 and a knob at 0.5, all on the same y and z, give 0.3 /
        // 0.6 = 0.5.
        slidervalue = currentSlideLenth / slideLenth;
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            if (GetComponent<GUITexture>().HitTest(
                Input.mousePosition,
                Camera.main))
            {
                toucActive = true;
            }
        }

        if (Input.GetMouseButtonUp(0))
        {
            toucActive = false;
        }

        if (toucActive)
        {
            if (Input.GetMouseButton(0))
            {
                // A drag works only while the stored x lies between the two ends; the clamps below
                // keep it there once it starts inside.
                if (pos.x >= leftTexture.transform.position.x)
                {
                    if (pos.x <= rightTexture.transform.position.x)
                    {
                        // Dividing by Screen.width turns the pixel x into the 0 to 1 range the
                        // textures' positions use, e.g. pixel 480 of 960 gives 0.5.
                        pos.x = Input.mousePosition.x / Screen.width;
                        if (pos.x >= rightTexture.transform.position.x)
                        {
                            pos.x = rightTexture.transform.position.x;
                        }
                        if (pos.x <= leftTexture.transform.position.x)
                        {
                            pos.x = leftTexture.transform.position.x;
                        }

                        transform.position = pos;
                        xcmpTransformPos = transform.position.x;
                        // The exit animation's end point follows the knob, so the knob leaves from
                        // where it was dropped.
                        GetComponent<MenuItemExitAnim>()._EndPos = pos;
                        currentSlideLenth = (transform.position - leftTexture.transform.position).magnitude;
                        slidervalue = currentSlideLenth / slideLenth;
                    }
                }
            }
        }
    }

    public float xcmpTransformPos;
}
