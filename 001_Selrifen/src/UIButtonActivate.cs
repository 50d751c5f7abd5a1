/*
 * Switches a GameObject on or off when clicked. A click sets target's active state to state, and
 * the other pointer callbacks required by SUGUIEventSystemsInterface do nothing.
 */
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Simple script that allows to switch buttons -- great for tabs.
/// </summary>

[AddComponentMenu("SUGUI/Interaction/Button Activate")]
public class UIButtonActivate : MonoBehaviour, SUGUIEventSystemsInterface
{
	/// <summary>
	/// Prefab that should be activated or deactivated.
	/// </summary>

	public GameObject target;

	/// <summary>
	/// State that the activated object should have.
	/// </summary>

	public bool state = true;

	/// <summary>
	/// A null target is skipped. Repeated clicks set the same state again, so tabs need one button
	/// with state true and another with false to open and close a panel.
	/// </summary>
	public void OnPointerClick(UnityEngine.EventSystems.PointerEventData eventData)
	{
		if (target != null) target.SetActive(state);
	}

	public void OnPointerEnter(UnityEngine.EventSystems.PointerEventData eventData)
	{
	}

	public void OnPointerExit(UnityEngine.EventSystems.PointerEventData eventData)
	{
	}

	public void OnPointerDown(UnityEngine.EventSystems.PointerEventData eventData)
	{
	}

	public void OnPointerUp(UnityEngine.EventSystems.PointerEventData eventData)
	{
	}
}
