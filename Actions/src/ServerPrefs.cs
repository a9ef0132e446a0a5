using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One editable preference entry; all three value fields are serialized whichever one a key uses.
/// </summary>
[Serializable]
public class ServerPrefsSetupData
{
    public string myKey = "";
    public int myInt;
    public string myString = "";
    public float myFloat;
    [HideInInspector]
    public int myPopupIndex = 0;
}

[Serializable]
public class ServerGroupData
{
    public string myName;
    public List<ServerPrefsSetupData> myList = new List<ServerPrefsSetupData>();
}
