/*
 * Serializable component with no members, so it adds no behaviour.
 */
using UnityEngine;

[System.Serializable]
public class TutorialController : MonoBehaviour
{
}
