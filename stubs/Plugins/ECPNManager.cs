// Stand-in for the push-notification plug-in's ECPNManager. Asking for the device token only logs the
// request; the token reply (ReceiveDeviceHexToken to BaseFloor) is delivered by the host.
using UnityEngine;

public class ECPNManager : MonoBehaviour
{
    public void RequestDeviceToken()
    {
        Debug.Log("ECPNManager: device token requested");
    }
}
