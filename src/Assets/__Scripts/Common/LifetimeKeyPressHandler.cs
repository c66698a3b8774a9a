using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Pressing the configured UnityEngine.KeyCode key performs the action whose delegate
/// has been last applied to this key. After a press, further presses are ignored
/// for <c>delay</c> seconds.
/// T is the type of the collection holding the actions; it can be neither abstract nor an interface.
/// </summary>
public abstract class LifetimeKeyPressHandler<T> : MonoBehaviour where T : ICollection, new()
{
	public KeyCode key;
	[HideInInspector]
	public bool isKeyActive;
	public float delay = 1f;

	protected T onKeyPressFunc;
	private float enableAt;

	public delegate void OnKeyPressed();

	protected abstract void handleButtonPress();

	protected virtual void Awake()
	{
		onKeyPressFunc = new T();
	}

	private void Update()
	{
		if (enableAt > Time.time)
		{
			return;
		}
		if (isKeyActive)
		{
			if (Input.GetKeyDown(key))
			{
				handleButtonPress();
				enableAt = Time.time + delay;
			}
		}
	}
}
