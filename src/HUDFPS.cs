using UnityEngine;

/// <summary>
/// Shows the average frame rate over each updateInterval, scaled by the time scale.
/// </summary>
public class HUDFPS : MonoBehaviour
{
    public UILabel label;
    public float updateInterval = 0.5f;

    private float _accum = 0; // FPS accumulated over the interval
    private int _frames = 0; // Frames drawn over the interval
    private float _timeleft; // Left time for current interval

    // Use this for initialization
    void Start()
    {
        _timeleft = updateInterval;
    }

    // Update is called once per frame
    void Update()
    {
        _timeleft -= Time.deltaTime;
        // Each frame adds its instantaneous rate, for example 1 / 0.02 = 50 at time scale 1; the
        // mean of these is shown, and a paused game, whose frame time is zero, adds zero.
        _accum += Time.deltaTime > 0 ? Time.timeScale / Time.deltaTime : 0;
        ++_frames;

        // Interval ended - update GUI text and start new interval
        if (_timeleft <= 0.0)
        {
            // display two fractional digits (f2 format)
            float fps = _accum / _frames;
            _timeleft = updateInterval;
            _accum = 0.0f;
            _frames = 0;
            label.text = string.Format("{0:F2} FPS", fps);
        }
    }
}
