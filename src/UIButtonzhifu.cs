/*
 * When enabled with trigger OnClick, a click activates obj1 and all its children; the other
 * Trigger values do nothing.
 */
using UnityEngine;

[AddComponentMenu("NGUI/Interaction/Button")]
public class UIButtonzhifu : MonoBehaviour
{
	private void OnClick()
	{
		if (base.enabled && this.trigger == UIButtonzhifu.Trigger.OnClick && this.obj1 != null)
		{
			this.obj1.SetActiveRecursively(true);
		}
	}

	public UIButtonzhifu.Trigger trigger;

	public GameObject obj1;

	public enum Trigger
	{
		OnClick,
		OnMouseOver,
		OnMouseOut,
		OnPress,
		OnRelease
	}
}
