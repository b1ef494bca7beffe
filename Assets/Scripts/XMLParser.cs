/*
 * Turns a flat string holding one "lib" element with "ad" elements inside it into an array of
 * attribute tables, using plain string searches rather than a full XML parser. ParseString strips
 * the header declaration, reads lib's attributes, cuts the string down to lib's inner text, then
 * reads and removes the leading ad element until none is found. Each helper takes the first '>' in
 * the remaining string as the tag's end, so the element sought must come first.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using UnityScript.Lang;

[Serializable]
public class XMLParser
{
	public virtual Hashtable[] ParseString(string aXMLString)
	{
		UnityScript.Lang.Array list;
		Hashtable libAttributes;
		Hashtable adAttributes;
		list = new UnityScript.Lang.Array();
		aXMLString = this.RemoveXMLHeaderTag(aXMLString);
		// The first entry is null when no "<lib " appears before the first '>'.
		libAttributes = this.GetElementAttributes(aXMLString, "lib");
		list.Push(libAttributes);
		aXMLString = this.RemoveSystemTag(aXMLString);
		adAttributes = this.GetElementAttributes(aXMLString, "ad");
		// The loop stops once no "<ad " opens before the first '>'.
		while (adAttributes != null)
		{
			list.Push(adAttributes);
			aXMLString = this.RemoveBodyTag(aXMLString);
			adAttributes = this.GetElementAttributes(aXMLString, "ad");
		}
		return (Hashtable[])list.ToBuiltin(typeof(Hashtable));
	}

	private Hashtable GetElementAttributes(string aXMLString, string aElementName)
	{
		int start;
		int end;
		Hashtable result;
		start = aXMLString.IndexOf("<" + aElementName + " ");
		end = aXMLString.IndexOf(">");
		result = null;
		if (start > -1)
		{
			if (end > start)
			{
				Hashtable attributes;
				int attributesStart;
				int attributesLength;
				string attributesText;
				string[] pairs;
				checked
				{
					attributes = new Hashtable();
					// Skips '<', the name and one space: "<ad id=\"1\">" at start 0 gives 0+2+2 =
					// 4.
					attributesStart = start + 2 + aElementName.Length;
					attributesLength = end - attributesStart;
					attributesText = aXMLString.Substring(attributesStart, attributesLength);
					// A trailing '/' is removed so that self-closing tags parse like open tags.
					attributesText = attributesText.Trim().TrimEnd('/');
					pairs = attributesText.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
					int index = 0;
					while (index < pairs.Length)
					{
						string pair = pairs[index].ToString();
						if (pair != "/")
						{
							string[] parts = pair.Split('=');
							string key = parts[0].ToString();
							string value = parts[1].ToString();
							// Drops one character from each end, the quotes: "\"1\"" becomes "1".
							attributes[key] = value.Substring(1, value.Length - 2);
						}
						index++;
					}
				}
				result = attributes;
			}
		}
		return result;
	}

	private string RemoveBodyTag(string aXMLString)
	{
		int start;
		int end;
		start = aXMLString.IndexOf("<ad ");
		end = aXMLString.IndexOf(">");
		if (start > -1)
		{
			if (end > start)
			{
				int rest;
				checked
				{
					rest = end + 1;
					// Without a '/' just before '>', the element is cut through its first "</ad>",
					// whose 5 characters are skipped as well.
					if (aXMLString[end - 1] != '/')
					{
						rest = aXMLString.IndexOf("</ad>") + 5;
					}
					aXMLString = aXMLString.Substring(rest);
				}
			}
		}
		return aXMLString;
	}

	private string RemoveSystemTag(string aXMLString)
	{
		int start;
		int end;
		start = aXMLString.IndexOf(">");
		end = aXMLString.IndexOf("</lib>");
		if (start > -1)
		{
			if (end > start)
			{
				int innerStart;
				int innerLength;
				checked
				{
					// Keeps the text between the lib start tag's '>' and "</lib>".
					innerStart = start + 1;
					innerLength = end - innerStart;
					aXMLString = aXMLString.Substring(innerStart, innerLength);
				}
			}
		}
		return aXMLString;
	}

	private string RemoveXMLHeaderTag(string aXMLString)
	{
		int start;
		int end;
		start = aXMLString.IndexOf("<?xml");
		end = aXMLString.IndexOf("?>");
		if (start > -1)
		{
			if (end > start)
			{
				int rest;
				checked
				{
					// Adds 2 so that the "?>" characters are dropped as well.
					rest = end + 2;
					aXMLString = aXMLString.Substring(rest);
				}
			}
		}
		return aXMLString;
	}

	public virtual void Main()
	{
	}

	public XMLParser()
	{
	}
}
