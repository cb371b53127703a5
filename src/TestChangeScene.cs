/*
 * Public ChangeScene loads the scene with build index 1 through Application.LoadLevel.
 */
using UnityEngine;

public class TestChangeScene : MonoBehaviour
{
	public void ChangeScene ()
	{
		Application.LoadLevel (1);
	}
}
