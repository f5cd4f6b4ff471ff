/*
 * Jitters the object's position and rotation around the pose it had on wake, shrinking the jitter
 * by ShakeDecay each frame. While Shaking is false it eases the position back to that pose.
 */
using UnityEngine;

public class ShakeCamera : MonoBehaviour {
    public float ShakeDecay;
    public float ShakeIntensity;
    public bool Shaking;

    private Vector3 OriginalPos;
    private Quaternion OriginalRot;

    void Awake () {
        OriginalPos = transform.position;
        OriginalRot = transform.rotation;

        Shaking = true;

    }

    void Update () {
        if (ShakeIntensity > 0)
        {
            transform.position = OriginalPos + Random.insideUnitSphere * ShakeIntensity;
            transform.rotation = new Quaternion(
           OriginalRot.x + Random.Range(-ShakeIntensity, ShakeIntensity) * .2f,
           OriginalRot.y + Random.Range(-ShakeIntensity, ShakeIntensity) * .2f,
           OriginalRot.z + Random.Range(-ShakeIntensity, ShakeIntensity) * .2f,
           OriginalRot.w + Random.Range(-ShakeIntensity, ShakeIntensity) * .2f);

            // Decay is per frame, not scaled by time; the shake stops once intensity reaches 0 or
            // below.
            ShakeIntensity -= ShakeDecay;
        }
        
        if (!Shaking && transform.position !=  OriginalPos)
        {
            // Closes a fraction deltaTime*5 of the remaining gap each frame.
            transform.position = Vector3.Lerp(transform.position, OriginalPos, Time.deltaTime*5);
        }

    }
}
