/*
 * Identifies three blue and three red robots; values follow declaration order, so colors
 * interleave rather than group.
 */
namespace ZALVETIA.Rescue
{
    public enum RobotID
    {
        Blue1, //1P
        Red1,  //2P
        Blue2,
        Blue3,
        Red2,
        Red3
    }
}
