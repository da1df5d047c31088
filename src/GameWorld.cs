/*
 * Names the two worlds, which take the default values 0 and 1.
 */
namespace ZALVETIA.Rescue
{
    enum GameWorld
    {
        World1,
        World2
    }
}
