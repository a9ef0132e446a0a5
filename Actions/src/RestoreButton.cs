/*
 * Component whose private OnClick method has an empty body, so calling it does nothing.
 */
using UnityEngine;

public class RestoreButton : MonoBehaviour 
{
	private void OnClick()
	{

	}
}
