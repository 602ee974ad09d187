/*
 * Sign pad connection states; disconnected is zero and connected is one.
 */
namespace DaldaZo.Class
{
    public enum SignPadConnectedStateEnum
    {
        SIGNPAD_CONNECTED_NOBESETYET = -1,
        SIGNPAD_DISCONNECTED = 0,
        SIGNPAD_CONNECTED = 1
    }
}
