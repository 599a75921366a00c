/*
 * Runs the home shop: it spends diamonds on chests, world chests and gold, spends gold on souls,
 * and sells diamond packs for real money through Unity IAP. Each in-game button queues its
 * purchase method in a delegate and opens a confirmation panel. Confirming runs that method, which
 * changes the save data, spawns a reward or spend popup, re-checks which buttons are affordable,
 * saves, then unhooks itself and hides the panel. Store setup starts in Start, OnInitialized fills
 * in the local prices, and ProcessPurchase credits bought diamonds.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;

public class ShopManager : MonoBehaviour, IStoreListener
{
    public static ShopManager singleton { get; private set; }

    /// <summary>
    /// Diamond prices of in-game items: 8, 20 and 40 pay for chest and gold packs 1, 2 and 3, and
    /// 30 pays for each world chest.
    /// </summary>
    private const int DIAMOND_COST6 = 6;
    private const int DIAMOND_COST8 = 8;
    private const int DIAMOND_COST20 = 20;
    private const int DIAMOND_COST30 = 30;
    private const int DIAMOND_COST40 = 40;
    private const int DIAMOND_COST50 = 50;
    private const int DIAMOND_COST450 = 450;

    /// <summary>
    /// Gold prices of soul packs 1, 2 and 3.
    /// </summary>
    private const int GOLD_COST1 = 1000;
    private const int GOLD_COST2 = 5000;
    private const int GOLD_COST3 = 10000;

    /// <summary>
    /// Diamonds credited by each real-money product, paired in order with product_Diamond1 to
    /// product_Diamond3.
    /// </summary>
    private const int DIAMOND_AMOUNT1 = 10;
    private const int DIAMOND_AMOUNT2 = 80;
    private const int DIAMOND_AMOUNT3 = 500;

    /// <summary>
    /// Gold granted by gold packs 1, 2 and 3.
    /// </summary>
    private const int GOLD_AMOUNT1 = 1000;
    private const int GOLD_AMOUNT2 = 10000;
    private const int GOLD_AMOUNT3 = 150000;

    /// <summary>
    /// Souls granted by soul packs 1, 2 and 3.
    /// </summary>
    private const int SOUL_AMOUNT1 = 10;
    private const int SOUL_AMOUNT2 = 100;
    private const int SOUL_AMOUNT3 = 300;

    /// <summary>
    /// Cost labels take this color when the balance is too low; diamond-priced labels use
    /// sufficientColor otherwise.
    /// </summary>
    [SerializeField] private Color insufficientColor = Color.red;
    [SerializeField] private Color sufficientColor;
    [SerializeField] private Button chest1Button;
    [SerializeField] private Text chest1Cost;
    [SerializeField] private Button chest2Button;
    [SerializeField] private Text chest2Cost;
    [SerializeField] private Button chest3Button;
    [SerializeField] private Text chest3Cost;

    [SerializeField] private Button worldChest1Button;
    [SerializeField] private Text worldChest1Cost;
    [SerializeField] private Button worldChest2Button;
    [SerializeField] private Text worldChest2Cost;
    [SerializeField] private Button worldChest3Button;
    [SerializeField] private Text worldChest3Cost;

    [SerializeField] private Button gold1Button;
    [SerializeField] private Text gold1Cost;
    [SerializeField] private Button gold2Button;
    [SerializeField] private Text gold2Cost;
    [SerializeField] private Button gold3Button;
    [SerializeField] private Text gold3Cost;

    /// <summary>
    /// These labels show each diamond product's localized store price once store initialization
    /// succeeds.
    /// </summary>
    [SerializeField] private Text diamond1Text;
    [SerializeField] private Text diamond2Text;
    [SerializeField] private Text diamond3Text;

    [SerializeField] private Button soul1Button;
    [SerializeField] private Text soul1Cost;
    [SerializeField] private Button soul2Button;
    [SerializeField] private Text soul2Cost;
    [SerializeField] private Button soul3Button;
    [SerializeField] private Text soul3Cost;

    /// <summary>
    /// Every Btn method shows this panel, and every purchase method hides it after it runs.
    /// </summary>
    [SerializeField] private GameObject confirmTransaction;

    /// <summary>
    /// These are static, so they outlive any single instance; a later Start sees the controller
    /// already set and skips store setup.
    /// </summary>
    private static IStoreController m_StoreController;          // The Unity Purchasing system.
    private static IExtensionProvider m_StoreExtensionProvider; // The store-specific Purchasing subsystems.

    /// <summary>
    /// Filled by name in Start; purchase methods spawn reward popups from these pools, so the pools
    /// must be ready before any purchase completes.
    /// </summary>
    private UIPool goldPool;
    private UIPool soulPool;
    private UIPool diamondPool;

    // Product identifiers for diamond purchase
    public static string product_Diamond1 = "ts_item1";
    /// <summary>
    /// These ids are registered with the store builder and matched exactly in ProcessPurchase, so
    /// they must equal the product ids configured in the stores.
    /// </summary>
    public static string product_Diamond2 = "ts_item2";
    public static string product_Diamond3 = "ts_item3";

    /// <summary>
    /// Holds the purchase queued by the last Btn method until BtnConfirmTransaction invokes it;
    /// each purchase method removes itself afterwards.
    /// </summary>
    private ConfirmPurchase onPurchaseConfirm;
    delegate void ConfirmPurchase();

    /// <summary>
    /// Each instance that wakes replaces any earlier singleton.
    /// </summary>
    void Awake()
    {
        singleton = this;
    }

    void Start()
    {
        // Button states are set from save data before the store is ready, so SaveDataManager must
        // already hold loaded data at this point.
        CheckEnoughDiamond();
        CheckEnoughGold();

        // Store setup runs only while no controller is stored; OnInitialized sets the controller
        // later, asynchronously.
        if (m_StoreController == null)
        {
            InitializePurchasing();
        }

        // Pools are looked up by these names, which must match the pools UIPoolManager holds.
        goldPool = UIPoolManager.singleton.GetPool("Gold");
        soulPool = UIPoolManager.singleton.GetPool("Soul");
        diamondPool = UIPoolManager.singleton.GetPool("Diamond");
    }

    /// <summary>
    /// Restoring is attempted only on iOS and macOS players, through the Apple extension. The
    /// callback just logs the result; restored products come back through ProcessPurchase.
    /// </summary>
    public void RestorePurchases()
    {
        if (!IsInitialized())
        {
            Debug.Log("RestorePurchases FAIL. Not initialized.");
            return;
        }

        if (Application.platform == RuntimePlatform.IPhonePlayer ||
            Application.platform == RuntimePlatform.OSXPlayer)
        {
            Debug.Log("RestorePurchases started ...");

            var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
            apple.RestoreTransactions((result) => {
                Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
            });
        }
        else
        {
            Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
        }
    }

    // IStoreListener
    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        Debug.Log("OnInitialized: PASS");
        // Once both references are stored, IsInitialized returns true and BuyProductID can start
        // purchases; the price labels are then filled from store metadata.
        m_StoreController = controller;
        m_StoreExtensionProvider = extensions;

        SetupDiamondtext();
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
        // Failure is only logged. The controller stays null, so buying and restoring just log a
        // not-initialized failure, and a later Start tries setup again.
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
    }

    /// <summary>
    /// Credits diamonds by matching the bought product's id exactly; for example, product_Diamond2
    /// adds 80 to totalDiamond, shows an 80 popup and saves. An id matching none of the three
    /// grants nothing but is still reported Complete.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        if (string.Equals(args.purchasedProduct.definition.id, product_Diamond1, StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            SaveDataManager.singleton.saveData.totalDiamond += DIAMOND_AMOUNT1;

            // The popup spawns at the anchored position of the first price label and shows the
            // credited amount.
            RewardObject reward = diamondPool.SpawnUIObjectAndReturn(diamond1Text.GetComponent<RectTransform>().anchoredPosition) as RewardObject;
            reward.Activate(DIAMOND_AMOUNT1, true);

            SaveDataManager.singleton.SaveFile();
        }
        else if (string.Equals(args.purchasedProduct.definition.id, product_Diamond2, StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            SaveDataManager.singleton.saveData.totalDiamond += DIAMOND_AMOUNT2;

            RewardObject reward = diamondPool.SpawnUIObjectAndReturn(diamond1Text.GetComponent<RectTransform>().anchoredPosition) as RewardObject;
            reward.Activate(DIAMOND_AMOUNT2, true);

            SaveDataManager.singleton.SaveFile();
        }
        else if (string.Equals(args.purchasedProduct.definition.id, product_Diamond3, StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            SaveDataManager.singleton.saveData.totalDiamond += DIAMOND_AMOUNT3;

            RewardObject reward = diamondPool.SpawnUIObjectAndReturn(diamond1Text.GetComponent<RectTransform>().anchoredPosition) as RewardObject;
            reward.Activate(DIAMOND_AMOUNT3, true);

            SaveDataManager.singleton.SaveFile();
        }

        // Runs after every product, so diamond-priced buttons unlock as soon as the new balance is
        // enough.
        CheckEnoughDiamond();
        // Return a flag indicating whether this product has completely been received, or if the application needs 
        // to be reminded of this purchase at next app launch. Use PurchaseProcessingResult.Pending when still 
        // saving purchased products to the cloud, and when that save is delayed. 

        return PurchaseProcessingResult.Complete;
    }

    /// <summary>
    /// Failures only log the store-specific id and the reason; no balance changes.
    /// </summary>
    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}",
            product.definition.storeSpecificId, failureReason));
    }

    /// <summary>
    /// Registers the three diamond products as consumables, so each can be bought repeatedly;
    /// UnityPurchasing then calls back OnInitialized or OnInitializeFailed on this object.
    /// </summary>
    private void InitializePurchasing()
    {
        // If we have already connected to Purchasing ...
        if (IsInitialized())
        {
            // ... we are done here.
            return;
        }

        // Create a builder, first passing in a suite of Unity provided stores.
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());


        builder.AddProduct(product_Diamond1, ProductType.Consumable);
        builder.AddProduct(product_Diamond2, ProductType.Consumable);
        builder.AddProduct(product_Diamond3, ProductType.Consumable);

        UnityPurchasing.Initialize(this, builder);
    }

    private bool IsInitialized()
    {
        // Only say we are initialized if both the Purchasing references are set.
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }

    /// <summary>
    /// Enables each diamond-priced button and colors its cost label by comparing the balance with
    /// that item's price. Example: with 25 diamonds, chest 1 and gold 1 (8) and chest 2 and gold 2
    /// (20) are enabled, while the three world chests (30), chest 3 and gold 3 (40) are disabled
    /// and shown in insufficientColor.
    /// </summary>
    public void CheckEnoughDiamond()
    {
        int diamond = SaveDataManager.singleton.saveData.totalDiamond;
        bool valid_1 = diamond >= DIAMOND_COST8;
        bool valid_2 = diamond >= DIAMOND_COST20;
        bool valid_3 = diamond >= DIAMOND_COST30;
        bool valid_4 = diamond >= DIAMOND_COST40;

        chest1Button.interactable = valid_1;
        chest1Cost.color = valid_1 ? sufficientColor : insufficientColor;

        chest2Button.interactable = valid_2;
        chest2Cost.color = valid_2 ? sufficientColor : insufficientColor;

        chest3Button.interactable = valid_4;
        chest3Cost.color = valid_4 ? sufficientColor : insufficientColor;

        worldChest1Button.interactable = valid_3;
        worldChest1Cost.color = valid_3 ? sufficientColor : insufficientColor;

        worldChest2Button.interactable = valid_3;
        worldChest2Cost.color = valid_3 ? sufficientColor : insufficientColor;

        worldChest3Button.interactable = valid_3;
        worldChest3Cost.color = valid_3 ? sufficientColor : insufficientColor;

        gold1Button.interactable = valid_1;
        gold1Cost.color = valid_1 ? sufficientColor : insufficientColor;

        gold2Button.interactable = valid_2;
        gold2Cost.color = valid_2 ? sufficientColor : insufficientColor;

        gold3Button.interactable = valid_4;
        gold3Cost.color = valid_4 ? sufficientColor : insufficientColor;

    }

    /// <summary>
    /// Same check for soul packs against gold at 1000, 5000 and 10000, but affordable labels turn
    /// white instead of sufficientColor. Example: 6000 gold enables soul packs 1 and 2 only.
    /// </summary>
    public void CheckEnoughGold()
    {
        int gold = SaveDataManager.singleton.saveData.totalGold;
        bool valid_1 = gold >= GOLD_COST1;
        bool valid_2 = gold >= GOLD_COST2;
        bool valid_3 = gold >= GOLD_COST3;

        soul1Button.interactable = valid_1;
        soul1Cost.color = valid_1 ? Color.white : insufficientColor;

        soul2Button.interactable = valid_2;
        soul2Cost.color = valid_2 ? Color.white : insufficientColor;

        soul3Button.interactable = valid_3;
        soul3Cost.color = valid_3 ? Color.white : insufficientColor;
    }

    #region Buttons
    /// <summary>
    /// Each Btn method only queues its purchase and shows the confirmation panel; nothing is spent
    /// until BtnConfirmTransaction runs.
    /// </summary>
    public void BtnBuyChest1()
    {
        onPurchaseConfirm += BuyChest1;
        confirmTransaction.SetActive(true);
    }

    public void BtnBuyChest2()
    {
        onPurchaseConfirm += BuyChest2;
        confirmTransaction.SetActive(true);
    }

    public void BtnBuyChest3()
    {
        onPurchaseConfirm += BuyChest3;
        confirmTransaction.SetActive(true);
    }

    public void BtnBuyWorldChest1()
    {
        onPurchaseConfirm += BuyWorldchest1;
        confirmTransaction.SetActive(true);
    }

    public void BtnBuyWorldChest2()
    {
        onPurchaseConfirm += BuyWorldchest2;
        confirmTransaction.SetActive(true);
    }

    public void BtnBuyWorldChest3()
    {
        onPurchaseConfirm += BuyWorldchest3;
        confirmTransaction.SetActive(true);
    }

    public void BtnBuyGold1()
    {
        onPurchaseConfirm += BuyGold1;
        confirmTransaction.SetActive(true);
    }

    public void BtnBuyGold2()
    {
        onPurchaseConfirm += BuyGold2;
        confirmTransaction.SetActive(true);
    }

    public void BtnBuyGold3()
    {
        onPurchaseConfirm += BuyGold3;
        confirmTransaction.SetActive(true);
    }

    public void BtnBuySoul1()
    {
        onPurchaseConfirm += BuySoul1;
        confirmTransaction.SetActive(true);
    }

    public void BtnBuySoul2()
    {
        onPurchaseConfirm += BuySoul2;
        confirmTransaction.SetActive(true);
    }

    public void BtnBuySoul3()
    {
        onPurchaseConfirm += BuySoul3;
        confirmTransaction.SetActive(true);
    }

    #endregion

    #region Logics
    /// <summary>
    /// Spends 8 diamonds by editing save data directly, then refreshes button states, saves and
    /// unhooks itself before granting the first premium reward, so a later confirmation does not
    /// run it again.
    /// </summary>
    private void BuyChest1()
    {
        SaveDataManager.singleton.saveData.totalDiamond -= DIAMOND_COST8;
        RewardManager.singleton.SpawnSpendDiamondText(DIAMOND_COST8);
        CheckEnoughDiamond();
        SaveDataManager.singleton.SaveFile();
        onPurchaseConfirm -= BuyChest1;
        confirmTransaction.SetActive(false);

        RewardManager.singleton.GetPremiumReward1();
    }

    private void BuyChest2()
    {
        // Goes through HomeDisplayUI, which subtracts from save data and refreshes the home
        // diamond label in one step; spending is passed as a negative amount.
        HomeDisplayUI.Singleton.UpdateDiamond(-DIAMOND_COST20);
        RewardManager.singleton.SpawnSpendDiamondText(DIAMOND_COST20);
        CheckEnoughDiamond();
        SaveDataManager.singleton.SaveFile();
        onPurchaseConfirm -= BuyChest2;
        confirmTransaction.SetActive(false);

        RewardManager.singleton.GetPremiumReward2();
    }

    private void BuyChest3()
    {
        HomeDisplayUI.Singleton.UpdateDiamond(-DIAMOND_COST40);
        RewardManager.singleton.SpawnSpendDiamondText(DIAMOND_COST40);
        CheckEnoughDiamond();
        SaveDataManager.singleton.SaveFile();
        onPurchaseConfirm -= BuyChest3;
        confirmTransaction.SetActive(false);

        RewardManager.singleton.GetPremiumReward3();
    }

    /// <summary>
    /// All world chests cost 30 and differ only in the index passed to GetPremiumWorldReward: 0, 1
    /// or 2.
    /// </summary>
    private void BuyWorldchest1()
    {
        HomeDisplayUI.Singleton.UpdateDiamond(-DIAMOND_COST30);
        RewardManager.singleton.SpawnSpendDiamondText(DIAMOND_COST30);
        CheckEnoughDiamond();
        SaveDataManager.singleton.SaveFile();
        onPurchaseConfirm -= BuyWorldchest1;
        confirmTransaction.SetActive(false);
        RewardManager.singleton.GetPremiumWorldReward(0);
    }

    private void BuyWorldchest2()
    {
        HomeDisplayUI.Singleton.UpdateDiamond(-DIAMOND_COST30);
        RewardManager.singleton.SpawnSpendDiamondText(DIAMOND_COST30);
        CheckEnoughDiamond();
        SaveDataManager.singleton.SaveFile();
        onPurchaseConfirm -= BuyWorldchest2;
        confirmTransaction.SetActive(false);
        RewardManager.singleton.GetPremiumWorldReward(1);
    }

    private void BuyWorldchest3()
    {
        HomeDisplayUI.Singleton.UpdateDiamond(-DIAMOND_COST30);
        RewardManager.singleton.SpawnSpendDiamondText(DIAMOND_COST30);
        CheckEnoughDiamond();
        SaveDataManager.singleton.SaveFile();
        onPurchaseConfirm -= BuyWorldchest3;
        confirmTransaction.SetActive(false);
        RewardManager.singleton.GetPremiumWorldReward(2);
    }

    /// <summary>
    /// Trades 8 diamonds for 1000 gold and shows the gold popup at the button. Both currency checks
    /// run because both balances changed.
    /// </summary>
    private void BuyGold1()
    {
        SaveDataManager.singleton.saveData.totalDiamond -= DIAMOND_COST8;
        SaveDataManager.singleton.saveData.totalGold += GOLD_AMOUNT1;
        RewardManager.singleton.SpawnSpendDiamondText(DIAMOND_COST8);

        RewardObject reward = goldPool.SpawnUIObjectAndReturn(gold1Button.GetComponent<RectTransform>().anchoredPosition) as RewardObject;
        reward.Activate(GOLD_AMOUNT1, true);

        CheckEnoughDiamond();
        CheckEnoughGold();
        SaveDataManager.singleton.SaveFile();
        onPurchaseConfirm -= BuyGold1;
        confirmTransaction.SetActive(false);
    }

    private void BuyGold2()
    {
        SaveDataManager.singleton.saveData.totalDiamond -= DIAMOND_COST20;
        SaveDataManager.singleton.saveData.totalGold += GOLD_AMOUNT2;
        RewardManager.singleton.SpawnSpendDiamondText(DIAMOND_COST20);

        RewardObject reward = goldPool.SpawnUIObjectAndReturn(gold2Button.GetComponent<RectTransform>().anchoredPosition) as RewardObject;
        reward.Activate(GOLD_AMOUNT2, true);

        CheckEnoughDiamond();
        CheckEnoughGold();
        SaveDataManager.singleton.SaveFile();
        onPurchaseConfirm -= BuyGold2;
        confirmTransaction.SetActive(false);
    }

    private void BuyGold3()
    {
        SaveDataManager.singleton.saveData.totalDiamond -= DIAMOND_COST40;
        SaveDataManager.singleton.saveData.totalGold += GOLD_AMOUNT3;
        RewardManager.singleton.SpawnSpendDiamondText(DIAMOND_COST40);

        RewardObject reward = goldPool.SpawnUIObjectAndReturn(gold3Button.GetComponent<RectTransform>().anchoredPosition) as RewardObject;
        reward.Activate(GOLD_AMOUNT3, true);

        CheckEnoughDiamond();
        CheckEnoughGold();
        SaveDataManager.singleton.SaveFile();
        onPurchaseConfirm -= BuyGold3;
        confirmTransaction.SetActive(false);
    }

    /// <summary>
    /// Trades 1000 gold for 10 souls. Only the gold check reruns, since diamonds are untouched.
    /// </summary>
    private void BuySoul1()
    {
        SaveDataManager.singleton.saveData.totalSoul += SOUL_AMOUNT1;
        SaveDataManager.singleton.saveData.totalGold -= GOLD_COST1;
        RewardManager.singleton.SpawnSpendGoldText(GOLD_COST1);
        RewardObject reward = soulPool.SpawnUIObjectAndReturn(soul1Button.GetComponent<RectTransform>().anchoredPosition) as RewardObject;
        reward.Activate(SOUL_AMOUNT1, true);

        CheckEnoughGold();
        SaveDataManager.singleton.SaveFile();
        onPurchaseConfirm -= BuySoul1;
        confirmTransaction.SetActive(false);
    }

    private void BuySoul2()
    {
        SaveDataManager.singleton.saveData.totalSoul += SOUL_AMOUNT2;
        SaveDataManager.singleton.saveData.totalGold -= GOLD_COST2;
        RewardManager.singleton.SpawnSpendGoldText(GOLD_COST2);
        RewardObject reward = soulPool.SpawnUIObjectAndReturn(soul2Button.GetComponent<RectTransform>().anchoredPosition) as RewardObject;
        reward.Activate(SOUL_AMOUNT2, true);

        CheckEnoughGold();
        SaveDataManager.singleton.SaveFile();
        onPurchaseConfirm -= BuySoul2;
        confirmTransaction.SetActive(false);
    }

    private void BuySoul3()
    {
        SaveDataManager.singleton.saveData.totalSoul += SOUL_AMOUNT3;
        SaveDataManager.singleton.saveData.totalGold -= GOLD_COST3;
        RewardManager.singleton.SpawnSpendGoldText(GOLD_COST3);
        RewardObject reward = soulPool.SpawnUIObjectAndReturn(soul3Button.GetComponent<RectTransform>().anchoredPosition) as RewardObject;
        reward.Activate(SOUL_AMOUNT3, true);

        CheckEnoughGold();
        SaveDataManager.singleton.SaveFile();
        onPurchaseConfirm -= BuySoul3;
        confirmTransaction.SetActive(false);
    }
    #endregion

    /// <summary>
    /// Builds the price labels from the first product's currency code. Either of the two listed
    /// codes gets a leading "RM "; any other code is appended after the price. Prices use two
    /// decimals, so a price of 4.9 with code USD reads "4.90 USD".
    /// </summary>
    private void SetupDiamondtext()
    {
        string preicon = string.Empty;
        string posticon = string.Empty;

        if ((m_StoreController.products.WithID(product_Diamond1).metadata.isoCurrencyCode == "RM") || (m_StoreController.products.WithID(product_Diamond1).metadata.isoCurrencyCode == "MYR"))
        {
            preicon = "RM ";
        }
        else
        {
            posticon = " " + m_StoreController.products.WithID(product_Diamond1).metadata.isoCurrencyCode;
        }

        diamond1Text.text = (preicon + m_StoreController.products.WithID(product_Diamond1).metadata.localizedPrice.ToString("f2") + posticon);
        diamond2Text.text = (preicon + m_StoreController.products.WithID(product_Diamond2).metadata.localizedPrice.ToString("f2") + posticon);
        diamond3Text.text = (preicon + m_StoreController.products.WithID(product_Diamond3).metadata.localizedPrice.ToString("f2") + posticon);
    }

    /// <summary>
    /// Real-money buttons skip the confirmation panel and go straight to the store.
    /// </summary>
    public void BtnBuyDiamond1()
    {
        BuyProductID(product_Diamond1);
    }

    public void BtnBuyDiamond2()
    {
        BuyProductID(product_Diamond2);
    }

    public void BtnBuyDiamond3()
    {
        BuyProductID(product_Diamond3);
    }

    public void BtnConfirmTransaction()
    {
        // Runs whatever purchase is queued. If none is queued, the delegate is null and this call
        // throws NullReferenceException.
        onPurchaseConfirm();
    }

    /// <summary>
    /// Starts an asynchronous store purchase only when the store is initialized and the product
    /// exists and is available; otherwise it only logs. The result arrives through ProcessPurchase
    /// or OnPurchaseFailed.
    /// </summary>
    void BuyProductID(string productId)
    {
        if (IsInitialized())
        {
            Product product = m_StoreController.products.WithID(productId);
            if (product != null && product.availableToPurchase)
            {
                Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                m_StoreController.InitiatePurchase(product);
            }
            // Otherwise ...
            else
            {
                Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
            }
        }
        else
        {
            Debug.Log("BuyProductID FAIL. Not initialized.");
        }
    }
}
