/*
 * Game states with explicit values 0 to 4: ready, paused, one per world, and ended.
 */
namespace ZALVETIA.Rescue
{
    enum GameState
    {
        Ready = 0,
        Pause = 1,
        World1 = 2,
        World2 = 3,
        GameEnd = 4,

    }
}
