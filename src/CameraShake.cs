using UnityEngine;

/// <summary>
/// Temporary camera jitter that puts the camera back where it started and removes itself once its
/// duration has run out.
/// </summary>
public class CameraShake : MonoBehaviour
{
    private float duration;
    private Vector3 originalPos;

    void Start()
    {
        originalPos = transform.localPosition;
        ResetDuration();
    }

    public void ResetDuration()
    {
        duration = GameSetting.CameraShakeDuration;
    }
    void Update()
    {
        if (duration > 0)
        {
            transform.localPosition = originalPos + Random.insideUnitSphere * GameSetting.CameraShakeAmount;
            // CameraShakeFactor scales how fast the duration counts down, so a larger value gives
            // a shorter shake.
            duration -= Time.deltaTime * GameSetting.CameraShakeFactor;
        }
        else
        {
            transform.localPosition = originalPos;
            Destroy(this);
        }
    }
}
