/*
 * Turns pointer touches on a UI element into a floating virtual joystick. A press moves the stick
 * and background to the touch point and makes it the new centre. Drags keep the stick within
 * MovementRange of that centre on each axis and turn the offset into a value from -1 to 1. That
 * value feeds the registered CrossPlatformInput axes (MOVING type only) and the onDragJoystick
 * event, and release snaps the stick back and sends a zero. Axes are registered in OnEnable and
 * removed in OnDisable, so both must see the same typeJoystick and axesToUse.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityStandardAssets.CrossPlatformInput;
using UnityEngine.Events;

public class MobileJoystick : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IDragHandler {
	
	[System.Serializable] public class EventDataJoystick : UnityEvent<Vector2>{};

	public enum TypeJoystick {MOVING, ROTATION};
	public enum AxisOption {Both,OnlyHorizontal, OnlyVertical};

	public int MovementRange = 100;
	public string horizontalAxisName = "Horizontal";
	public string verticalAxisName = "Vertical";

	public TypeJoystick typeJoystick;
	public Animator joyAnimator;
	public RectTransform trBackGround;
	public RectTransform trStick;
	public AxisOption axesToUse;

	private Vector2 m_StartPos;
	private bool m_UseX;
	private bool m_UseY;
	private CrossPlatformInputManager.VirtualAxis m_HorizontalVirtualAxis;
	private CrossPlatformInputManager.VirtualAxis m_VerticalVirtualAxis;

	private bool isFirstTouch = false;

	public bool isDebugJoystick2_EditMode = false;

	public Vector3 delta;
	public EventDataJoystick onDragJoystick;

	[HideInInspector]
	public bool isMovingJoystick = false;

	void OnEnable()
	{
		if (typeJoystick == TypeJoystick.MOVING)
			CreateVirtualAxes();
		else if (typeJoystick == TypeJoystick.ROTATION)
		{
		}
	}

	// Use this for initialization
	void Start () {
		m_StartPos = trStick.position;
		joyAnimator.SetBool("IsActiveJoy", true);
	}

	void UpdateVirtualAxes(Vector2 value)
	{
		// Example: stick 50 right and 30 up of centre with range 100 gives (-50,-30), then
		// (-50,30), then (-0.5,0.3), and the horizontal axis receives 0.5.
		delta = m_StartPos - value;
		delta.y = -delta.y;
		delta /= MovementRange;
		
		if (typeJoystick == TypeJoystick.MOVING)
		{
			if (m_UseX)
			{
				m_HorizontalVirtualAxis.Update(-delta.x);
			}
			
			if (m_UseY)
			{
				m_VerticalVirtualAxis.Update(delta.y);
			}
		}

		onDragJoystick.Invoke(delta);
	}

	void CreateVirtualAxes()
	{
		m_UseX = (axesToUse == AxisOption.Both || axesToUse == AxisOption.OnlyHorizontal);
		m_UseY = (axesToUse == AxisOption.Both || axesToUse == AxisOption.OnlyVertical);
		
		if (m_UseX)
		{
			m_HorizontalVirtualAxis = new CrossPlatformInputManager.VirtualAxis(horizontalAxisName);
			CrossPlatformInputManager.RegisterVirtualAxis(m_HorizontalVirtualAxis);
		}
		
		if (m_UseY)
		{
			m_VerticalVirtualAxis = new CrossPlatformInputManager.VirtualAxis(verticalAxisName);
			CrossPlatformInputManager.RegisterVirtualAxis(m_VerticalVirtualAxis);
		}
	}

	public void OnDrag(PointerEventData data)
	{
		isMovingJoystick = true;

		Vector2 newPos = data.position - m_StartPos;
		// Each axis is clamped separately, so the stick moves within a square and a diagonal can
		// reach about 1.41 times MovementRange.
		newPos.x = Mathf.Clamp(newPos.x, -MovementRange, MovementRange);
		newPos.y = Mathf.Clamp(newPos.y, -MovementRange, MovementRange);
		
		trStick.position = m_StartPos + newPos;
		UpdateVirtualAxes (trStick.position);
	}

	public void OnPointerUp(PointerEventData data)
	{
		isMovingJoystick = false;

		trStick.position = m_StartPos;
		UpdateVirtualAxes(m_StartPos);
		trStick.position = m_StartPos;
		joyAnimator.SetBool("IsActiveJoy", false);
	}

	public void OnPointerDown(PointerEventData data) 
	{
		if (!isFirstTouch)
		{
			isFirstTouch = true;
			m_StartPos = trStick.position;
		}

		trStick.position = data.position;
		if (trBackGround != null)
			trBackGround.position = data.position;
		// Each press re-centres the joystick where the finger lands, so later drags measure
		// offsets from this point.
		m_StartPos = data.position;

		joyAnimator.SetBool("IsActiveJoy", true);

		isMovingJoystick = true;
	}

	void OnDisable() 
	{
		if (typeJoystick == TypeJoystick.MOVING)
		{
			if (m_UseX)
			{
				m_HorizontalVirtualAxis.Remove();
			}
			
			if (m_UseY)
			{
				m_VerticalVirtualAxis.Remove();
			}
		}
	}
}
