// Stand-in for the Android in-app billing plug-in's C# side: there is no store here, so it answers unpaid and
// every purchase is refused. Only a test's own call may set paid; then a purchase reports success the way the
// plug-in's Android side does, by storing its code under "zhifuchenggonghuiing", which iap_con polls.
using UnityEngine;

public static class AndroidPurchases {
    internal static bool paid;

    public static void StartInAppBilling() {
        Debug.Log("billing: started");
    }

    public static void PurchaseItem(string productID) {
        if (!paid) {
            Debug.Log("billing: " + productID + " refused, unpaid");
            return;
        }
        string[] products = { "chariot_money_1", "chariot_money_3", "chariot_money_4", "chariot_money_8", "chariot_resurrection" };
        PlayerPrefs.SetInt("zhifuchenggonghuiing", System.Array.IndexOf(products, productID) + 1);
    }
}
