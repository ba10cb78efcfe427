/*
 * Routes each new touch to at most one registered Control and withdraws it when the touch ends.
 * Controls register from their Start through the static Instance, so Awake here must have run
 * first. The list is re-sorted on every registration. Ending or cancelling a touch removes its
 * finger id from every control.
 */
using UnityEngine;
using System.Collections.Generic;

public class TouchController : MonoBehaviour
{
    public static TouchController Instance;

    private List<Control> controls;
    private int screenHeight;

	private void Awake () 
	{
        Instance = this; 
        screenHeight = Screen.height;
        controls = new List<Control>();
	}

    private void Update()
    {
        // Only the Began, Canceled and Ended phases matter; moving and stationary touches keep
        // their current owner.
        for (int i = 0; i < Input.touchCount; i++)
        {
            Touch touch = Input.touches[i];
            switch (touch.phase)
            {
                case TouchPhase.Began:
                    AddTouch(touch);
                    break;
                case TouchPhase.Canceled:
                    RemoveTouch(touch);
                    break;
                case TouchPhase.Ended:
                    RemoveTouch(touch);
                    break;
            }
        }
    }

    public void AddControl(Control control)
    {
        controls.Add(control);
        controls.Sort(new Control.ControlComparer());
    }

    private void AddTouch(Touch touch)
    {
        // The y value is flipped to match ControlRect. The first control in sorted order that
        // contains the point takes the touch, and a touch outside every rect is tracked by none.
        Vector2 position = new Vector2(touch.position.x, screenHeight - touch.position.y);
        
        for (int i = 0; i < controls.Count; i++)
        {
            if (controls[i].ControlRect.Contains(position))
            {
                controls[i].AddFinger(touch.fingerId);
                break;
            }
        }
    }

    private void RemoveTouch(Touch touch)
    {
        for (int i = 0; i < controls.Count; i++)
        {
            controls[i].RemoveFinger(touch.fingerId);
        }
    }
}
