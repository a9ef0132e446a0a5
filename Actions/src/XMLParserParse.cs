/*
 * Reads XML text into nested XMLNode tables. Each element becomes a node with its tag under
 * "_name", attributes under "@" plus their name, trimmed text under "_text", and children gathered
 * in an XMLNodeList stored under their tag name. Parse walks the string once, keeping a stack of
 * open parents and a parallel stack of their text buffers. GetNode, GetNodeList and GetValue then
 * read the tree by name.
 */
using System;
using System.Collections.Generic;
using System.Text;


public partial class XMLParser
{

	/// <summary>Parses aContent into a nameless root XMLNode; throws on malformed markup.</summary>
	public XMLNode Parse(string aContent)
	{
		XMLNode lRoot = new XMLNode();
		XMLNode lNode = lRoot;
		StringBuilder lText = new StringBuilder();
		Stack<XMLNode> lStack = new Stack<XMLNode>();
		Stack<StringBuilder> lTexts = new Stack<StringBuilder>();
		int i = 0, lLength = aContent.Length;

		while (i < lLength)
		{
			// lMark is the character after the current one; At returns '\0' past the end, so a
			// trailing '<' never reads out of range.
			char lMark = At(aContent, i + 1);
			if (aContent[i] != LT)
			{
				// Text runs to the next '<' or to the end; pieces around child elements join
				// without separators, e.g. <a>x<b/>y</a> gives a the text "xy".
				int lNext = aContent.IndexOf(LT, i);
				if (lNext < 0)
				{
					lNext = lLength;
				}
				lText.Append(Decode(aContent.Substring(i, lNext - i)));
				i = lNext;
			}
			else if (lMark == QMARK)
			{
				// Processing instructions such as <?xml ...?> are skipped whole.
				i = Find(aContent, "?>", i) + 2;
			}
			else if (lMark == EXCLAMATION && At(aContent, i + 2) == DASH && At(aContent, i + 3) == DASH)
			{
				// The search for "-->" starts after "<!--", so "<!-->" is not taken as its own
				// end.
				i = Find(aContent, "-->", i + 4) + 3;
			}
			else if (lMark == EXCLAMATION && At(aContent, i + 2) == SQR)
			{
				if (string.CompareOrdinal(aContent, i, "<![CDATA[", 0, 9) != 0)
				{
					throw new Exception("Bad CDATA at " + i);
				}
				int lEnd = Find(aContent, "]]>", i + 9);
				// CDATA content is appended raw without Decode, so "&lt;" inside it stays literal.
				lText.Append(aContent, i + 9, lEnd - i - 9);
				i = lEnd + 3;
			}
			else if (lMark == EXCLAMATION)
			{
				// Other "<!" declarations are skipped up to the first '>'.
				i = Find(aContent, GT.ToString(), i) + 1;
			}
			else if (lMark == SLASH)
			{
				int lEnd = Find(aContent, GT.ToString(), i);
				string lName = aContent.Substring(i + 2, lEnd - i - 2).Trim();
				// The closing name must match the open element; the stack check also rejects a
				// closing tag at top level, where lNode is the nameless root.
				if (lStack.Count == 0 || lName != (string)lNode["_name"])
				{
					throw new Exception("Unexpected closing tag </" + lName + "> at " + i);
				}
				// Text is stored only if it is non-empty after trimming, then the parent and its
				// buffer come back from the stacks.
				SetText(lNode, lText);
				lNode = lStack.Pop();
				lText = lTexts.Pop();
				i = lEnd + 1;
			}
			else
			{
				// The pre-increment steps past '<', so lStart is the name's first character.
				int lStart = ++i;
				i = ReadName(aContent, i);
				if (i == lStart)
				{
					throw new Exception("Missing tag name at " + i);
				}
				XMLNode lChild = new XMLNode();
				string lTag = aContent.Substring(lStart, i - lStart);
				lChild["_name"] = lTag;
				// Children with the same tag share one list in document order, e.g. two <item>
				// elements under one parent give a list with Count 2.
				XMLNodeList lList = lNode.GetNodeList(lTag);
				if (lList == null)
				{
					lList = new XMLNodeList();
					lNode[lTag] = lList;
				}
				lList.Add(lChild);

				while (true)
				{
					i = SkipSpace(aContent, i);
					// '>' opens the element: parent and buffer are pushed and the child becomes
					// the target for text and children.
					if (At(aContent, i) == GT)
					{
						lStack.Push(lNode);
						lTexts.Push(lText);
						lNode = lChild;
						lText = new StringBuilder();
						i++;
						break;
					}
					// "/>" closes the element at once; nothing is pushed, so following text still
					// goes to the parent.
					if (At(aContent, i) == SLASH && At(aContent, i + 1) == GT)
					{
						i += 2;
						break;
					}
					lStart = i;
					i = ReadName(aContent, i);
					string lKey = aContent.Substring(lStart, i - lStart);
					i = SkipSpace(aContent, i);
					// lOpen skips spaces after '=', so a = "1" is accepted; either quote kind may
					// open, and the same kind must close.
					int lOpen = SkipSpace(aContent, i + 1);
					char lQuote = At(aContent, lOpen);
					if (lKey.Length == 0 || At(aContent, i) != EQUALS || (lQuote != QUOTE && lQuote != '\''))
					{
						throw new Exception("Bad attribute in <" + lTag + "> at " + i);
					}
					int lClose = Find(aContent, lQuote.ToString(), lOpen + 1);
					// A repeated attribute overwrites the earlier value.
					lChild["@" + lKey] = Decode(aContent.Substring(lOpen + 1, lClose - lOpen - 1));
					i = lClose + 1;
				}
			}
		}

		// Any element still open at the end is reported by its innermost name.
		if (lStack.Count > 0)
		{
			throw new Exception("Unclosed tag <" + lNode["_name"] + ">");
		}
		// Text outside every element lands on the root.
		SetText(lRoot, lText);
		return lRoot;
	}

