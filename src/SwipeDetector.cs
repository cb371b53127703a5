using UnityEngine;

public class TouchInfo {
	
	public Vector2 startPosition;
	
	public Vector2 touchPosition;
	
	public bool swipeComplete;
	
	public float timeSwipeStarted;
	
	public SwipeDirection swapDirection;
	
	public TouchInfo ()
	{
	}
}

public enum SwipeDirection
{
	up,
	right,
	down,
	left,
	none
}
/// <summary>
/// Sets a swipe name for a single frame, either from distance travelled since touch start or from
/// one large per-frame delta.
/// </summary>
public class SwipeDetector : MonoBehaviour {
	
	public LayerMask _uiLayers;
	
	private Camera _uiCamera;
	
	public float swipeLength;
	
	public GUIText debugText;
	
	private TouchInfo[] touchInfoArray;

	private float _absSwipeDeltaX;
	private float _absSwipeDeltaY;
	
	private bool _rayCastHitUI;
	
	private string _dbgTxt;
	
	private string _swiped = "none";
	  
	/// <summary>
	/// The names compared are "Up", "Down", "Left", "Right" and "none", with exact case.
	/// </summary>
	public bool Swiped (  string swipeName ) {
		return swipeName == _swiped;
	}

	// Use this for initialization
	void Start () {
		// There are five slots indexed by fingerId, which is why at most five touches are
		// processed.
		touchInfoArray = new TouchInfo[5];
		_swiped = "none";
		_uiCamera = UICamera.mainCamera;
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Reset every frame, so callers must poll Swiped during the same frame the swipe happens.
		_swiped = "none";
		_rayCastHitUI = false;
		
		if (debugText != null)
		{
			if (Input.touchCount == 4)
			{
				_dbgTxt = string.Empty;
			}
		}
		
		if (Input.touchCount > 0 && Input.touchCount < 6) 
		{
			foreach (Touch touch in Input.touches) 
			{
				// show debug data?
				if (debugText != null)
				{
					_dbgTxt += "finger " + touch.fingerId + " ,  phase " + touch.phase + " pos " + touch.position + " delta pos "+ touch.deltaPosition + "\n";
				}
				
				// touch hit a new finger, add its own touch info object
				if (touchInfoArray[ touch.fingerId ] == null )
				{
					touchInfoArray[ touch.fingerId ] = new TouchInfo();
				}
				
				// get touch and set ui touch bool
				if (_uiCamera != null)
				{
					Ray ray = _uiCamera.ScreenPointToRay( touch.position );
					RaycastHit raycastHit;
					// Touches starting over UI layers are ignored so button presses are not read
					// as swipes.
					_rayCastHitUI = Physics.Raycast( ray.origin, ray.direction, out raycastHit, Mathf.Infinity, _uiLayers.value );
				}
				
				ManageBeginOrMovedTouchPhase( touch, _rayCastHitUI );
				ManageEndTouchPhase( touch, _rayCastHitUI );
			}
		}
		
		if (debugText != null)
		{
			debugText.text = _dbgTxt;
		}	
	}
	
	void CheckDeltaPosition( Touch touch)
	{
		// check if we have already fired a swipe
		if (!touchInfoArray[ touch.fingerId ].swipeComplete)
		{
			// grab our absolutes
			_absSwipeDeltaX = Mathf.Abs( touch.deltaPosition.x );
			_absSwipeDeltaY = Mathf.Abs( touch.deltaPosition.y );
			// check if we're over the swipe length	
			if ( _absSwipeDeltaX > swipeLength || _absSwipeDeltaY > swipeLength )
			{				
				// what was the greater length? x or y?					
				if (_absSwipeDeltaX > _absSwipeDeltaY)
				{
					//  postive or negative x?
					if (touch.deltaPosition.x > 0)
					{
						_swiped = "Right";
						touchInfoArray[ touch.fingerId ].swipeComplete = true;	
					}
					else
					{
						_swiped = "Left";
						touchInfoArray[ touch.fingerId ].swipeComplete = true;
					}
				}
				else
				{
					// postive or negative y?
					if ( touch.deltaPosition.y> 0)
					{
						_swiped = "Up";
						touchInfoArray[ touch.fingerId ].swipeComplete = true;
					}
					else
					{
						_swiped = "Down";
						touchInfoArray[ touch.fingerId ].swipeComplete = true;
					}
				}
				
			}
		}
	}
	
	void ManageBeginOrMovedTouchPhase( Touch touch, bool uiHit )
	{
		// A touch that begins over the UI swipes not at all, and any other starts afresh, even
		// after a touch that was cancelled instead of ending.
		if (touch.phase == TouchPhase.Began)
			touchInfoArray[ touch.fingerId ].swipeComplete = uiHit;
		
		if (!uiHit)
		{
			if (touch.phase == TouchPhase.Began) 
			{
				// ground zero touch info			
				touchInfoArray[ touch.fingerId ].swapDirection = SwipeDirection.none;
				touchInfoArray[ touch.fingerId ].startPosition = touch.position;
				touchInfoArray[ touch.fingerId ].touchPosition = touch.position;
				touchInfoArray[ touch.fingerId ].timeSwipeStarted = Time.time;
				
				// check first cycle delta for soft swipes
				CheckDeltaPosition( touch);
			}
			
			// swipeComplete limits each touch to one swipe until that finger lifts.
			if (touch.phase == TouchPhase.Moved && !touchInfoArray[ touch.fingerId ].swipeComplete) 
			{	
				// check if we're over the swipe length			
				if (Mathf.Abs( touch.position.x - touchInfoArray[ touch.fingerId ].startPosition.x)	> Mathf.Abs( touch.position.y - touchInfoArray[ touch.fingerId ].startPosition.y))
				{
					// Did the finger travel distance-x  greater than the threshold?
					if ( (touch.position.x - touchInfoArray[ touch.fingerId ].startPosition.x) > swipeLength) 
					{	
						_swiped = "Right";
						touchInfoArray[ touch.fingerId ].swipeComplete = true;
					}
					if ( (touch.position.x - touchInfoArray[ touch.fingerId ].startPosition.x) < -swipeLength) 
					{				
						_swiped = "Left";
						touchInfoArray[ touch.fingerId ].swipeComplete = true;		
					}
				}
				else
				{
					// Did the finger travel distance-y  greater than the threshold?
					// did it travel far enough yet?		
					if ( (touch.position.y - touchInfoArray[ touch.fingerId ].startPosition.y) > swipeLength) 
					{
						_swiped = "Up";
						touchInfoArray[ touch.fingerId ].swipeComplete = true;
					}
					
					// Did the finger travel distance-y  less than the threshold?
					if ( (touch.position.y - touchInfoArray[ touch.fingerId ].startPosition.y ) < -swipeLength) 
					{
						_swiped = "Down";
						touchInfoArray[ touch.fingerId ].swipeComplete = true;
					}
				}
			}
			
		}
	}
	
	void ManageEndTouchPhase( Touch touch, bool uiHit)
	{
		if (touch.phase == TouchPhase.Ended) 
		{
			if (!uiHit)
			{
				// last ditch effort to check delta swipe
				CheckDeltaPosition( touch);
			}
			
			// reset swipe complete flag
			touchInfoArray[ touch.fingerId ].swipeComplete = false;
		}
	}

}
