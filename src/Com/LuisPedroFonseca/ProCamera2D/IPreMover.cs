/*
 * Contract for a step run with deltaTime, plus a settable integer order.
 */
namespace Com.LuisPedroFonseca.ProCamera2D
{
    public interface IPreMover
    {
        void PreMove(float deltaTime);

        int PrMOrder { get; set; }

    }
}
