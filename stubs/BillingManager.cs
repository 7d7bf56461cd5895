// Stand-in for the store billing plug-in: the store is not rebuilt and answers unpaid, printing
// "[billing] SKU: not paid". Only a test's own call (SetPaidForTests) makes it answer paid; a paid
// "admob" purchase then turns the ads off through ManagerGoogle.
using System.Collections.Generic;
using UnityEngine;

public class BillingManager
{
    public static BillingManager Instance = new BillingManager();

    private Dictionary<string, string> products = new Dictionary<string, string>();
    private bool paid;

    static BillingManager()
    {
        Engine.Cleared += () => Instance = new BillingManager();
    }

    public void SetPaidForTests(bool value)
    {
        paid = value;
    }

    // The game sells one product: "admob", the removal of ads.
    public void MapSKU()
    {
        products["admob"] = "no_ads";
    }

    public void Init()
    {
        Debug.Log("[billing] store ready: " + string.Join(", ", products.Keys));
    }

    public void Purchase(string sku)
    {
        if (!paid || !products.ContainsKey(sku))
        {
            Debug.Log("[billing] " + sku + ": not paid");
            return;
        }
        Debug.Log("[billing] " + sku + ": paid");
        if (sku == "admob")
        {
            ManagerGoogle.Instance.DisableAdmob();
        }
    }
}
