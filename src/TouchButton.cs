/*
 * Gives a Unity object button-like press behaviour, driven by touch callbacks called in order from
 * began to ended or canceled. A press shrinks the object, and dragging it away cancels the press.
 * Releasing it still pressed restores the scale and calls OnTap, with a 0.3 second lockout between
 * taps.
 */
using UnityEngine;

[System.Serializable]
public class TouchButton : MonoBehaviour
{
    // Variables
    private float orgScale = 1.0f;
    private bool isOver = false;
    private Vector3 startPosition;
    private bool tapEnabled = true;

    public virtual void Awake()
    {
        // Only x is stored, so both axes later take it; e.g. x 2 gives 1.9 by 1.9 when pressed.
        orgScale = transform.localScale.x;
    }

    public virtual void ScaleDown()
    {
        Vector3 scale = transform.localScale;
        scale.x = orgScale - 0.1f;
        transform.localScale = scale;
        scale = transform.localScale;
        scale.y = orgScale - 0.1f;
        transform.localScale = scale;
    }

    public virtual void RestoreScale()
    {
        Vector3 scale = transform.localScale;
        scale.x = orgScale;
        transform.localScale = scale;
        scale = transform.localScale;
        scale.y = orgScale;
        transform.localScale = scale;
    }

    public virtual void OnTap()
    {
        Debug.LogError("Please overide OnTap method in " + gameObject.name);
    }

    public virtual void EnableTap()
    {
        tapEnabled = true;
    }

    public virtual void TouchBegan(ATouch touch)
    {
        isOver = true;
        startPosition = touch.position;
        ScaleDown();
    }

    public virtual void TouchMoved(ATouch touch)
    {
        if (isOver)
        {
            Vector3 direction = startPosition - touch.position;
            // Moving more than 1 unit on any axis, e.g. by (0, 1.5), ends the press with no tap.
            if (direction.x > 1f || direction.x < -1f || direction.y > 1f || direction.y < -1f)
            {
                isOver = false;
                RestoreScale();
            }
        }
    }

    public virtual void TouchEnded(ATouch touch)
    {
        if (isOver)
        {
            isOver = false;
            RestoreScale();
            if (tapEnabled == true)
            {
                tapEnabled = false;
                // Invoke finds EnableTap by name, so renaming that method leaves taps disabled.
                Invoke("EnableTap", 0.3f);
                OnTap();
            }
        }
    }

    public virtual void TouchCanceled(ATouch touch)
    {
        // A canceled touch still taps if it hasn't moved off.
        TouchEnded(touch);
    }
}
