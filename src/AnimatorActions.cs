using System;
using Boo.Lang;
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
