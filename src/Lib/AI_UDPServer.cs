/*
 * Supplies a Close entry point whose body does nothing.
 */
namespace ZALVETIA.Rescue.Lib
{
    public static class AI_UDPServer
    {
        public static void Close()
        {
        }
    }
}
