// Stand-in for the push-notification plug-in's ECPNManager. Asking for the device token only records the
// request; the token reply (ReceiveDeviceHexToken to BaseFloor) is delivered by the host.
using UnityEngine;

public class ECPNManager : MonoBehaviour
{
    public int deviceTokenRequests;

    public void RequestDeviceToken()
    {
        deviceTokenRequests++;
        Debug.Log("ECPNManager: device token requested");
    }
}
