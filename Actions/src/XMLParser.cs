using UnityEngine;


/*
* 		Very slim XMLParser-class for generic XMLNodes.
* 	
* 		Knows: Entities, CDATA, tag-reversing (&lt;script&gt;), nodelists
* */


public partial class XMLParser
{
	
	/// <summary>
	/// Delimiter characters the parser matches while scanning the text.
	/// </summary>
	private	char LT = '<';
	private char GT = '>';
	private char SPACE = ' ';
	private char QUOTE = '"';
	private char SLASH = '/';
	private char QMARK = '?';
	private char EQUALS = '=';
	private char EXCLAMATION = '!';
	private char DASH = '-';
	private char SQR = '[';

}
