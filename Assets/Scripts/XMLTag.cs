/*
 * A named value that holds a list of child tags; the constructor creates the Children list empty.
 */
using System;
using System.Runtime.CompilerServices;
using UnityScript.Lang;

[Serializable]
public class XMLTag
{
	public UnityScript.Lang.Array Children;

	public string Name;

	public object Value;

	public XMLTag(string aName, object aValue)
	{
		this.Children = new UnityScript.Lang.Array();
		this.Name = aName;
		this.Value = aValue;
	}

	public virtual void Main()
	{
	}
}
