/*
 * Enumerates following both axes, only the horizontal or only the vertical.
 */
namespace Com.LuisPedroFonseca.ProCamera2D
{
	public enum FollowMode
	{
		BothAxis,
		HorizontalAxis,
		VerticalAxis
	}
}
