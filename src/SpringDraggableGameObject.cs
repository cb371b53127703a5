using UnityEngine;

/// <summary>
/// Attaching this script to a draggable scroll view's contents will make it spring back when you let go of it.
/// </summary>

[RequireComponent(typeof(ZalvavelUIDraggableGameObject))]

public class SpringDraggableGameObject : IgnoreTimeScale
{
	ZalvavelUIDraggableGameObject _objRef;
    Transform mTrans;
	float mThreshold = 0f;

	/// <summary>
	/// Target position to spring the panel to.
	/// </summary>

	public Vector3 target = Vector3.zero;

	/// <summary>
	/// Strength of the spring.
	/// </summary>

	public float strength = 10f;
    
    void Start()
	{
		_objRef = GetComponent<ZalvavelUIDraggableGameObject>();
        mTrans = transform;
	}

    void Update()
    {
		float delta = UpdateRealTimeDelta();
		
		if(this.mThreshold == 0f) {
			this.mThreshold = (target - this.mTrans.localPosition).magnitude * 0.005f;
		}

        Vector3 v = this.mTrans.localPosition;
		this.mTrans.localPosition = NGUIMath.SpringLerp(this.mTrans.localPosition, target, this.strength, delta);
        Vector3 v1 = this.mTrans.localPosition - v;
	
        Vector4 bt = this._objRef.clipRange;
		bt.x -= v1.x;
		bt.y -= v1.y;
		this._objRef.clipRange = bt;


		if(this.mThreshold >= (target - this.mTrans.localPosition).magnitude)
			this.enabled = false;
    }
    
	/// <summary>
	/// Start the tweening operation.
	/// </summary>
    
	static public SpringDraggableGameObject Begin (GameObject go, Vector3 pos, float strength)
	{
		SpringDraggableGameObject sp = go.GetComponent<SpringDraggableGameObject>();
		if(sp == null) sp = go.AddComponent<SpringDraggableGameObject>();
		sp.target = pos;
		sp.strength = strength;
		if(!sp.enabled)
		{
			sp.mThreshold = 0f;
			sp.enabled = true;
		}
		return sp;
	}
}
