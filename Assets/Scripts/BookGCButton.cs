/*
 * Component whose per-frame update is empty, so it adds no behaviour.
 */
using UnityEngine;

public class BookGCButton : MonoBehaviour
{
	public void Update()
	{
	}
}
