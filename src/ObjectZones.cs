/*
 * Keeps each object zone positioned on the background with the same index, reading the background
 * array from the BackgroundMove on the referenced object. It resyncs every LateUpdate, after
 * BackgroundMove's Update has moved things. It can also report which zone lies under a point.
 */
using System;
using UnityEngine;

[Serializable]
public class ObjectZones : MonoBehaviour
{
	public GameObject background;

	public GameObject[] zones;

	private bool shouldSync;

	private GameObject[] backgrounds;

	public ObjectZones()
	{
		zones = new GameObject[0];
		shouldSync = true;
		backgrounds = new GameObject[0];
	}

	public virtual void Awake()
	{
		backgrounds = ((BackgroundMove) background.GetComponent(typeof(BackgroundMove))).backgrounds;
		SyncZonesWithBackgrounds();
	}

	public virtual void LateUpdate()
	{
		SyncZonesWithBackgrounds();
	}

	public virtual void SyncZonesWithBackgrounds()
	{
		// A length mismatch is logged once and then disables syncing for good, rather than
		// erroring every frame.
		if (!shouldSync) return;
		if (backgrounds.Length != zones.Length)
		{
			Debug.LogError("Objects Zones is not same size as Backgrounds");
			shouldSync = false;
			return;
		}

		int i;
		for (i = 0; i < backgrounds.Length; i++)
		{
			GameObject bg = backgrounds[i];
			GameObject zone = zones[i];
			zone.transform.position = bg.transform.position;
		}
	}

	public virtual GameObject GetCurrentZone(Vector3 position)
	{
		// Looks only at colliders on this object's own layer. If none covers the point, it falls
		// back to the world origin, and it returns null only if that also misses.
		Collider2D collider = Physics2D.OverlapPoint((Vector2) position, 1 << gameObject.layer);
		if (!collider) collider = Physics2D.OverlapPoint((Vector2) new Vector3(0, 0, 0), 1 << gameObject.layer);
		return !collider ? null : collider.gameObject;
	}

	public virtual void Main()
	{
	}
}
