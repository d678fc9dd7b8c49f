/*
 * Acts as a plain Unity IAP store listener for a single non-consumable product. The constructor
 * registers the product under the same id for three stores and starts initialization. On success,
 * the controller and extension provider are stored for purchases and restores. Purchases unlock
 * and save the game and then raise OnPurchaseSucceededEvent, while failures raise
 * OnPurchaseFailedEvent.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;

public class MyIAPManager : IStoreListener
{
    public IStoreController controller;
    public IExtensionProvider extensions;

    public Action<PurchaseEventArgs> OnPurchaseSucceededEvent;
    public Action<Product, PurchaseFailureReason> OnPurchaseFailedEvent;

    public static MyIAPManager instance;

    public MyIAPManager()
    {
        Debug.Log("Starting InApp - qg3_removeads");
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

        builder.AddProduct("qg3_removeads", ProductType.NonConsumable,
            new IDs
            {
                {"qg3_removeads", AppleAppStore.Name},
                {"qg3_removeads", GooglePlay.Name},
                {"qg3_removeads", "WinRT"}
            });

        UnityPurchasing.Initialize(this, builder);
        // Initialization finishes asynchronously, so controller and extensions stay null until
        // OnInitialized runs.
        instance = this;
    }

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        this.controller = controller;
        this.extensions = extensions;
        Debug.Log("Success - InApp Started");

        foreach (Product transaction in controller.products.all)
        {
            Debug.Log(transaction.metadata.localizedTitle);
            Debug.Log(transaction.metadata.localizedDescription);
            Debug.Log(transaction.metadata.localizedPriceString);
        }
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
        Debug.Log("InApp initialization failed - " + error);
    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
    {
        // The game is saved only on the first unlock, so repeated or restored deliveries do not
        // save again.
        if (!Main.main.SaveData.UnlockedGame)
        {
            Main.main.SaveData.UnlockedGame = true;
            Main.main.Save();
        }

        Debug.Log("Purchase Completed - Game Unlocked");

        if (OnPurchaseSucceededEvent != null) OnPurchaseSucceededEvent(e);

        // Complete tells Unity IAP the purchase has been handled and needs no further delivery.
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product i, PurchaseFailureReason p)
    {
        Debug.Log("Purchase Failed - " + i.transactionID + " - " + p.ToString());

        if (OnPurchaseFailedEvent != null) OnPurchaseFailedEvent(i, p);
    }

    /// <summary>
    /// Creates the manager once; later calls keep the existing instance.
    /// </summary>
    public static void StartIAP()
    {
        if (instance == null) instance = new MyIAPManager();
    }
}
