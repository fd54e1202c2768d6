/*
 * Enumerates two directions: horizontal and vertical, in that order.
 */
namespace Com.LuisPedroFonseca.ProCamera2D
{
	public enum TransitionFXDirection
	{
		Horizontal,
		Vertical
	}
}
