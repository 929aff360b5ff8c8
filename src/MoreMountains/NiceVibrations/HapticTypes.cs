namespace MoreMountains.NiceVibrations
{
	/// <summary>
	/// iOS haptic types
	/// </summary>
	public enum HapticTypes:int
	{
		/// <summary>
		/// None is 7, not 0, so an unset HapticTypes value is Selection.
		/// </summary>
		Selection = 0,
		Success = 1,
		Warning = 2,
		Failure = 3,
		LightImpact = 4,
		MediumImpact = 5,
		HeavyImpact = 6,
		None = 7
	}
}
