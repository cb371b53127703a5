/*
 * Floats the label from where it spawned toward spawn plus offset over lifetime minus 0.5 seconds,
 * then the object is destroyed at lifetime.
 */
using UnityEngine;

public class ZalvavelUIInGameValueLabel : MonoBehaviour
{
    private Vector3 _position;
    private Vector3 _initialPosition;
    public float lifetime = 1.5f;
    public Vector3 offset = new Vector3(0, 100, 0);

    private float _time;

    void Start()
    {
        _initialPosition = transform.localPosition;
        _position = transform.localPosition;
        Destroy(gameObject, lifetime);
        _time = 0;
    }

    void Update()
    {
        _time += Time.deltaTime;
        // Example: lifetime 1.5 gives progress 1 after 1 second; Vector3.Lerp clamps values above
        // 1, so the label then holds still.
        float progress = _time / (lifetime - 0.5f);
        _position = Vector3.Lerp(_initialPosition, _initialPosition + offset, progress);
        transform.localPosition = _position;

    }

}
