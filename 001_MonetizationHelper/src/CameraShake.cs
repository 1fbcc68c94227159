/*
 * Shakes the transform's rotation. DoShake enables the component, records the current rotation and
 * sets intensity to 0.3. Each Update then jitters the rotation around that value while intensity
 * drops by 0.02, so a shake lasts about fifteen frames, and then the component disables itself.
 * Awake keeps the component off and stores the rotation that is restored when a shake ends.
 */
using UnityEngine;

public class CameraShake : MonoBehaviour
{
    public static CameraShake instance;
    Quaternion OriginalRot;
    bool Shaking;
    float ShakeIntensity;
    float ShakeDecay;
    Quaternion startrotation;

    void Awake()
    {
        startrotation = transform.rotation; 
        Shaking = false;
        instance = this;
        ShakeIntensity = .1f;
        ShakeDecay = .02f;
        this.enabled = false;
        Shaking = true;
    }

    void Update()
    {
        if (ShakeIntensity > 0)
        {
            transform.rotation = new Quaternion(OriginalRot.x + Random.Range(-ShakeIntensity, ShakeIntensity) * .5f,
                                                OriginalRot.y + Random.Range(-ShakeIntensity, ShakeIntensity) * .2f,
                                                OriginalRot.z + Random.Range(-ShakeIntensity, ShakeIntensity) * .2f,
                                                OriginalRot.w + Random.Range(-ShakeIntensity, ShakeIntensity) * .2f);

            ShakeIntensity -= ShakeDecay;
        }
        else if (Shaking)
        {
            Shaking = false;
            this.enabled = false;
            transform.rotation = startrotation;
        }
    }

    public void DoShake()
    {
        // A call made while a shake is running returns at once, so the shake is never restarted or
        // lengthened.
        if (!this.enabled)
        {
            this.enabled = true;
        }
        else
            return;

        OriginalRot = transform.rotation;
        ShakeIntensity = 0.3f;
        ShakeDecay = 0.02f;
        Shaking = true;
    }
}
