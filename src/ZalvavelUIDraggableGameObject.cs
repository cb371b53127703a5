/*
 * Moves a widget's content inside a fixed clip rectangle in response to press, drag and scroll
 * input, and keeps clipRange in step so the visible window stays put while the content slides
 * under it. Press builds a drag plane and resets state. Drag projects each pointer ray onto that
 * plane, moves the content and builds momentum, and Scroll accumulates wheel input. LateUpdate
 * turns scroll into momentum, dampens momentum into motion each frame, and pulls content back
 * inside the clip either at once or through a SpringDraggableGameObject. Changes between dragging
 * and not dragging are broadcast from LateUpdate as BeginDrag and EndDrag messages.
 */
using UnityEngine;


/// <summary>
/// Runs in the editor too, so a repositionClipping request is served outside play mode; the rest of
/// LateUpdate only runs while playing.
/// </summary>
[ExecuteInEditMode]
public class ZalvavelUIDraggableGameObject : IgnoreTimeScale
{
	public enum DragEffect
	{
		None = 0,
		Momentum = 1,
		MomentumAndSpring = 2,
	}

	public enum ShowCondition
	{
		Always = 0,
		OnlyIfNeeded = 1,
		WhenDragging = 2,
	}

	/// <summary>
	/// If set to 'true', NGUIDragObject will restrict its dragging to within the panel's bounds, if it has one.
	/// </summary>

	public bool restrictWithinPanel = true;
	public bool disableDragIfFits = false;
	public float scrollWheelFactor = 0.25f;
	public bool repositionClipping = false;
	
	/// <summary>
	/// Clip window in the content's local space: x and y are its centre, and z and w its width and
	/// height, since every method here halves z and w around x and y.
	/// </summary>
	public Vector4 clipRange;
    
    /// <summary>
    /// Total pointer travel, summed over the Drag calls of one press, that must be exceeded before
    /// the content starts to follow; 0 lets it follow on the first nonzero move.
    /// </summary>
    public float minimumDelta = 0f;
    /// <summary>
    /// When set, gets LockScroll whenever a drag moves this content on an axis whose scale is
    /// nonzero.
    /// </summary>
    public ZalvavelUIPageSlider parentSlider;
    private float _deltaAccum = 0f;
    private bool _scrollUnlocked = false;
	/// <summary>
	/// Drag effects allow you to apply additional effects to the object after it has been dragged.
	/// </summary>

	public DragEffect dragEffect = DragEffect.MomentumAndSpring;
	/// <summary>
	/// Per-axis factor applied in the object's local axes to drag offsets and scroll momentum; an
	/// axis at zero can't be dragged and is skipped by the fit test in shouldMove.
	/// </summary>
	public Vector3 scale = Vector3.one;
	public float momentumAmount = 35f;

	/// <summary>
	/// At what relative position the drag will reset to when OnDrag(Vector2.zero) is called.
	/// Horizontal and vertical axis share the same value.
	/// </summary>

	public Vector2 relativePositionOnReset = Vector2.zero;

	/// <summary>
	/// Transform used to represent the object.
	/// </summary>

	Transform mTrans;
	/// <summary>
	/// Copy of scale taken in Start, so ParentEndDrag can restore it after ParentIsDragging zeroes
	/// scale.
	/// </summary>
	Vector3 mSavedScale;
	/// <summary>
	/// Plane the object will be dragged on.
	/// </summary>

	Plane mPlane;

	/// <summary>
	/// Last world position.
	/// </summary>

	Vector3 mLastPos;

	/// <summary>
	/// Whether the object is currently being 'pressed'.
	/// </summary>

	bool mPressed = false;

	/// <summary>
	/// Momentum applied to the dragged object after the mouse is released.
	/// </summary>

	public Vector3 currentMomentum { get { return mMomentum; } set { mMomentum = value; } }
	Vector3 mMomentum = Vector3.zero;
	/// <summary>
	/// Wheel input accumulated by Scroll; LateUpdate feeds it into momentum and springs it back to
	/// zero.
	/// </summary>
	float mScroll = 0f;
    /// <summary>
    /// _drag is set by a successful Drag and cleared by Press; _prevDrag holds last frame's value
    /// so that ManageDragMessages only reacts to changes.
    /// </summary>
    private bool _drag = false;
    private bool _prevDrag = false;

	/// <summary>
	/// Bounds used for drag restriction.
	/// </summary>

	Bounds mBounds;

	/// <summary>
	/// Whether the bounds have been determined.
	/// </summary>

	bool mCalculatedBounds = false;

