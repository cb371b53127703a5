using UnityEngine;

public enum SwipeDirection
{
	horizontal, vertical, none
};
