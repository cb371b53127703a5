/*
 * Forwards NGUI press and drag events from this object's collider to a page slider, so dragging
 * content inside the pages swipes them. The slider comes from the inspector, from an older panel
 * field migrated in Awake, or failing both from the nearest parent in Start.
 */
using UnityEngine;

/// <summary>
/// Attaching this script binds it to another panel.
/// </summary>

[AddComponentMenu("NGUI/Norreno/Interaction/Sliding Page Content")]
[ExecuteInEditMode]
public class ZalvavelUISlidingPageContent : MonoBehaviour
{
	[SerializeField][HideInInspector] private UIPanel panel;	// Legacy panel reference, moved over to the page slider on awake
	public ZalvavelUIPageSlider pageSlider;

    void Awake()
    {
        if (panel != null)
        {
            if (pageSlider == null)
            {
                // The slider on the referenced panel is reused, or one is added to that panel if
                // it has none.
                pageSlider = panel.GetComponent<ZalvavelUIPageSlider>();
                if (pageSlider == null)
                {
                    pageSlider = panel.gameObject.AddComponent<ZalvavelUIPageSlider>();
                }
            }
            // Clearing the field makes the migration run only once.
            panel = null;
        }
    }

	void Start ()
	{
		if (pageSlider == null)
		{
			pageSlider = NGUITools.FindInParents<ZalvavelUIPageSlider>(gameObject);
		}
	}

	void OnPress (bool pressed)
	{
		if (enabled && gameObject.active && pageSlider != null)
		{
			pageSlider.Press(pressed);
		}
	}

	void OnDrag (Vector2 delta)
	{
		if (enabled && gameObject.active && pageSlider != null)
		{
			pageSlider.Drag(delta);
		}
	}
}
