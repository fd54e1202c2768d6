/*
 * Enumerates three choices named for axis pairs: XY, XZ and YZ.
 */
namespace Com.LuisPedroFonseca.ProCamera2D
{
    public enum MovementAxis
    {
        XY,
        XZ,
        YZ
    }
}
