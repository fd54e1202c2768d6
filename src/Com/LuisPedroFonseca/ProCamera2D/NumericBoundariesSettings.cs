/*
 * Groups an overall on/off flag with four optional limits, top, bottom, left and right, each a
 * float paired with its own enable flag.
 */
namespace Com.LuisPedroFonseca.ProCamera2D
{
    public struct NumericBoundariesSettings
    {
        public bool UseNumericBoundaries;
        public bool UseTopBoundary;
        public float TopBoundary;
        public bool UseBottomBoundary;
        public float BottomBoundary;
        public bool UseLeftBoundary;
        public float LeftBoundary;
        public bool UseRightBoundary;
        public float RightBoundary;
    }
}