	/// <summary>
	/// Snapshot of shouldMove taken on Press, Scroll or UpdateSouldMove; while it is false, Drag
	/// does nothing and LateUpdate applies no momentum.
	/// </summary>
	bool mShouldMove = false;

	/// <summary>
	/// Bounds of the object, in relative coordinates.
	/// </summary>

	public Bounds bounds
	{
		get
		{
			// Bounds are measured once and cached; Press, ResetPosition and a repositionClipping
			// request clear the flag so the next read measures again.
			if (!mCalculatedBounds)
			{
				mCalculatedBounds = true;
                mBounds = NGUIMath.CalculateRelativeWidgetBounds(mTrans, mTrans);
			}
			return mBounds;
		}
	}

	public bool shouldMoveHorizontally
	{
		get
		{
			float size = bounds.size.x;
			return size > clipRange.z;
		}
	}

	public bool shouldMoveVertically
	{
		get
		{
			float size = bounds.size.y;
			return size > clipRange.w;
		}
	}

	bool shouldMove
	{
		get
		{
			// With disableDragIfFits off, content can always move; otherwise it moves only if its
			// bounds reach past the clip edges on some axis whose scale is nonzero. Example: clip
			// centre 0 and width 200 give edges at -100 and 100, so bounds from -80 to 120 return
			// true.
			if (!disableDragIfFits) return true;
			
			Vector4 clip = clipRange;
			Bounds b = bounds;

			float hx = clip.z * 0.5f;
			float hy = clip.w * 0.5f;
			if (!MathZalvavel.RoughlyEqual(scale.x, 0f))
			{
				if (b.min.x < clip.x - hx) return true;
				if (b.max.x > clip.x + hx) return true;
			}

			if (!MathZalvavel.RoughlyEqual(scale.y, 0f))
			{
				if (b.min.y < clip.y - hy) return true;
				if (b.max.y > clip.y + hy) return true;
			}
			return false;
		}
	}
	int mTouches = 0;

	/// <summary>
	/// Cache the transform.
	/// </summary>
    void Awake() { mTrans = transform;
        _deltaAccum = 0;
        _scrollUnlocked = false;
    }
	/// <summary>
	/// Remember the initial drag scale.
	/// </summary>

	void Start() { mSavedScale = new Vector3(scale.x, scale.y, scale.z); }

    /// <summary>
    /// Passes the given bounds and the clip rectangle to NGUIMath.ConstrainRect, which returns the
    /// offset that brings the bounds back inside the clip.
    /// </summary>
    public Vector3 CalculateConstrainOffset(Vector2 min, Vector2 max)
    {
        float halfX = clipRange.z * 0.5f;
        float halfY = clipRange.w * 0.5f;

        Vector2 boundsMin = new Vector2(min.x, min.y);
        Vector2 boundsMax = new Vector2(max.x, max.y);

        Vector2 clipMin = new Vector2(clipRange.x - halfX, clipRange.y - halfY);
        Vector2 clipMax = new Vector2(clipRange.x + halfX, clipRange.y + halfY);

        return NGUIMath.ConstrainRect(boundsMin, boundsMax, clipMin, clipMax);
    }
	/// <summary>
	/// Restrict the object to be within the bounds of the panel.
	/// </summary>

    public void RestrictWithinBounds(bool instant)
    {
        Vector3 constraint = CalculateConstrainOffset(bounds.min, bounds.max);

        // Offsets of 0.001 or less count as already inside, and any running spring is stopped
        // instead.
        if (constraint.magnitude > 0.001f)
        {
            // Only a non-instant call with MomentumAndSpring eases back through a spring of
            // strength 13; every other case jumps there and drops momentum and scroll so they
            // can't push the content out again.
            if (!instant && dragEffect == DragEffect.MomentumAndSpring)
            {
                SpringDraggableGameObject.Begin(this.gameObject, mTrans.localPosition + constraint, 13f);
            }
            else
            {
                MoveRelative(constraint);
                mMomentum = Vector3.zero;
                mScroll = 0f;
            }
        }
        else
        {
            DisableSpring();
        }
    }


	/// <summary>
	/// Disable the spring movement.
	/// </summary>
	
	public void DisableSpring()
	{
		SpringDraggableGameObject sp = GetComponent<SpringDraggableGameObject>();
		if (sp != null) sp.enabled = false;
	}

	/// <summary>
	/// Update the bounds used for drag calculations based on the specified boolean values.
	/// </summary>

