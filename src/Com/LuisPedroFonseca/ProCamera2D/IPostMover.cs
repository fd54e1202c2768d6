/*
 * Contract for a step run with deltaTime, plus a settable integer order.
 */
namespace Com.LuisPedroFonseca.ProCamera2D
{
    public interface IPostMover
    {
        void PostMove(float deltaTime);

        int PMOrder { get; set; }

    }
}
