/*
 * Declares a callback that receives a loaded picture's material, and a coroutine-returning
 * delegate.
 */
using System.Collections;
using UnityEngine;

public delegate void FacebookPictureCallback(Material aPicture);

public delegate IEnumerator CoR();
