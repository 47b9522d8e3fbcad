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
