/*
 * Enumerates six effect kinds: fade, circle, shutters, wipe, blinds and texture.
 */
namespace Com.LuisPedroFonseca.ProCamera2D
{
	public enum TransitionsFXShaders
	{
		Fade,
		Circle,
		Shutters,
		Wipe,
		Blinds,
		Texture
	}
}
