// Stand-in for Steamworks.NET's SteamAPI: no Steam client runs here, so Init answers false.
namespace Steamworks
{
    public static class SteamAPI
    {
        public static bool Init()
        {
            return false;
        }
    }
}
