/*
 * The game's store client on Unity IAP. BuyProductID starts a purchase; when the store says it was
 * paid, the caller's onBought runs, or, for the products that no caller delivers (the shop's gem
 * packs and the bin shop's bins), IapControl delivers them itself and shows the thank-you panel. A
 * failed purchase grants nothing and tells the player so.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// Unity IAP reports back to this object through the IStoreListener members: OnInitialized,
/// OnInitializeFailed, ProcessPurchase and OnPurchaseFailed.
/// </summary>
public class IapControl : MonoBehaviour, IStoreListener
{
    /// <summary>
    /// Awake sets this, so the last IapControl to wake is the one that SaleOffer.ClickBuy and other
    /// callers reach.
    /// </summary>
    public static IapControl Instance;

    private IStoreController storeController;
    private IExtensionProvider storeExtensionProvider;

    /// <summary>
    /// Only one pending callback is kept. A second BuyProductID before the first purchase ends
    /// replaces it, and ProcessPurchase and OnPurchaseFailed both clear it.
    /// </summary>
    private Action onBought;

    /// <summary>
    /// Every id passed to BuyProductID must be registered in one of these two lists. For an
    /// unregistered id, WithID finds no product and the purchase takes the failure branch.
    /// </summary>
    private static readonly string[] consumables =
    {
        "cattray", "dogbowl", "fishtank", "foxtank", "pony", "planet", "goldenboxpack", "salepump", "salelight",
        "salespeaker", "farmlvup", "buyvipmission", "unlockvipplant", "unlockgoldenplantnew",
        "goldbox6", "goldbox9", "goldbox14", "goldbox18", "goldbox23", "goldbox28", "goldbox30", "goldbox35", "goldbox40",
        "salefireplace", "saleunderlight", "salefupa", "salemonthpack", "salewall", "saleremoveads"
    };

    private static readonly string[] nonConsumables =
    {
        "unlockallcommon", "unlockalluncommon", "unlockallvip", "unlockallgoldenplantnew", "buygoldmember",
        "dronex2", "dronex3", "dronex5", "supertrash", "greentrash"
    };

    private void Awake()
    {
        Instance = this;
    }

    private void Start()
    {
        // Initialization may already have begun, because BuyProductID also calls
        // InitializePurchasing while the store is not ready.
        if (storeController == null)
        {
            InitializePurchasing();
        }
    }

    public void InitializePurchasing()
    {
        ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        foreach (string id in consumables)
        {
            builder.AddProduct(id, ProductType.Consumable);
        }
        foreach (string id in nonConsumables)
        {
            builder.AddProduct(id, ProductType.NonConsumable);
        }
        // Initialization finishes later, not during this call. storeController and
        // storeExtensionProvider stay null until OnInitialized runs.
        UnityPurchasing.Initialize(this, builder);
    }

    private bool IsInitialized()
    {
        return storeController != null && storeExtensionProvider != null;
    }

    public void BuyProductID(string productId, Action onBought)
    {
        if (!IsInitialized())
        {
            InitializePurchasing();
        }
        // The lookup uses the ids registered in InitializePurchasing. A product that is unknown or
        // not availableToPurchase shows the same "Purchase failed!" notice as OnPurchaseFailed.
        Product product = storeController.products.WithID(productId);
        if (product != null && product.availableToPurchase)
        {
            // The callback is stored before InitiatePurchase so that ProcessPurchase can pick it
            // up when the store confirms payment.
            this.onBought = onBought;
            storeController.InitiatePurchase(product);
        }
        else
        {
            Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase: " + productId);
            GameManager.Instance.uIControl.ShowNoti(GameManager.Instance.uIControl.likeSpr, "Purchase failed!", 0);
        }
    }

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        storeController = controller;
        storeExtensionProvider = extensions;
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        string productId = args.purchasedProduct.definition.id;
        // The callback is taken and cleared before it runs, so it fires at most once. A purchase
        // that arrives with no pending callback goes to Deliver instead.
        Action bought = onBought;
        onBought = null;
        // countIap and the IAP event are recorded for every processed purchase, whichever branch
        // delivers it.
        GameManager.Instance.dataConfig.countIap++;
        GameManager.Instance.LogEventIAP(productId);
        if (bought != null)
        {
            bought();
        }
        else
        {
            Deliver(productId);
        }
        // Complete tells Unity IAP that the purchase has been handled, so it is not handed to
        // ProcessPurchase again.
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        // Clearing the callback here stops a later purchase from running this failed purchase's
        // reward.
        onBought = null;
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.id, failureReason));
        GameManager.Instance.uIControl.ShowNoti(GameManager.Instance.uIControl.likeSpr, "Purchase failed!", 0);
    }

    private void Deliver(string productId)
    {
        // Ids without a case grant nothing here but still reach the thank-you panel below.
        switch (productId)
        {
            case "cattray":
                // 33 to 38 are idTypeItem values looked up in baseItemIap by BuyGemPack. For
                // example, "cattray" pays the valueItem[0] gems of the item whose idTypeItem is
                // 33.
                BuyGemPack(33);
                break;
            case "dogbowl":
                BuyGemPack(34);
                break;
            case "fishtank":
                BuyGemPack(35);
                break;
            case "foxtank":
                BuyGemPack(36);
                break;
            case "pony":
                BuyGemPack(37);
                break;
            case "planet":
                BuyGemPack(38);
                break;
            case "supertrash":
                GameManager.Instance.panelShopTrash.GetComponentInChildren<ShopThungRac>(true).CallBuySupperTrash();
                break;
            case "greentrash":
                GameManager.Instance.panelShopTrash.GetComponentInChildren<ShopThungRac>(true).CallBuyGreenTrash();
                break;
        }
        GameManager.Instance.uIControl.thankIap.SetActive(true);
    }

    /// <summary>
    /// The gem pack of the shop's IAP item idTypeItem: the gems of its valueItem, bought for its basePrice in dollars.
    /// </summary>
    private void BuyGemPack(int idTypeItem)
    {
        // The first item with a matching idTypeItem is used. If no item matches, no gems are added
        // and nothing is logged.
        foreach (BaseItem item in GameManager.Instance.baseItemIap)
        {
            if (item.idTypeItem == idTypeItem)
            {
                GameManager.Instance.Gem += item.valueItem[0];
                GameManager.Instance.CashPurchase += item.valueItem[0];
                // The pack's basePrice is sent in dollars, the same way SaleOffer sends its dollar
                // price.
                GameManager.Instance.LogEventTop(0, item.basePrice);
                return;
            }
        }
    }
}
