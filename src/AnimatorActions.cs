using System;
using Boo.Lang;
using UnityEngine;
using UnityScript.Lang;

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
