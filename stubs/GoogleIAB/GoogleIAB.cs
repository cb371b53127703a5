// Stand-in for the Google Play billing plug-in (GoogleIAB, GoogleIABManager, GooglePurchase,
// GoogleSkuInfo), written from StoreManager's calls. It answers unpaid: billing is supported, an
// inventory query answers a sku for each asked id (no catalogue, so an empty title and price),
// a purchase fails and a consume finds nothing owned. Nothing here can make it pay. As the real
// plug-in, it answers through its manager object on a later frame.
using System;
using System.Collections.Generic;

public class GooglePurchase
{
    public string productId;
}

public class GoogleSkuInfo
{
    public string productId;
    public string title = "";
    public string description = "";
    public string price = "";
}

public class GoogleIABManager : UnityEngine.MonoBehaviour
{
    static readonly Queue<Action> answers = new Queue<Action>();
    static GoogleIABManager host;

    static void Later(Action answer)
    {
        if (host == null)
        {
            answers.Clear();
            UnityEngine.GameObject go = new UnityEngine.GameObject("GoogleIABManager");
            DontDestroyOnLoad(go);
            host = go.AddComponent<GoogleIABManager>();
        }
        answers.Enqueue(answer);
    }

    void Update()
    {
        for (int n = answers.Count; n > 0; n--) answers.Dequeue()();
    }

    public static event Action billingSupportedEvent;
    public static event Action<string> billingNotSupportedEvent;
    public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
    public static event Action<string> queryInventoryFailedEvent;
    public static event Action<string, string> purchaseCompleteAwaitingVerificationEvent;
    public static event Action<GooglePurchase> purchaseSucceededEvent;
    public static event Action<string> purchaseFailedEvent;
    public static event Action<GooglePurchase> consumePurchaseSucceededEvent;
    public static event Action<string> consumePurchaseFailedEvent;

    internal static void BillingSupported() { Later(() => billingSupportedEvent?.Invoke()); }
    internal static void Inventory(List<GoogleSkuInfo> skus) { Later(() => queryInventorySucceededEvent?.Invoke(new List<GooglePurchase>(), skus)); }
    internal static void PurchaseFailed(string error) { Later(() => purchaseFailedEvent?.Invoke(error)); }
    internal static void ConsumeFailed(string error) { Later(() => consumePurchaseFailedEvent?.Invoke(error)); }
}

public static class GoogleIAB
{
    public static void init(string publicKey) { GoogleIABManager.BillingSupported(); }

    public static void queryInventory(string[] skus)
    {
        List<GoogleSkuInfo> found = new List<GoogleSkuInfo>();
        foreach (string id in skus) found.Add(new GoogleSkuInfo { productId = id });
        GoogleIABManager.Inventory(found);
    }

    public static void purchaseProduct(string sku) { GoogleIABManager.PurchaseFailed("unpaid: " + sku); }

    public static void consumeProduct(string sku) { GoogleIABManager.ConsumeFailed("not owned: " + sku); }
}
