/*
 * Loads HomeScene either 9 seconds after start or on the first left mouse button release,
 * whichever comes first.
 */
using System;
using UnityEngine;

[Serializable]
public class Intro : MonoBehaviour
{
	public Intro()
	{
	}

	public virtual void Start()
	{
		Invoke("LoadHome", 9.0f);
	}

	public virtual void Update()
	{
		if (Input.GetMouseButtonUp(0)) LoadHome();
	}

	public virtual void LoadHome()
	{
		Application.LoadLevel("HomeScene");
	}

	public virtual void Main()
	{
	}
}
