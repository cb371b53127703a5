/*
 * Turns a clipped UIPanel into a horizontal pager. Its children are laid out side by side one
 * cellWidth apart, a touch drag moves the panel along x, and on release a spring pulls it to the
 * nearest page or the page swiped toward. Press and Drag are fed from the content, for example by
 * ZalvavelUISlidingPageContent; Drag moves the panel only after a small horizontal dead zone and can
 * lock out a vertical gesture. Update works out the current page and notifies the marker and
 * listeners, while LateUpdate springs toward that page and pins y, z and clip y to their starting
 * values.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Attach to a UIPanel to create a draggable panel.
/// </summary>

[AddComponentMenu("NGUI/Norreno/Interaction/Page Slider")]
[RequireComponent(typeof(UIPanel))]
public class ZalvavelUIPageSlider : IgnoreTimeScale
{
	/// <summary>
	/// Width of the "pages"
	/// </summary>
	
	public float cellWidth = 200f;
	
	/// <summary>
	/// Height of the "pages"
	/// </summary>
	
	public float cellHeight = 200f;
	
	/// <summary>
	/// Whether to skip deactivated children when laying out the pages.
	/// </summary>
	
	public bool hideInactive = true;
	
	/// <summary>
	/// Immediately update the grid of objects if its game object was active.
	/// </summary>
	
	public bool repositionNow = false;
	
	/// <summary>
	/// Whether to arrange grid children alphabetically.
	/// </summary>
	
	public bool sorted = false;
	
	/// <summary>
	/// Whether to restrict the panel's movement to be within the panel's bounds.
	/// </summary>
	
	public bool restrictWithinPanel = true;
	
	/// <summary>
	/// Whether to recalculate the panel's crop region after the panel has been moved with the scroll bar.
	/// This action moves the panel back to the reset position.
	/// </summary>
	
	public bool repositionClipping = false;

    /// <summary>
    /// When set, this receives the page count in Reposition and the current page, plus its name,
    /// whenever the page changes.
    /// </summary>
    public ZalvavelUIPageMarker pageMarker;
    /// <summary>
    /// When non-empty, this is indexed by the current page number, so it needs at least one entry
    /// per page.
    /// </summary>
    public string[] pageNames;

	/// <summary>
	/// Strength of the momentum effect. The lower the value, the less travel the panel will have after it's been dragged.
	/// </summary>
	
	public float momentumAmount = 35f;
    /// <summary>
    /// Per-axis multiplier applied to drag offsets in local space; shouldMove and SetDragAmount
    /// treat an axis whose scale is zero as fixed.
    /// </summary>
    public Vector3 scale = Vector3.one;

    /// <summary>
    /// When on, a drag event with horizontal offset sets the x lock and one with only vertical
    /// offset sets the y lock, which stops panel dragging until release.
    /// </summary>
    public bool useLocks = true;

	/// <summary>
	/// Relative position that the scroll view should reset to. (0, 0) = top-left, (1, 1) = bottom-right.
	/// </summary>
	
	public Vector2 relativePositionOnReset = Vector2.zero;
	/// <summary>
	/// Strength passed to SpringPanel, both for page snapping and for bounds restriction.
	/// </summary>
	public float repositionSpringForce = 13f;
    /// <summary>
    /// Threshold on _lastDelta for the one-page swipe step that Update takes while the panel is not
    /// held.
    /// </summary>
    public float pageChangeSensitiveness = 10f;
    /// <summary>
    /// Total absolute horizontal drag, in touch-delta units, needed after a press before the panel
    /// starts following the finger.
    /// </summary>
    public float minimumDelta = 5f;

    /// <summary>
    /// Each of these receives OnPageSliderPageChange with the new page index, but only when Update
    /// detects a page change and a page marker is set.
    /// </summary>
    public GameObject[] listeningPageChangeEvent;

    /// <summary>
    /// _scrollUnlocked becomes true once _deltaAccum passes minimumDelta; Press and OnEnable reset
    /// both.
    /// </summary>
    bool				_scrollUnlocked = false;
    float               _deltaAccum = 0f;

    /// <summary>
    /// Whether the panel has already been started.
    /// </summary>

    bool mStarted = false;

    /// <summary>
    /// Transform cached for speed.
    /// </summary>

    Transform mTrans;

    /// <summary>
    /// Panel coorresponding to this scroll view.
    /// </summary>

    UIPanel mPanel;

    /// <summary>
    /// Plane used for constrained dragging.
    /// </summary>

    Plane mPlane;

    /// <summary>
    /// Value of the last drag point. Used to determine the delta.
    /// </summary>

    Vector3 mLastPos;

    /// <summary>
    /// Whether the drag action was done with a Press.
    /// </summary>

    bool mPressed = false;

    /// <summary>
    /// Number of touches currently pressed.
    /// </summary>

    int mTouches = 0;

    /// <summary>
    /// Whether the panel is able to move (contents don't fit).
    /// </summary>

    bool mShouldMove = false;

    /// <summary>
    /// Whether the bounds have been calculated.
    /// </summary>

    bool mCalculatedBounds = false;

    /// <summary>
    /// Cached bounds.
    /// </summary>

    Bounds mBounds;

    /// <summary>
    /// Reposition recounts mPageCount, and Update clamps mCurrentPage to 0..mPageCount-1.
    /// </summary>
    int mCurrentPage = 0;
    int mPageCount = 0;

    /// <summary>
    /// Snapshots taken in Start. Each frame LateUpdate copies the live x (and clip x, z, w) into
    /// them and writes them back, so y, z and clip y never drift in play mode.
    /// </summary>
    Vector3 mInitialPosition;
    Vector4 mInitialClipRange;

    /// <summary>
    /// Horizontal delta of the latest unlocked drag event; the next Update reads it and clears it.
    /// </summary>
    float _lastDelta = 0f;


    /// <summary>
    /// Drag sets _drag and a release clears it; ManageDragMessages compares it with _prevDrag so
    /// each transition is broadcast once.
    /// </summary>
    bool _drag = false;
    bool _prevDrag = false;

    /// <summary>
    /// Collected once in Start. These children are told about horizontal drag offsets and about
    /// when the parent drag ends.
    /// </summary>
    ZalvavelUIDraggableGameObject[] draggableGameObjectChildren;



    void Awake ()
	{
		mTrans = transform;
		mPanel = GetComponent<UIPanel>();
	}

	void Start ()
	{
		mStarted = true;
        draggableGameObjectChildren = GetComponentsInChildren<ZalvavelUIDraggableGameObject>();
        // The snapshots must be taken before anything moves the panel, because LateUpdate restores
        // y and z from them.
        mInitialPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, transform.localPosition.z);
        mInitialClipRange = new Vector4(mPanel.clipRange.x, mPanel.clipRange.y, mPanel.clipRange.z, mPanel.clipRange.w);
        Reposition();
	}

    /// <summary>
    /// Clears gesture state so that a lock or a partial dead-zone count from before a disable
    /// doesn't carry into the next touch.
    /// </summary>
    void OnEnable()
    {
        _yLock = false;
        _xLock = false;
        _deltaAccum = 0;
        _scrollUnlocked = false;
    }


	void Update ()
	{
		// Runs a layout that Reposition deferred before Start, or that was requested from the
		// inspector.
		if (repositionNow)
		{
			repositionNow = false;
			Reposition();
		}
	    int previousPage = mCurrentPage;

        // While the panel is held, the page is the nearest page center to the panel's x. For
        // example, x = -330 with cellWidth 200 gives round(1.65) = 2, which is then clamped to
        // 0..mPageCount-1.
        if (mPressed)
	    {
	        mCurrentPage = (int) Mathf.Round(-transform.localPosition.x/cellWidth);
            mCurrentPage = Mathf.Clamp(mCurrentPage, 0, mPageCount - 1);
	    }
	    else
	    {
            // After release, a fast enough drag steps one page. A delta of -15 with sensitivity 10
            // moves to the next page and +15 to the previous one, starting from the nearest-page
            // choice made while held.
            if (_lastDelta < -pageChangeSensitiveness)
	        {
	            mCurrentPage = Mathf.Clamp(mCurrentPage + 1, 0, mPageCount - 1);	 
            }
            else if (_lastDelta > pageChangeSensitiveness)
	        {
	            mCurrentPage = Mathf.Clamp(mCurrentPage - 1, 0, mPageCount - 1);
	        }
	    }
        // Cleared every frame, so only a drag delta recorded since the previous Update can count
        // as a swipe.
        _lastDelta = 0f;
        // The marker and listeners are updated only when a marker exists and the page actually
        // changed this frame.
        if (pageMarker != null && previousPage != mCurrentPage)
        {
            pageMarker.SetPage((uint)mCurrentPage);
            if (pageNames.Length > 0)
            {
                pageMarker.SetLabel(pageNames[mCurrentPage]);
            }
            for (int i = 0; i < listeningPageChangeEvent.Length; ++i)
            {
                listeningPageChangeEvent[i].SendMessage("OnPageSliderPageChange", mCurrentPage);
            }
        }
	}

	void LateUpdate()
	{
		// The cached bounds are invalidated whenever NGUI reports that the panel changed.
		if (mPanel.changedLastFrame) mCalculatedBounds = false;

		if (repositionClipping)
		{
			repositionClipping = false;
			mCalculatedBounds = false;
			SetDragAmount(relativePositionOnReset.x, relativePositionOnReset.y);
		}

		// Everything below moves the panel, so it runs only in play mode.
		if (!Application.isPlaying) return;

        ManageDragMessages();

        if (mShouldMove)
        {
            // Healthy page lock
            if (!mPressed)
            {
                Vector3 target = new Vector3(mCurrentPage*cellWidth, mInitialPosition.y, mInitialPosition.z);
                if (Mathf.Abs((transform.localPosition - target).magnitude) > 0.0001f)
                {
                    SpringPanel.Begin(mPanel.gameObject, -target, repositionSpringForce);
                }
                else
                {
                    DisableSpring();
                }
            }
        }
        // Keep the live x but restore the starting y and z, and keep clip x, z and w while
        // restoring the starting clip y, so the spring and drags only shift the panel
        // horizontally.
        mInitialPosition.x = transform.localPosition.x;

        transform.localPosition = mInitialPosition;

        mInitialClipRange.x = mPanel.clipRange.x;
        mInitialClipRange.z = mPanel.clipRange.z;
        mInitialClipRange.w = mPanel.clipRange.w;
        mPanel.clipRange = mInitialClipRange;
	}


    public int currentPage
    {
        get
        {
            return mCurrentPage;
        }
        set
        {
            // This changes the page that the next LateUpdate springs toward and updates the
            // marker, but it neither clamps the value nor sends the listener messages that page
            // changes in Update do.
            mCurrentPage = value;
            if (pageMarker != null)
            {
                pageMarker.SetPage((uint) mCurrentPage);
                if (pageNames.Length > 0)
                {
                    pageMarker.SetLabel(pageNames[mCurrentPage]);
                }
            }
        }
    }

	/// <summary>
	/// Get the bounds of the scroll view by finding the sum of bounds of all widgets underneath it.
	/// </summary>

	public Bounds bounds
	{
		get
		{
			// Recomputed only after Press, LateUpdate, SetDragAmount callers or ResetPosition
			// clear mCalculatedBounds; otherwise the cached value is returned.
			if (!mCalculatedBounds)
			{
				mCalculatedBounds = true;
				mBounds = NGUIMath.CalculateRelativeWidgetBounds(mTrans, mTrans);
			}
			return mBounds;
		}
	}

	/// <summary>
	/// Whether the panel is able to move horizontally (contents don't fit).
	/// </summary>

	public bool shouldMoveHorizontally
	{
		get
		{
			float size = bounds.size.x;
			// Soft clipping adds the softness on both sides. For example, content 600 wide with
			// softness 10 counts as 620 and moves if the clip is narrower.
			if (mPanel.clipping == UIDrawCall.Clipping.SoftClip) size += mPanel.clipSoftness.x * 2f;
			return size > mPanel.clipRange.z;
		}
	}

	/// <summary>
	/// Whether the panel is able to move vertically (contents don't fit).
	/// </summary>

	public bool shouldMoveVertically
	{
		get
		{
			float size = bounds.size.y;
			if (mPanel.clipping == UIDrawCall.Clipping.SoftClip) size += mPanel.clipSoftness.y * 2f;
			return size > mPanel.clipRange.w;
		}
	}

	/// <summary>
	/// Whether dragging is currently allowed.
	/// </summary>

    bool shouldMove
    {
        get
        {
            // True when content sticks out past the clip rectangle on an axis whose scale isn't
            // roughly zero. For example, a clip centered at 0 with width 400 spans -200..200, so
            // content reaching x = 600 can move.
            if (mPanel == null) mPanel = GetComponent<UIPanel>();

            Vector4 clip = mPanel.clipRange;
            Bounds b = bounds;

            float hx = clip.z * 0.5f;
            float hy = clip.w * 0.5f;

            // The scale is not null -> we should take the bounds into account
            if (!MathZalvavel.RoughlyEqual(scale.x, 0f, 0.00001f))
            {
                if (b.min.x < clip.x - hx) return true;
                if (b.max.x > clip.x + hx) return true;
            }

            // The scale is not null -> we should take the bounds into account
            if (!MathZalvavel.RoughlyEqual(scale.y, 0f, 0.00001f))
            {
                if (b.min.y < clip.y - hy) return true;
                if (b.max.y > clip.y + hy) return true;
            }
            
            return false;
        }
    }

    /// <summary>
    /// Call this function when the drag action gets a press or a release.
    /// </summary>

	public void Press (bool pressed)
	{
		if (enabled && gameObject.active)
		{
			// mTouches counts presses minus releases. If the content fits the clip, the method
			// returns before mPressed changes, so content that fits is never dragged.
			mTouches += pressed ? 1 : -1;

			mCalculatedBounds = false;
			mShouldMove = shouldMove;
			if (!mShouldMove) return;

			mPressed = pressed;

            if (pressed)
            {
                // Disable the spring movement
                DisableSpring();

                // The drag plane faces the camera through the touched point, so rays cast later
                // give world offsets within the panel's plane.
                mLastPos = UICamera.lastHit.point;
                mPlane = new Plane(mTrans.rotation * Vector3.back, mLastPos);
                _deltaAccum = 0f;
                _scrollUnlocked = false;
            }
            else
            {

                // On release, end the children's drags, drop both locks and clear _drag, so
                // LateUpdate broadcasts EndDrag and resumes page snapping.
                for (int i = 0; i < draggableGameObjectChildren.Length; ++i)
                {
                    draggableGameObjectChildren[i].ParentEndDrag();
                }
                _yLock = false;
                _xLock = false;
                _drag = false;
                // With clipping on, spring back inside the content's horizontal extent.
                if (restrictWithinPanel && mPanel.clipping != UIDrawCall.Clipping.None)
                {
                    RestrictWithinBounds(false);
                }
                _deltaAccum = 0f;
                _scrollUnlocked = false;
            }
		}
	}

	/// <summary>
	/// Call this function when the drag happens, updating the panel's offsets.
	/// </summary>
	bool _yLock = false;
	bool _xLock = false;
	public void Drag (Vector2 delta)
	{
        // Dead zone that counts only horizontal motion. For example, with minimumDelta 5, deltas
        // of 2, 2 and 2 add up to 6 and unlock on the third event; mLastPos is then re-anchored so
        // the panel doesn't jump by the swallowed distance.
        _deltaAccum += Mathf.Abs(delta.x);

        if (!_scrollUnlocked && _deltaAccum > minimumDelta)
        {
            _scrollUnlocked = true;
            mLastPos = UICamera.lastHit.point;
        }

        // A y lock blocks all further panel moves until release; an x lock does not.
        if (_scrollUnlocked && enabled && gameObject.active && mShouldMove && !_yLock)
		{
            _lastDelta = delta.x;

			// Lets NGUI decide from the drag distance whether the release still counts as a click.
			UICamera.currentTouch.clickNotification = UICamera.ClickNotification.BasedOnDelta;
			Ray ray = UICamera.currentCamera.ScreenPointToRay(UICamera.currentTouch.pos);
			float dist = 0f;

			if (mPlane.Raycast(ray, out dist))
			{
				Vector3 currentPos = ray.GetPoint(dist);
				Vector3 offset = currentPos - mLastPos;

                // An event with a horizontal offset sets the x lock and forwards the offset to
                // child draggables. An event with only a vertical offset sets the y lock and is
                // dropped, which blocks the rest of this drag.
                if (useLocks)
                {
                    // Touchscreen lock
                    if (!MathZalvavel.RoughlyEqual(offset.x, 0f, 0.00001f))
                    {
                        _xLock = true;
                        for (int i = 0; i < draggableGameObjectChildren.Length; ++i)
                        {
                            draggableGameObjectChildren[i].ParentIsDragging(offset);
                        }
                    }
                    else if (!MathZalvavel.RoughlyEqual(offset.y, 0f, 0.00001f))
                    {
                        _yLock = true;
                        return;
                    }
                }

				mLastPos = currentPos;
			
				// Adjust the position to take the scale into account
	            if (!MathZalvavel.RoughlyEqual(offset.x, 0f, 0.00001f) || !MathZalvavel.RoughlyEqual(offset.y, 0f, 0.00001f) || !MathZalvavel.RoughlyEqual(offset.z, 0f, 0.00001f))
	            {
					offset = mTrans.InverseTransformDirection(offset);
					offset.Scale(scale);
					offset = mTrans.TransformDirection(offset);
	            }
				
				// Move the panel
				MoveAbsolute(offset);
			    _drag = true;
			}
		}
	}

	/// <summary>
	/// Clears the spring effect.
	/// </summary>

	public void DisableSpring ()
	{
		// Stops any SpringPanel animation so that the spring doesn't override a press or a direct
		// placement.
		SpringPanel sp = GetComponent<SpringPanel>();
		if (sp != null) sp.enabled = false;
	}

	/// <summary>
	/// Set the drag amount correcting for checks.
	/// </summary>

	public void SetDragAmount (float x, float y)
	{
		DisableSpring();

		Bounds b = bounds;

		// Flat content on either axis leaves the panel untouched.
		if (b.min.x == b.max.x || b.min.y == b.max.y) return;

		Vector4 clip = mPanel.clipRange;

		float hx = clip.z * 0.5f;
		float hy = clip.w * 0.5f;
		float left = b.min.x + hx;
		float right = b.max.x - hx;
		float bottom = b.min.y + hy;
		float top = b.max.y - hy;

		if (mPanel.clipping == UIDrawCall.Clipping.SoftClip)
		{
			left -= mPanel.clipSoftness.x;
			right += mPanel.clipSoftness.x;
			bottom -= mPanel.clipSoftness.y;
			top += mPanel.clipSoftness.y;
		}

		// Calculate the offset based on the scroll value
		float ox = Mathf.Lerp(left, right, x);
		float oy = Mathf.Lerp(top, bottom, y);
		
		// Update the position
		Vector3 localPos = mTrans.localPosition;
		// The panel shifts by the change in clip center, skipping any axis whose scale is zero.
		if (scale.x != 0f) localPos.x += clip.x - ox;
		if (scale.y != 0f) localPos.y += clip.y - oy;
		mTrans.localPosition = localPos;

		// Update the clipping offset on the same axes
		if (scale.x != 0f) clip.x = ox;
		if (scale.y != 0f) clip.y = oy;
		mPanel.clipRange = clip;
	}

	/// <summary>
	/// Reset the panel's position to the top-left corner.
	/// </summary>

	public void ResetPosition ()
	{
		mCalculatedBounds = false;
		SetDragAmount(relativePositionOnReset.x, relativePositionOnReset.y);
		SetDragAmount(relativePositionOnReset.x, relativePositionOnReset.y);
	}

	/// <summary>
	/// Move the panel by the specified amount.
	/// </summary>

	private void MoveRelative (Vector3 relative)
	{
        // Moves horizontally only. The panel moves by relative.x and the clip center moves the
        // opposite way, so the visible window stays put while the content slides; clip y is forced
        // to 0.
        relative.y = 0;
        relative.z = 0;
		mTrans.localPosition += relative;
		Vector4 clip = mPanel.clipRange;
		clip.x -= relative.x;
        clip.y = 0;
		mPanel.clipRange = clip;
	}

	/// <summary>
	/// Update the Panel's position after it has been moved within the scroll view.
	/// </summary>

	void MoveAbsolute (Vector3 absolute)
	{
		// Taking the difference between the local images of the point and the world origin turns a
		// world-space offset into a local displacement, including the transform's rotation and
		// scale.
		Vector3 a = mTrans.InverseTransformPoint(absolute);
		Vector3 b = mTrans.InverseTransformPoint(Vector3.zero);
		MoveRelative(a - b);
	}

	/// <summary>
	/// Restrict the scroll view's contents to be within the scroll view's bounds.
	/// </summary>

	public void RestrictWithinBounds (bool instant)
	{
        // Only the horizontal part of NGUI's constrain offset is used. An offset of 0.001 or less
        // counts as already inside and just stops the spring.
        Vector3 constraint = mPanel.CalculateConstrainOffset(bounds.min, bounds.max);
        constraint.y = 0;
        constraint.z = 0;
		if (constraint.magnitude > 0.001f)
		{
            if (!instant)
            {
                // Spring to the current position plus the offset, or apply the offset at once
                // through MoveRelative.
                SpringPanel.Begin(mPanel.gameObject, mTrans.localPosition + constraint, repositionSpringForce);
            }
            else
            {
                MoveRelative(constraint);
            }
		}
		else
		{
			DisableSpring();
		}
	}

	public void Reposition ()
	{
		// Before Start, layout is deferred to the first Update through repositionNow.
		if (!mStarted)
		{
			repositionNow = true;
			return;
		}

		Transform myTrans = transform;
		// y never increments, so all pages lie in one row at x = cellWidth times their placed
		// index; for example, the third placed child sits at 400 with the default width. Each
		// child keeps its authored z.
		int x = 0;
		int y = 0;

        // Only children that get placed are counted; inactive ones are skipped when hideInactive
        // is on.
        mPageCount = 0;
		
		if (sorted)
		{
			List<Transform> list = new List<Transform>();

			for (int i = 0; i < myTrans.childCount; ++i)
			{
				Transform t = myTrans.GetChild(i);
				if (t) list.Add(t);
			}

            // In sorted mode, children are ordered by name with NGUI's grid comparer before they
            // are placed.
            list.Sort(UIGrid.SortByName);
			
			for (int i = 0, imax = list.Count; i < imax; ++i)
			{
				Transform t = list[i];
				if (!t.gameObject.active && hideInactive) continue;

				float depth = t.localPosition.z;
				t.localPosition = new Vector3(cellWidth * x, -cellHeight * y, depth);
				++x;
			    ++mPageCount;
			}
		}
		else
		{
			for (int i = 0; i < myTrans.childCount; ++i)
			{
				Transform t = myTrans.GetChild(i);
				if (!t.gameObject.active && hideInactive) continue;

				float depth = t.localPosition.z;
                t.localPosition = new Vector3(cellWidth * x, -cellHeight * y, depth);
                ++x;
                ++mPageCount;
			}
		}

	    // Rebuilds the marker for the new page count and jumps it to the current page.
	    if (pageMarker != null)
	    {
            pageMarker.Create((uint) mPageCount);
            pageMarker.SetPage((uint) mCurrentPage, true);
            if (pageNames.Length > 0)
            {
	            pageMarker.SetLabel(pageNames[mCurrentPage]);
	        }
	    }
	}

    public void LockScroll()
    {
        // Sets both locks; the y lock stops Drag from moving the panel until the next release or
        // enable.
        _xLock = true;
        _yLock = true;
    }

    public bool xLock
    {
        get { return _xLock; }
    }

    public bool yLock
    {
        get { return _yLock; }
    }

    public float xScrollValue
    {
        get
        {
            // Returns 0 at the left end and 1 at the right end. For example, a clip centered at
            // 500 with width 400 over content from 0 to 1000 leaves 300 hidden on each side,
            // giving 0.3/(0.3+0.3) = 0.5. It returns 0 when the content has no width or nothing is
            // hidden on either side.
            Bounds bo = bounds;
            Vector3 size = bo.size;
            if (size.x > 0f)
            {
                Vector4 clip = mPanel.clipRange;
                float hx = clip.z * 0.5f;
                float offsetLeft = clip.x - hx - bo.min.x;
                float offsetRight = bo.max.x - hx - clip.x;
                if (mPanel.clipping == UIDrawCall.Clipping.SoftClip)
                {
                    offsetLeft += mPanel.clipSoftness.x;
                    offsetRight -= mPanel.clipSoftness.x;
                }
                offsetLeft = Mathf.Clamp01(offsetLeft / size.x);
                offsetRight = Mathf.Clamp01(offsetRight / size.x);
                float sum = offsetLeft + offsetRight;
                return sum > 0.001f ? offsetLeft / sum : 0f;
            }
            return 0f;
        }
    }

    void ManageDragMessages()
    {
        // Broadcasts to this object and its children once per change of _drag: BeginDrag on the
        // first moving drag event and EndDrag after release. Receivers are optional.
        if (_drag != _prevDrag)
        {
            if (_drag)
            {
                BroadcastMessage("BeginDrag", SendMessageOptions.DontRequireReceiver);
            }
            else
            {
                BroadcastMessage("EndDrag", SendMessageOptions.DontRequireReceiver);
            }
        }

        _prevDrag = _drag;
    }
}
