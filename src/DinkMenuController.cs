/*
 * A menu character that reacts to taps on its feet, hands or head with a queued animation and a
 * matching message to sibling components such as the sound player. Taps come from touches raycast
 * against the three colliders, or from keys 1 to 3. A lock lets only one reaction play at a time,
 * and BackToIdle releases it.
 */
using UnityEngine;

public class DinkMenuController : MonoBehaviour {
    
    public Collider feetCollider;
    public Collider handCollider;
    public Collider headCollider;

    /// <summary>
    /// False while a reaction plays; each tap method checks it and that the main menu is active.
    /// </summary>
    private bool _canPlay;
    private string _animationToPlay;
    public GameObject mainMenu;
    public float crossFadeLenght = 0.5f;

    void Start()
    {
        animation.Play("menu_idle");
        _canPlay = true;
      
    }

    public void BackToIdle()
    {
        // CompleteOthers waits for the reaction clip to finish before fading back to idle.
        animation.CrossFadeQueued("menu_idle", crossFadeLenght, QueueMode.CompleteOthers);
        _canPlay = true;
    }

    public void FeetTap()
    {
        if (_canPlay && mainMenu.active)
        {
            animation.CrossFadeQueued("menu_feet", crossFadeLenght, QueueMode.CompleteOthers);
            _canPlay = false;
            SendMessage("OnFeetTap", SendMessageOptions.DontRequireReceiver);
        }
    }

    public void HandTap()
    {
        if (_canPlay && mainMenu.active)
        {
            animation.CrossFadeQueued("menu_hand", crossFadeLenght, QueueMode.CompleteOthers);
            _canPlay = false;
            SendMessage("OnHandTap", SendMessageOptions.DontRequireReceiver);
        }
    }

    public void HeadTap()
    {
        if (_canPlay && mainMenu.active)
        {
            animation.CrossFadeQueued("menu_head", crossFadeLenght, QueueMode.CompleteOthers);
            _canPlay = false;
            SendMessage("OnHeadTap", SendMessageOptions.DontRequireReceiver);
        }
    }

    void Update()
    {
        // GetKey is true on every frame the key is held, but the lock makes repeats do nothing
        // until idle returns.
        if (Input.GetKey(KeyCode.Alpha1))
        {
            FeetTap();
        }
        if (Input.GetKey(KeyCode.Alpha2))
        {
            HandTap();
        }
        if (Input.GetKey(KeyCode.Alpha3))
        {
            HeadTap();
        }

        // Only single-finger touches on their first frame count, and the ray reaches 20 units.
        if (Input.touchCount == 1)
        {

            if (Input.GetTouch(0).phase == TouchPhase.Began)
            {
                Ray ray = Camera.main.ScreenPointToRay(Input.GetTouch(0).position);
                RaycastHit hit;
                if (Physics.Raycast(ray, out hit, 20))
                {
                    if (hit.collider == feetCollider)
                    {
                        FeetTap();
                    }

                    if (hit.collider == handCollider)
                    {
                        HandTap();
                    }

                    if (hit.collider == headCollider)
                    {
                        HeadTap();
                    }
                }
            }
        }


    }
}
