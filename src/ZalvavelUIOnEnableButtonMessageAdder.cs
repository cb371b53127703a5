/*
 * Each time this object is enabled, adds a UIButtonMessage to button that calls functionName on
 * target for the chosen trigger; on disable, destroys the UIButtonMessage it added.
 */
using UnityEngine;

public class ZalvavelUIOnEnableButtonMessageAdder : MonoBehaviour {

    public GameObject button;
    public GameObject target;
    public string functionName;
    public UIButtonMessage.Trigger trigger;

    UIButtonMessage _added;

    // Use this for initialization
    void OnEnable()
    {
        UIButtonMessage tempButtonMessage = _added = button.AddComponent<UIButtonMessage>();
        tempButtonMessage.functionName = functionName;
        tempButtonMessage.trigger = trigger;
        tempButtonMessage.target = target;
    }
	
	void OnDisable ()
	{
	    if (button != null)
	        Destroy(_added);
	}
}
