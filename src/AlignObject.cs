/*
 * Positions a sprite horizontally against the main orthographic camera's view when the object
 * wakes: flush with the left edge, the right edge, or offset from the camera's centre. The view
 * width is computed as orthographicSize × 2 × aspect. Only x changes; y and z are kept.
 */
using System;
using UnityEngine;

[Serializable]
public class AlignObject : MonoBehaviour
{
	public float margin;

	public bool alignLeft;

	public bool alignRight;

	public bool alignCenter;

	public AlignObject()
	{
		alignLeft = true;
	}

	/// <summary>
	/// Each enabled flag is applied in this order, so if several are set, the last one wins the x
	/// position.
	/// </summary>
	public virtual void Awake()
	{
		if (alignLeft) AlignToLeft();
		if (alignRight) AlignToRight();
		if (alignCenter) AlingCenter();
	}

	/// <summary>
	/// Example: size 5 and aspect 1.6 give a width of 16, so the left edge is at -8 for a camera at
	/// x 0; a sprite 2 wide with margin 0.5 ends at -8 + 1 + 0.5 = -6.5.
	/// </summary>
	public virtual void AlignToLeft()
	{
		float height = Camera.main.orthographicSize*2.0f;
		float width = height*Camera.main.aspect;
		float x = Camera.main.transform.position.x - width/2.0f;
		float posX = x + ((SpriteRenderer) GetComponent(typeof(SpriteRenderer))).bounds.size.x/2.0f + margin;
		transform.position = new Vector3(posX, transform.position.y, transform.position.z);
	}

	public virtual void AlignToRight()
	{
		float height = Camera.main.orthographicSize*2.0f;
		float width = height*Camera.main.aspect;
		float x = Camera.main.transform.position.x + width/2.0f;
		float posX = x - ((SpriteRenderer) GetComponent(typeof(SpriteRenderer))).bounds.size.x/2.0f - margin;
		transform.position = new Vector3(posX, transform.position.y, transform.position.z);
	}

	/// <summary>
	/// Ignores the sprite's width, so the sprite's centre sits margin units from the camera centre.
	/// </summary>
	public virtual void AlingCenter()
	{
		float posX = Camera.main.transform.position.x + margin;
		transform.position = new Vector3(posX, transform.position.y, transform.position.z);
	}

	public virtual void Main()
	{
	}
}
