/*
 * Empty Unity component with no members, so attaching it changes nothing at runtime.
 */
using UnityEngine;

public class LoseInAppController 	: MonoBehaviour 
{
}
