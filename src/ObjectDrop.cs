/*
 * Turns an object into a drag-and-drop piece. When its TouchMove reports a drag starting, a copy
 * is left behind if the object sits under "PanelObjects", and the object moves under
 * "ObjectZones". On release it moves under the zone that ObjectZones reports for its position.
 * Start must run first, because it caches the components that Update reads.
 */
using System;
using UnityEngine;

[Serializable]
public class ObjectDrop : UnityEngine.MonoBehaviour {
	public virtual void Start () {
		touchMove = ((TouchMove)(GetComponent (typeof(TouchMove))));
		draggingZone = (GameObject.Find ("ObjectZones"));
		dropZones = ((ObjectZones)(draggingZone.GetComponent (typeof(ObjectZones))));
	}

	public virtual void Update () {
		if (touchMove.IsDragging ()) {
			// The flag makes the setup run once per drag, not on every frame.
			if (!dragging) {
				if (transform.parent.gameObject.name == "PanelObjects") {
					// The copy stays in the panel, so it can supply another piece.
					GameObject dupObject = ((GameObject)(Instantiate (gameObject, transform.position, Quaternion.identity)));
					dupObject.name = gameObject.name;
					dupObject.transform.parent = transform.parent;
					int depth = 1;
					Vector3 dupPosition = dupObject.transform.position;
					dupPosition.z = depth;
					dupObject.transform.position = dupPosition;
					// The copy is drawn one sorting order lower, so the dragged original shows
					// above it.
					dupObject.renderer.sortingOrder = dupObject.renderer.sortingOrder - 1;
					Tweener.scaleTo (transform, 0.3f, 1f, 0.2f, Tweener.EaseOut);
				}
				transform.parent = draggingZone.transform;
				dragging = true;
				if (audio && !audio.isPlaying)
					audio.Play ();
			}
		} else if (dragging) {
			dragging = false;
			// The zone is found from the position where the object was let go.
			GameObject defaultZone = dropZones.GetCurrentZone (transform.position);
			if (defaultZone) {
				transform.parent = defaultZone.transform;
			} else {
				Debug.LogError ("ObjectDrop: missing zone to drop in, this should not be possible");
			}
		}
	}

	public virtual void DestroyObject () {
		Destroy (gameObject);
	}

	public ObjectDrop () {
	}

	public virtual void Main () {
	}

	private TouchMove touchMove;
	private bool dragging = false;
	private GameObject draggingZone;
	private ObjectZones dropZones;
}
