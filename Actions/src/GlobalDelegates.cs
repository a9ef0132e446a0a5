/*
 * Holds a replaceable logging hook, Debug.Log by default, that request errors are printed through.
 */
using System;
using UnityEngine;

public static class GlobalDelegates
{
	public static Action<string> ourPrintDelegate = Debug.Log;
}
