// Stand-in for the Facebook SDK's FB class (global, as the scripts call it): logging out only records it.
using UnityEngine;

public static class FB
{
    public static bool LoggedOut { get; private set; }

    public static void Logout()
    {
        LoggedOut = true;
        Debug.Log("FB.Logout: logged out of Facebook");
    }
}