	public void SetDragAmount (float x, float y, bool updateScrollbars)
	{
		DisableSpring();
		Bounds b = bounds;
		// A zero-width or zero-height bounds has no range to map onto, so nothing changes.
		if (b.min.x == b.max.x || b.min.y == b.max.y) return;

		Vector4 clip = clipRange;
		float hx = clip.z * 0.5f;
		float hy = clip.w * 0.5f;
		float left = b.min.x + hx;
		float right = b.max.x - hx;
		float bottom = b.min.y + hy;
		float top = b.max.y - hy;
		// x and y pick where the clip centre goes between its extreme positions, where a clip edge
		// meets a content edge; y runs from top to bottom. Example: bounds x from 0 to 300 and
		// clip width 100 give left 50 and right 250, so x = 0.5 puts the centre at 150.
		float cx = Mathf.Lerp(left, right, x);
		float cy = Mathf.Lerp(top, bottom, y);
		
		// Without updateScrollbars the content itself moves so that the current clip centre lands
		// on the chosen point; both modes then write that point into clipRange on each axis whose
		// scale is not zero.
		if (!updateScrollbars)
		{
			Vector3 vec = mTrans.localPosition;
			if (scale.x != 0f) vec.x += clip.x - cx;
			if (scale.y != 0f) vec.y += clip.y - cy;
			mTrans.localPosition = vec;
		}

		if (scale.x != 0f) clip.x = cx;
		if (scale.y != 0f) clip.y = cy;
		clipRange = clip;
	}
	
	/// <summary>
	/// Reset the drag amount, attempting to snap the content to the top-left corner.
	/// </summary>

	public void ResetPosition ()
	{
		// Forces fresh bounds, then runs a first pass that moves the content and a second that
		// only rewrites clipRange from the same cached bounds.
		mCalculatedBounds = false;
		SetDragAmount(relativePositionOnReset.x, relativePositionOnReset.y, false);
		SetDragAmount(relativePositionOnReset.x, relativePositionOnReset.y, true);
	}

	/// <summary>
	/// Move the object by the specified amount.
	/// </summary>

	void MoveRelative (Vector3 relative)
	{
		// Content and clip centre move in opposite directions, so the visible window keeps its
		// place while the content slides.
		mTrans.localPosition += relative;
		Vector4 cr = clipRange;
		cr.x -= relative.x;
		cr.y -= relative.y;
		clipRange = cr;
	}

	/// <summary>
	/// Move the object by the specified amount.
	/// </summary>

	void MoveAbsolute (Vector3 absolute)
	{
		// Transforming both the target and the origin and subtracting cancels the translation,
		// which leaves the world displacement expressed in the object's own axes.
		Vector3 a = mTrans.InverseTransformPoint(absolute);
		Vector3 b = mTrans.InverseTransformPoint(Vector3.zero);
		MoveRelative(a - b);
	}

	/// <summary>
	/// Drag the object along the plane.
	/// </summary>

	public void Press (bool pressed)
	{
        if (this.enabled && this.gameObject.active)
        {
            mTouches += (pressed ? 1 : -1);
            mCalculatedBounds = false;
            // Bounds are remeasured on every press and release; if the content doesn't need to
            // move, the call stops here and mPressed and the drag gate stay as they were.
            mShouldMove = shouldMove;
            if (!mShouldMove) return;
            mPressed = pressed;

            if (pressed)
            {
                // Remove all momentum on press
                mMomentum = Vector3.zero;
                mScroll = 0f;

                // Disable the spring movement
                DisableSpring();

                // Remember the hit position
                mLastPos = UICamera.lastHit.point;

                // Create the plane to drag along
                mPlane = new Plane(mTrans.rotation * Vector3.back, mLastPos);
            }
            else if (restrictWithinPanel)
            {
                // Jump back into bounds immediately if dragging with the mouse
                RestrictWithinBounds(false);
            }

            // Each press or release restarts the minimumDelta dead zone and clears _drag, so the
            // next LateUpdate sends EndDrag if a drag was under way.
            _deltaAccum = 0;
            _scrollUnlocked = false;
            

            _drag = false;
        }
	}

	/// <summary>
	/// Drag the object along the plane.
	/// </summary>

