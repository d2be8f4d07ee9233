// Stand-in for the Android Facebook sign-in plug-in, the component on the scene object "FacebookShare".
// A login only records the request; the answer (receiveFBDetails or FBCancelled to BaseFloor) is
// delivered by the host.
using UnityEngine;

public class FacebookShare : MonoBehaviour
{
    public int loginRequests;

    public void loginToFacebook()
    {
        loginRequests++;
        Debug.Log("FacebookShare: login to Facebook requested");
    }
}
