/*
 * A component with no behavior, whose only method, Main, is empty.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

[Serializable]
public class EyeScript : MonoBehaviour
{
	public virtual void Main()
	{
	}

}