	public void Drag (Vector2 delta)
	{
        // Example: with minimumDelta 10 and moves of 4, the third call reaches 12 and unlocks;
        // mLastPos is then reset to the current hit, so those 12 units aren't applied as a jump.
        _deltaAccum += Mathf.Abs(delta.magnitude);

        if (!_scrollUnlocked && _deltaAccum > minimumDelta)
        {
            _scrollUnlocked = true;
            mLastPos = UICamera.lastHit.point;
        }

        if (_scrollUnlocked && this.enabled && gameObject.active && mShouldMove)
        { 
            //If you Drag, this will change other object behaviors
            UICamera.currentTouch.clickNotification = UICamera.ClickNotification.BasedOnDelta;
            //---------------------------------------------------//


            // Create a ray using the mouse coordinates
            Ray ray = UICamera.currentCamera.ScreenPointToRay(UICamera.currentTouch.pos);
            float dist = 0f;

            // If the dragged object doesn't end up hitting the expected surface, undo the calculation

            if (mPlane.Raycast(ray, out dist))
            {
                Vector3 currentPos = ray.GetPoint(dist);
                Vector3 offset = currentPos - mLastPos;
                mLastPos = currentPos;

                // A nonzero offset is masked by scale in local axes, so a scale of (0, 1, 1) keeps
                // only vertical motion.
                if (!MathZalvavel.RoughlyEqual(offset.x, 0f) || !MathZalvavel.RoughlyEqual(offset.y, 0f) ||
                    !MathZalvavel.RoughlyEqual(offset.z, 0f))
                {
                    // Adjust the momentum
                    offset = mTrans.InverseTransformDirection(offset);
                    offset.Scale(scale);
                    offset = mTrans.TransformDirection(offset);
                    if (scale.x != 0f || scale.y != 0f)
                    {

                        if (parentSlider)
                            parentSlider.LockScroll();
                    }
                }

                // Momentum takes 0.67 of the new contribution; with momentumAmount 35, each call
                // adds about 0.23 times the offset.
                mMomentum = Vector3.Lerp(mMomentum, mMomentum + offset * (0.01f * momentumAmount), 0.67f);

                // Move the object
                MoveAbsolute(offset);

                // Restrict the object to the bounds
                if (restrictWithinPanel && dragEffect != DragEffect.MomentumAndSpring)
                {
                    // With MomentumAndSpring, restriction waits for release, so content can be
                    // pulled past its edge and springs back afterwards; other effects clamp on
                    // every move.
                    RestrictWithinBounds(false);
                }

                _drag = true;
            }
        }
	}
	/// <summary>
	/// Handle storage and updating of momentum.
	/// </summary>

	public void Scroll (float delta)
	{
        if (this.enabled && gameObject.active)
		{
			mShouldMove = shouldMove;

			// A change of wheel direction throws away the built-up scroll, so the reverse takes
			// effect at once.
			if (Mathf.Sign(mScroll) != Mathf.Sign(delta)) mScroll = 0f;
			mScroll += delta * scrollWheelFactor;
		}
	}

	/// <summary>
	/// Apply spring and momentum, if applicable.
	/// </summary>

	void LateUpdate ()
	{
	    // One-shot request that also runs in the editor: it clears itself, remeasures bounds and
	    // rewrites clipRange for relativePositionOnReset without moving the content.
	    if (repositionClipping)
	    {
	        repositionClipping = false;
            mCalculatedBounds = false;
            SetDragAmount(relativePositionOnReset.x, relativePositionOnReset.y, true);
	    }
	    if (!Application.isPlaying) return;

        float delta = UpdateRealTimeDelta();
        ManageDragMessages();
        // If not pressed, restrict the object to be within bounds
        if (mShouldMove && !mPressed)
        {
            // Apply momentum
            mMomentum += scale * (-mScroll * 0.05f);
            // While momentum stays above 0.0001, the content moves by the dampened step, scroll
            // springs toward zero, bounds are enforced and the method returns early.
            if (mMomentum.magnitude > 0.0001f)
            {
                mScroll = NGUIMath.SpringLerp(mScroll, 0f, 20f, delta);

                Vector3 offset = NGUIMath.SpringDampen(ref mMomentum, 9f, delta);

                MoveAbsolute(offset);
                if (restrictWithinPanel) RestrictWithinBounds(false);
                return;
            }
            else mScroll = 0f;
        }
        else
        {
            mScroll = 0f;
        }

        // Outside that path momentum still decays, so stale momentum doesn't linger until the next
        // release.
        NGUIMath.SpringDampen(ref mMomentum, 9f, delta);
	}

    public void UpdateSouldMove()
    {
        mShouldMove = shouldMove;
    }

    public void ParentIsDragging(Vector3 offset)
    {
        // Zeroing scale freezes both axes, for drags and for scroll momentum, while a parent is
        // being dragged.
        scale = Vector3.zero;
    }

    public void ParentEndDrag()
    {
        scale = new Vector3(mSavedScale.x, mSavedScale.y, mSavedScale.z);
    }

    private void ManageDragMessages()
    {
        // Messages fire only on a change of _drag, so each drag gives one BeginDrag and one
        // EndDrag to this object and its children; receivers are optional.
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
