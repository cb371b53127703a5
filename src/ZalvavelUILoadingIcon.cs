/*
 * Spins sprite about its local forward axis by rotationSpeed times the real-time step from
 * UpdateRealTimeDelta.
 */
using UnityEngine;

public class ZalvavelUILoadingIcon : IgnoreTimeScale
{
    public Transform sprite;
    public float rotationSpeed = 4;

    void Update()
    {
        UpdateRealTimeDelta();
        sprite.RotateAroundLocal(Vector3.forward, rotationSpeed * realTimeDelta);
    }
}
