// Stand-in for the Android billing plug-in, the component on the scene object "AndroidPurchaseManager".
// Every purchase answers unpaid and grants nothing. Only a test may set payForTests; then a purchase pays
// and hands the coins to BaseFloor's addCoinData, as the billing plug-in does after a completed payment.
using UnityEngine;

public class AndroidPurchaseManager : MonoBehaviour
{
    public bool payForTests;

    public void purchase220Coins()
    {
        Purchase(220);
    }

    public void purchase500Coins()
    {
        Purchase(500);
    }

    public void purchase1100Coins()
    {
        Purchase(1100);
    }

    public void purchase2500Coins()
    {
        Purchase(2500);
    }

    private void Purchase(int coins)
    {
        if (!payForTests)
        {
            Debug.Log("purchase " + coins + " coins: not paid");
            return;
        }
        Debug.Log("purchase " + coins + " coins: paid");
        GameObject baseFloor = GameObject.Find("BaseFloor");
        if (baseFloor == null)
        {
            Debug.Log("purchase " + coins + " coins: no BaseFloor to receive them");
            return;
        }
        baseFloor.SendMessage("addCoinData", coins);
    }
}