	private char At(string aContent, int aIndex)
	{
		// An unterminated "<a" reaches '\0' here, reads an empty attribute name and throws the
		// bad-attribute exception.
		return aIndex < aContent.Length ? aContent[aIndex] : '\0';
	}

	private int SkipSpace(string aContent, int aIndex)
	{
		while (aIndex < aContent.Length && aContent[aIndex] <= SPACE)
		{
			aIndex++;
		}
		return aIndex;
	}

	private int ReadName(string aContent, int aIndex)
	{
		// A name ends at whitespace, '/', '>' or '='; quotes and '<' are allowed inside it.
		while (aIndex < aContent.Length && aContent[aIndex] > SPACE && aContent[aIndex] != SLASH
			&& aContent[aIndex] != GT && aContent[aIndex] != EQUALS)
		{
			aIndex++;
		}
		return aIndex;
	}

	private int Find(string aContent, string aToken, int aStart)
	{
		// A missing terminator throws instead of returning -1, so callers can add the token length
		// without checks.
		int lIndex = aContent.IndexOf(aToken, aStart, StringComparison.Ordinal);
		if (lIndex < 0)
		{
			throw new Exception("Missing '" + aToken + "' after " + aStart);
		}
		return lIndex;
	}

	private void SetText(XMLNode aNode, StringBuilder aText)
	{
		string lText = aText.ToString().Trim();
		if (lText.Length > 0)
		{
			aNode["_text"] = lText;
		}
	}

	/// <summary>
	/// Only these five named entities are replaced; numeric references such as "&amp;#60;" pass
	/// through unchanged.
	/// </summary>
	private string Decode(string aText)
	{
		// &amp; last, so "&amp;lt;" reads as "&lt;"
		return aText.Replace("&lt;", "<").Replace("&gt;", ">").Replace("&quot;", "\"")
			.Replace("&apos;", "'").Replace("&amp;", "&");
	}

}


public partial class XMLNode
{

	/// <summary>Follows a dot-separated path of child names (first match each step); null if missing.</summary>
	public XMLNode GetNode(string aPath)
	{
		XMLNode lNode = this;
		// Each step takes the first child of that name, e.g. "a.b" reads the first <b> inside the
		// first <a>.
		foreach (string lName in aPath.Split('.'))
		{
			XMLNodeList lList = lNode.GetNodeList(lName);
			if (lList == null || lList.Count == 0)
			{
				return null;
			}
			lNode = (XMLNode)lList[0];
		}
		return lNode;
	}

	/// <summary>Children named aName in document order, or null.</summary>
	public XMLNodeList GetNodeList(string aName)
	{
		// The 'as' cast also gives null for a value that is not a list, such as the "_name" string
		// or an attribute.
		return this[aName] as XMLNodeList;
	}

	/// <summary>Attribute aName, else the text of the first child aName, else null.</summary>
	public string GetValue(string aName)
	{
		// An attribute wins over a child of the same name, e.g. <p v="1"><v>2</v></p> gives "1".
		if (ContainsKey("@" + aName))
		{
			return (string)this["@" + aName];
		}
		XMLNode lChild = GetNode(aName);
		// A child with no text has no "_text" key, so the result is null rather than empty.
		return lChild != null ? lChild["_text"] as string : null;
	}

}
