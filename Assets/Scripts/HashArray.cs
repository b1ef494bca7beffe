/*
 * A growable list kept in a Hashtable under keys "id_0", "id_1" and so on, with length as the
 * count. Add appends under the next key, and RemoveAt deletes a key and moves every higher key
 * down by one so the keys stay contiguous. Remove, Contains and ShuffleArray build on Get and
 * RemoveAt.
 */
using System;
using UnityEngine;
using System.Collections;
using Boo.Lang;

[Serializable]
public class HashArray
{
	public int length;
	public Hashtable data;

	public HashArray()
	{
		data = new Hashtable();
		length = 0;
	}


	public virtual void Add(object item)
	{
		data.Add("id_" + length, item);
		length++;
	}

	public virtual object Get(int i)
	{
		if (length <= i)
		{
			return null;
		}
		object item = data["id_" + i];
		return item;
	}

	public virtual void Clear()
	{
		data.Clear();
		length = 0;
	}

	public virtual bool Contains(object item)
	{
		bool found = false;
		for (int i = 0; i < length; i++)
		{
			if (object.Equals(Get(i), item))
			{
				found = true;
			}
		}
		return found;
	}
	public virtual void Remove(object item)
	{
		int removeId = -1;
		for (int i = 0; i < length; i++)
		{
			if (object.Equals(Get(i), item))
			{
				// There is no break, so the last matching position wins: with items [a, b, a],
				// Remove(a) deletes index 2.
				removeId = i;
			}
		}

		if (removeId >= 0)
		{
			RemoveAt(removeId);
		}
	}

	public virtual void RemoveAt(int index)
	{
		data.Remove("id_" + index);
		for (int i = 0; i < length; i++)
		{
			if (i > index)
			{
				string oldKey = "id_" + i;
				string newKey = "id_" + (i - 1);
				object item = data[oldKey];
				data.Add(newKey, item);
				data.Remove(oldKey);
			}
		}
		length--;
	}

	public virtual void ShuffleArray()
	{
		int originalLength = length;
		HashArray currentArray = new HashArray();
		int j;
		for (j = 0; j < originalLength; j++)
		{
			// Draws from the shrinking remainder, so each item moves exactly once.
			int toGet = UnityEngine.Random.Range(0, length);
			currentArray.Add(Get(toGet));
			RemoveAt(toGet);
		}
		Clear();
		for (j = 0; j < currentArray.length; j++)
		{
			Add(currentArray.Get(j));
		}
		currentArray.Clear();
	}
}
