/*
 * Relays press, drag and scroll events from this collider to a ZalvavelUIDraggableGameObject. If none
 * is assigned, one is looked up among the parents.
 */
using UnityEngine;

/// <summary>
/// Attaching this script to a collider makes the panel that it's attached to draggable.
/// </summary>

public class ZalvavelUIDragGameObjectContent : MonoBehaviour
{
	public ZalvavelUIDraggableGameObject draggablePanel;
	
	/// <summary>
	/// Automatically find the scroll view.
	/// </summary>

	void Start()
	{
		if (draggablePanel == null) draggablePanel = NGUITools.FindInParents<ZalvavelUIDraggableGameObject>(gameObject);
	}

	void OnPress (bool pressed)
	{
		// Events are dropped while this component or its object is inactive, or when no panel was
		// found.
		if (enabled && gameObject.active && draggablePanel != null)
		{
			draggablePanel.Press(pressed);
		}
	}

	void OnDrag (Vector2 delta)
	{
		if (enabled && gameObject.active && draggablePanel != null)
		{
			draggablePanel.Drag(delta);
		}
	}

	void OnScroll (float delta)
	{
		if (enabled && gameObject.active && draggablePanel != null)
		{
			draggablePanel.Scroll(delta);
		}
	}
}
