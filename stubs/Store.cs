// Stand-in for the GSS in-app purchase plug-in and its store handler; billing is not rebuilt. The
// store answers unpaid: only a test's own call puts a product in Bought.
using System.Collections.Generic;
using UnityEngine;

public class GSSInAppPurchases
{
    public class Product
    {
        public string ID;
    }

    public static GSSInAppPurchases instance = new GSSInAppPurchases();

    /// <summary>Remove ads, all levels, all cars, the whole game.</summary>
    public Product[] SKUS =
    {
        new Product { ID = "remove_ads" }, new Product { ID = "unlock_all_levels" },
        new Product { ID = "unlock_all_cars" }, new Product { ID = "unlock_game" }
    };

    public static readonly HashSet<string> Bought = new HashSet<string>();

    public static void PurchaseItem(string id, IGSSInAppPurchases listener)
    {
        bool paid = Bought.Contains(id);
        Debug.Log("Store: purchase " + id + (paid ? " paid" : " not paid"));
        if (paid) listener.PurchaseSuccessful(id);
        else listener.PurchaseFailed(id);
    }

    public static void restorePurchases(IGSSInAppPurchases listener)
    {
        Debug.Log("Store: restore " + Bought.Count + " products");
        foreach (string id in Bought) listener.PurchaseSuccessful(id);
    }
}

public class MyStoreHandler
{
    public static MyStoreHandler myStoreInstance = new MyStoreHandler();

    public void initStore() => Debug.Log("Store: opened");
}
