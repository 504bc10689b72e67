namespace AnimationOrTween
{
	/// <summary>
	/// Animation direction used by TweenWidth, TweenHeight, TweenRotation, TweenPosition and TweenScale
	/// </summary>
	
	public enum Direction
	{
		/// <summary>
		/// Reverse the animation direction
		/// </summary>

		Reverse = -1,

		/// <summary>
		/// Toggle the animation direction (used by buttons)
		/// </summary>

		Toggle = 0,

		/// <summary>
		/// Forward animation direction
		/// </summary>

		Forward = 1,
	} 
	
	/// <summary>
	/// Enable and Disable condition of tweening components for TweenWidth, TweenHeight, TweenRotation, TweenPosition, TweenScale, TweenColor and TweenAlpha
	/// </summary>
	
	public enum EnableCondition
	{
		/// <summary>
		/// Do nothing if tween is disabled
		/// </summary>

		DoNothing = 0,

		/// <summary>
		/// Enable tween before playing
		/// </summary>

		EnableThenPlay = 1,

		/// <summary>
		/// Ignore Enabled state of tween
		/// </summary>

		IgnoreDisabledState = 2,
	} 
	
	/// <summary>
	/// Disable condition of tweening components for TweenWidth, TweenHeight, TweenRotation, TweenPosition, TweenScale, TweenColor and TweenAlpha
	/// </summary>

	public enum DisableCondition
	{
		/// <summary>
		/// Disable tween after playing in reverse
		/// </summary>

		DisableAfterReverse = -1,

		/// <summary>
		/// Don't change the tween's current enabled state
		/// </summary>

		DoNotDisable = 0,

		/// <summary>
		/// Disable tween after playing forward
		/// </summary>

		DisableAfterForward = 1,
	} 
}
