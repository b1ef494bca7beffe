/*
 * A plain block with no behaviour beyond BlockBase.
 */
using UnityEngine;

[System.Serializable]
public class DefaultBlock : BlockBase
{
	public DefaultBlock (): base () {}

	public override void Main (){
	}
}
