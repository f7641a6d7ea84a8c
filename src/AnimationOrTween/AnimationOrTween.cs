using UnityEngine;

namespace AnimationOrTween
{
	/// <summary>
	/// What to do on a click event.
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

	/// <summary>
	/// What to do if the target object of the tween happens to be disabled.
	/// </summary>

	public enum EnableCondition
	{
		DoNothing,
		EnableThenPlay,
		IgnoreDisabledState,
	}

	/// <summary>
	/// What to do with the tweened object after it finishes tweening.
	/// </summary>

	public enum DisableCondition
	{
		/// <summary>
		/// Values share signs with Direction: -1 for reverse, 0 for neither, 1 for forward.
		/// </summary>
		DisableAfterReverse = -1,
		DoNotDisable = 0,
		DisableAfterForward = 1,
	}

	/// <summary>
	/// Direction the animation should play.
	/// </summary>

	public enum Direction
	{
		/// <summary>
		/// Toggle is 0, so the sign alone tells reverse from forward.
		/// </summary>
		Reverse = -1,
		Toggle = 0,
		Forward = 1,
	}
}
