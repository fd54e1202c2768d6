/*
 * Serializable settings for one layer: a frequency pair marked with a 0.001–10 min-max slider, and
 * horizontal, vertical and depth amplitudes with 0–100 inspector ranges.
 */
using UnityEngine;

namespace Com.LuisPedroFonseca.ProCamera2D
{
    [System.Serializable]
    public struct ConstantShakeLayer
    {
        [MinMaxSlider(0.001f, 10)]
        public Vector2 Frequency;
        [Range(0, 100)]
        public float AmplitudeHorizontal;
        [Range(0, 100)]
        public float AmplitudeVertical;
        [Range(0, 100)]
        public float AmplitudeDepth;
    }
}
