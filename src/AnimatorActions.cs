/*
 * Empty MonoBehaviour with no fields; its constructor and Main do nothing.
 */
using System;
using UnityEngine;

[Serializable]
public class AnimatorActions : MonoBehaviour
{
	public AnimatorActions()
	{
	}

	public virtual void Main()
	{
	}
}
