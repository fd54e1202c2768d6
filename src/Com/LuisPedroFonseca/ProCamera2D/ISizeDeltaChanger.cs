/*
 * Contract for adjusting a size delta given deltaTime, plus a settable integer order.
 */
namespace Com.LuisPedroFonseca.ProCamera2D
{
    public interface ISizeDeltaChanger
    {
        float AdjustSize(float deltaTime, float originalDelta);

        int SDCOrder { get; set; }

    }
}
