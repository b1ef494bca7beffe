using UnityEngine;

[System.Serializable]
public class interactionObject : MonoBehaviour
{

}
