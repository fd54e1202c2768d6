/*
 * Enumerates two shapes, CIRCLE then RECTANGLE, so CIRCLE is the default.
 */
namespace Com.LuisPedroFonseca.ProCamera2D
{
	public enum TriggerShape
	{
		CIRCLE,
		RECTANGLE
	}

}
