/*
 * Tracks which touches and mouse states fall inside a screen rectangle, for use by subclasses. In
 * Start each instance registers with TouchController, which passes it the finger ids of touches
 * that begin inside ControlRect. Every Update the control turns those ids into this frame's Touch
 * structs and recomputes mouseState. Positions are flipped so y counts down from the top of the
 * screen, matching ControlRect.
 */
using System.Collections.Generic;
using UnityEngine;

public class Control : MonoBehaviour
{
    public ControlState state;
    public Priority priority;
    public MouseState mouseState;

	/// <summary>
	/// Finger ids assigned by TouchController. Duplicates are not filtered, and RemoveFinger drops
	/// only one copy.
	/// </summary>
	List<int> fingers;
	protected List<Touch> touches { get; set; }
	
    /// <summary>
    /// Read once when the object is created and used for every y flip here, so a later resolution
    /// change is not picked up.
    /// </summary>
    private int screenHeight = Screen.height;

    public enum Priority
    {
        Low,
        Middle,
        High
    }

    public enum ControlState
    {
        Control, //Зона худа
        World	 //Зона мира  
    }

    public enum MouseState
    {
        Out,
        Hover,
        Down,
        Stay,
        Up
    }

    /// <summary>
    /// Puts HUD (Control state) controls before World ones, and within the same state puts higher
    /// priority first; TouchController uses this order to pick which overlapping control gets a
    /// touch.
    /// </summary>
    public class ControlComparer : IComparer<Control>
    {
        public int Compare(Control x, Control y)
        {
            if (x.state == ControlState.Control && y.state == ControlState.Control)
            {
                return CheckPriority(x.priority, y.priority);
            }
            else if (x.state == ControlState.Control && y.state == ControlState.World)
            {
                return -1;
            }
            else if (x.state == ControlState.World && y.state == ControlState.Control)
            {
                return 1;
            }
            else if (x.state == ControlState.World && y.state == ControlState.World)
            {
                return CheckPriority(x.priority, y.priority);
            }

            return 1;
        }

		private int CheckPriority(Priority pr1, Priority pr2) {
			int p1 = (pr1==Priority.High) ? 2 : (pr1 == Priority.Middle) ? 1 : 0;
			int p2 = (pr2==Priority.High) ? 2 : (pr2 == Priority.Middle) ? 1 : 0;
			// The comparison is reversed: High (2) against Low (0) returns -1, so the higher
			// priority sorts earlier.
			if (p1<p2) return 1; 
			else if (p1==p2) return 0;
			else return -1;
		}
    }

	#region Accessors
	public Rect ControlRect
	{
		get;
		set;
	}
	#endregion

	#region MonoBehaviour
	/// <summary>
	/// Overrides must call this, or the lists stay null and Update fails.
	/// </summary>
	protected virtual void Awake()
	{
		fingers = new List<int>();
		touches = new List<Touch>();
	}

	protected virtual void Start(){
		TouchController.Instance.AddControl(this);
	}

    protected virtual void Update()
    {
        UpdateTouches();
        UpdateMouse();
    }
    #endregion

    #region Mouse
    private void UpdateMouse()
    {
        // For example, with screenHeight 1080 and mouse y 1000, the point is 80 pixels from the
        // top.
        Vector2 position = new Vector2(Input.mousePosition.x, screenHeight - Input.mousePosition.y);

        if (ControlRect.Contains(position))
        {
            // Down and Up are checked before Stay, so the press and release frames are not
            // reported as Stay.
            if (Input.GetMouseButtonDown(0))
            {
                mouseState = MouseState.Down;
            }
            else if (Input.GetMouseButtonUp(0))
            {
                mouseState = MouseState.Up;
            }
            else if (Input.GetMouseButton(0))
            {
                mouseState = MouseState.Stay;
            }
            else
            {
                mouseState = MouseState.Hover;
            }
        }
        else
        {
            mouseState = MouseState.Out;
        }
    }
    #endregion

    #region Touches
	private void UpdateTouches()
	{
		// Rebuilt every frame. A finger id with no matching touch this frame is skipped, so
		// GetTouch indices cover only the touches found.
		touches.Clear();

		for (int i = 0; i < fingers.Count; i++)
		{
            Touch touch;
			if (FindTouch(fingers[i], out touch))
			{
				touches.Add(touch);
			}
		}
	}

	private bool FindTouch(int fingerId, out Touch touch)
	{
		for (int i = 0; i < Input.touchCount; i++)
		{
			if (Input.touches[i].fingerId == fingerId)
			{
				touch = Input.touches[i];
				return true;
			}
		}

		touch = new Touch();
		return false;
	}

	protected int touchCount
	{
		get { return touches.Count; }
	}

	public bool hasTouches
	{
		get { return touchCount>0; }
	}
	
	protected Touch GetTouch(int i)
	{
		return touches[i];
	}
	
	protected Vector2 GetTouchPosition(int i)
	{
		Touch touch = touches[i];
		return new Vector2(touch.position.x, screenHeight - touch.position.y);
	}

	protected Vector2 GetRelativeTouchPosition(int i)
	{
		Vector2 pos = GetTouchPosition(i);
		// center.x minus half the width is the left edge, so values from 0 to 1 lie inside; for
		// example, left 100, width 200 and touch x 150 give 0.25.
		float relativeX = (pos.x - (ControlRect.center.x - ControlRect.width / 2.0f)) / ControlRect.width;
		float relativeY = (pos.y - (ControlRect.center.y - ControlRect.height / 2.0f)) / ControlRect.height;
		return new Vector2(relativeX, relativeY);
	}
	
	public void AddFinger(int fingerId)
	{
		fingers.Add(fingerId);
	}
	
	public void RemoveFinger(int fingerId)
	{
		fingers.Remove(fingerId);
	}
	
	#endregion

}
