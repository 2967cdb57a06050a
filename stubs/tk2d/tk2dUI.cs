// Replacement for 2D Toolkit (tk2d): UI items, buttons, toggles, scrollbar and manager, with the members src/ calls.
using System;
using UnityEngine;

/// <summary>Nothing fires for a disabled item or an inactive object.</summary>
public class tk2dUIItem : MonoBehaviour
{
	public event Action OnDown, OnRelease, OnClick;

	bool Live { get { return enabled && gameObject.activeInHierarchy; } }

	// Stand-in extras: the host presses and releases an item by name.
	public void Press()
	{
		if (Live && OnDown != null)
			OnDown();
	}

	public void Release()
	{
		if (!Live)
			return;
		if (OnRelease != null)
			OnRelease();
		if (OnClick != null)
			OnClick();
	}
}

public class tk2dButton : MonoBehaviour
{
	public delegate void ButtonHandlerDelegate(tk2dButton source);

	public event ButtonHandlerDelegate ButtonDownEvent, ButtonUpEvent;

	// Stand-in extras: the host presses and releases a button by name.
	public void Press()
	{
		if (enabled && gameObject.activeInHierarchy && ButtonDownEvent != null)
			ButtonDownEvent(this);
	}

	public void Release()
	{
		if (enabled && gameObject.activeInHierarchy && ButtonUpEvent != null)
			ButtonUpEvent(this);
	}
}

/// <summary>A click on its item flips IsOn; a new value swaps the state objects and fires OnToggle.</summary>
[RequireComponent(typeof(tk2dUIItem))]
public class tk2dUIToggleButton : MonoBehaviour
{
	public GameObject onStateGO, offStateGO;

	public event Action<tk2dUIToggleButton> OnToggle;

	bool isOn;

	public bool IsOn
	{
		get { return isOn; }
		set {
			if (value == isOn)
				return;
			isOn = value;
			ShowState();
			if (OnToggle != null)
				OnToggle(this);
		}
	}

	void ShowState()
	{
		if (onStateGO != null)
			onStateGO.SetActive(isOn);
		if (offStateGO != null)
			offStateGO.SetActive(!isOn);
	}

	void Awake()
	{
		ShowState();
	}

	void OnEnable()
	{
		GetComponent<tk2dUIItem>().OnClick += Flip;
	}

	void OnDisable()
	{
		GetComponent<tk2dUIItem>().OnClick -= Flip;
	}

	void Flip()
	{
		IsOn = !IsOn;
	}
}

public class tk2dUIScrollbar : MonoBehaviour
{
	float value;

	/// <summary>From 0 to 1.</summary>
	public float Value
	{
		get { return value; }
		set { this.value = Math.Clamp(value, 0f, 1f); }
	}
}

/// <summary>The component of the UI root object "tk2dUIManager".</summary>
public class tk2dUIManager : MonoBehaviour
{
}
