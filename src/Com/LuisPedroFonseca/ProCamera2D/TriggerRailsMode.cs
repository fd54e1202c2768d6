/*
 * Enumerates two states, Disable then Enable, so Disable is the default.
 */
namespace Com.LuisPedroFonseca.ProCamera2D
{
	public enum TriggerRailsMode
	{
		Disable,
		Enable
	}

}
