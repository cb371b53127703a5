/*
 * Forwards a click to methodName on messageTarget, passing this object, but only when no drag is
 * under way; BeginDrag and EndDrag set that state.
 */
using UnityEngine;

public class ZalvavelUIButtonOnPageSlider : MonoBehaviour
{
	public GameObject messageTarget;
	public string methodName;

	private bool _dragging;

	void Start()
	{
		_dragging = false;
	}

	public void EndDrag()
	{
		_dragging = false;
	}

	public void BeginDrag()
	{
		_dragging = true;
	}

	void OnClick()
	{
		if(_dragging)
		
		{

		}
		else
		{
			messageTarget.SendMessage(methodName,gameObject,SendMessageOptions.DontRequireReceiver);
		}
	}
}
