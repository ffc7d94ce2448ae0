using UnityEngine;

public class CameraShake : MonoBehaviour
{
    public float shake = 0;
    private Vector3 originalPos;

    public float shakeAmount = 0.7f;
    public float decreaseFactor = 1.0f;

    void Awake()
    {
    }

    void OnEnable()
    {
        originalPos = transform.position;
    }

    void Update()
    {
        if (shake > 0)
        {
            transform.position = originalPos + Random.insideUnitSphere * shakeAmount;
            // The shake value counts down in seconds scaled by decreaseFactor. A value of 0.5 at
            // factor 1 lasts about half a second; then the camera is back where it was.
            shake -= Time.deltaTime * decreaseFactor;
            if (shake <= 0) transform.position = originalPos;
        }
    }

    /// <summary>
    /// Replaces any remaining shake time rather than adding to it.
    /// </summary>
    public void ShakingCam(float ShakeTime)
    {
        shake = ShakeTime;
    }
}
