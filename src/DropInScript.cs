/*
 * Points the root of any collider entering this trigger straight down.
 */
using UnityEngine;
using System;
using Object = UnityEngine.Object;

[Serializable]
public class DropInScript : MonoBehaviour
{
	public virtual void OnTriggerEnter( Collider col )
	{
		Debug.Log( "Collided" );
		Transform t = col.transform.root;
		// Forward is the up hint, since world up would be parallel to the downward look.
		t.LookAt( t.position + Vector3.up * (-10), Vector3.forward );
	}

	public virtual void Update()
	{
	}

	public virtual void Main()
	{
	}

}
