using UnityEngine;
using System.Collections;

/// <summary>
/// Empty component; holds no JSON handling itself.
/// </summary>
public class JSON : MonoBehaviour {	
}


// XMLNode extends a Hashtable to represent an XML node :
//
public partial class XMLNode : Hashtable {
    public XMLNode () {}
}


// XMLNodeList extends an ArrayList to hold XML nodes :
//
public class XMLNodeList : ArrayList
{
    
    public XMLNodeList () 
    { }
    
}
