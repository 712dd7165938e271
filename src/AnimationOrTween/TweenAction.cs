using UnityEngine;

namespace AnimationOrTween
{
/// <summary>
/// Whether the object is disabled after the animation finishes.
/// </summary>
public enum DisableCondition
{
	/// <summary>
	/// Signs parallel Direction, Reverse -1 and Forward 1.
	/// </summary>
	DisableAfterReverse = -1,
	DoNotDisable = 0,
	DisableAfterForward = 1,
}

/// <summary>
/// Causes the object to be enabled or disabled before starting the animation.
/// </summary>
public enum EnableCondition
{
	DoNothing = 0,
	EnableThenPlay = 1,
}

/// <summary>
/// Tween's direction value.
/// </summary>
public enum Direction
{
	Reverse = -1,
	Toggle = 0,
	Forward = 1,
}

/// <summary>
/// Event notifications that can activate a tween.
/// </summary>

public enum Trigger
{
	OnClick,
	OnHover,
	OnPress,
	OnHoverTrue,
	OnHoverFalse,
	OnPressTrue,
	OnPressFalse,
	OnActivate,
	OnActivateTrue,
	OnActivateFalse,
	OnDoubleClick,
	OnSelect,
	OnSelectTrue,
	OnSelectFalse,
}
}
