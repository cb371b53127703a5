/*
 * On press, but not on release, adds the configured direction to an NGUI draggable panel's
 * momentum and asks the panel to update whether it should move, nudging it as if it had been
 * flicked.
 */
using UnityEngine;

public class ZalvavelUIPanelScrollButton : MonoBehaviour
{
    public UIDraggablePanel panel;
    public Vector3 direction;

    private float _x = 0;
    private float _y = 0;

    void OnPress(bool isDown)
    {
        if (isDown)
        {
            panel.currentMomentum += direction;
            panel.UpdateSouldMove();
        }
    }
}
