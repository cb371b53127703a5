/*
 * Keeps a UIRoot's manual height set so that a reference aspect ratio fits the screen, and exposes
 * the resulting reference width and height to layout scripts. The ratios are read once in Awake,
 * so later screen size changes are not picked up; the assignment itself runs every frame, in edit
 * mode as well.
 */
using UnityEngine;





[AddComponentMenu("NGUI/Norreno/Root Ratio Resizer")]
[ExecuteInEditMode]
public class ZalvavelUIRootRatioResizer : MonoBehaviour
{
    public UIRoot uiRoot;
    public Vector2 referenceRatio;
    float _referenceRatio;
    float _screenRatio;
    float _invScreenRatio;
    int _refWidth;

    public int refWidth
    {
        get
        {
            return _refWidth;
        }
    }

    public int refHeight
    {
        get
        {
            return uiRoot.manualHeight;
        }
    }

    void Awake()
    {
        // The UIRoot on this same object replaces any reference set in the inspector.
        uiRoot = GetComponent<UIRoot>();
        _referenceRatio = referenceRatio.x/referenceRatio.y;
        _screenRatio = (float)Screen.width / Screen.height;
        _invScreenRatio = (float)Screen.height / Screen.width;
        _refWidth = 0;
    }

    // Use this for initialization
    void Start ()
    {
	    
	}
	
	// Update is called once per frame
	void Update ()
    {
	    // While we hold a too thin screen, we set the reference height to what we want and deduce the width
        if (_screenRatio <= _referenceRatio)
        {
            // On a screen narrower than the reference, the reference width is kept. For example, a
            // 960x640 reference (ratio 1.5) on a 1024x768 screen gives a height of 960*0.75 = 720
            // and a width of about 960.
            uiRoot.manualHeight = (int)( referenceRatio.x * _invScreenRatio );
            _refWidth = (int) ( uiRoot.manualHeight * _screenRatio );
        }
        // Else we want to keep the height and adjust width
        else
        {
            // On a wider screen, the reference height is kept. For example, 640 high on a 1136x640
            // screen gives a width of about 1136.
            uiRoot.manualHeight = (int)referenceRatio.y;
            _refWidth = (int)( uiRoot.manualHeight * _screenRatio);
        }
	}
}
