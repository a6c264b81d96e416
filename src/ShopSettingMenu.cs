/*
 * Runs the shop's real-money purchases: a confirmation popup, a store request, a receipt check and
 * the granting of the bought goods. A StartBuy... button method records the chosen item in
 * purchaseAgreeName and shows a popup whose yes action, PurchaseAgree, calls the matching Buy...
 * method. On the Google store path, Buy... starts a Unity IAP purchase. Unity IAP later calls
 * ProcessPurchase, which validates the receipt, sets purchaseAgreeName again from the product id
 * and calls GetPurchaseItem. Otherwise Buy... passes a product code to MngOneStore.
 * GetPurchaseItem adds the goods to User, refreshes the labels and saves through Awsddb, whose
 * success callback shows the thank-you popup.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;

using UnityEngine.Purchasing.Security;

/// <summary>
/// As an IStoreListener, this component receives Unity IAP's initialization and purchase callbacks
/// once Awake passes it to UnityPurchasing.Initialize.
/// </summary>
[AddComponentMenu("Unity IAP/Demo")]
public class ShopSettingMenu : MonoBehaviour, IStoreListener // IStoreListener은 Purchase 를 위한 인터페이스
{
	// Unity IAP objects 
	private IStoreController m_Controller;
	private IAppleExtensions m_AppleExtensions;
	private IMoolahExtension m_MoolahExtensions;
	private ISamsungAppsExtensions m_SamsungExtensions;
	private IMicrosoftExtensions m_MicrosoftExtensions;
	private IExtensionProvider m_ExtensionProvider;

	/// <summary>
	/// True only when running on Android with Google Play as the module's Android store; Awake
	/// computes it from both checks.
	/// </summary>
	private bool m_IsGooglePlayStoreSelected;
	private bool m_IsSamsungAppsStoreSelected;
	private bool m_IsCloudMoolahStoreSelected;

	private string m_LastTransationID;
	private string m_LastReceipt;

	private string m_CloudMoolahUserName;
	private bool m_IsLoggedIn;

	private bool m_PurchaseInProgress;
	private Selectable m_InteractableSelectable;

	private int m_SelectedItemIndex = -1;

	/// <summary>
	/// Built in Awake before UnityPurchasing.Initialize, so it exists by the time ProcessPurchase
	/// calls Validate on it.
	/// </summary>
	private CrossPlatformValidator validator;

	public UILabel LabelTestBilling;

	/// <summary>
	/// Receives the payment request whenever the current store is not Google; each Buy method
	/// passes it its own product code string.
	/// </summary>
	public OneStoreIapManager MngOneStore;


	/* Custom Product */
	private int DiaValue;
	/// <summary>
	/// Start replaces any inspector value with DB.Instance.USER, and the popups and rewards read
	/// the language and the inventory from it.
	/// </summary>
	public UserInfo User = null;
	/// <summary>
	/// Holds the gold, soul stone and diamond labels that GetPurchaseItem refreshes. Start does not
	/// fill it, unlike User and Awsddb.
	/// </summary>
	public yWaveSettingMenu WaveMenu = null;
	public AWSDynamoDB Awsddb = null;
	/// <summary>
	/// Each sold-out image is shown in Start when its pack is already marked "YesSaled2", and in
	/// GetPurchaseItem right after that pack is granted.
	/// </summary>
	public GameObject SoldOutImgObjStarterA;
	public GameObject SoldOutImgObjStarterB;
	public GameObject SoldOutImgObjStarterC;
	public GameObject SoldOutImgObjStarterD;
	/// <summary>
	/// Scratch reference that GetPurchaseItem reuses for the reward box objects it finds by name.
	/// </summary>
	GameObject RewardBoxTemp = null;

	/// <summary>
	/// Shared selection key such as "IAPDiamond600". PopupInAppPurchaseCheck and ProcessPurchase
	/// write it. PurchaseAgree and GetPurchaseItem read it to choose what to buy and what to grant.
	/// </summary>
	private string purchaseAgreeName = string.Empty;

	/// <summary>
	/// Unity IAP calls this after a successful Initialize. Storing the controller here is what
	/// makes the products.WithID lookups in the Buy methods possible.
	/// </summary>
	public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
	{
		// IAP Extensions
		m_Controller = controller;
		m_ExtensionProvider = extensions;
    }

	/// <summary>
	/// Unity IAP calls this when a purchase completes, with the product and its receipt. Returning
	/// Complete tells Unity IAP the app has finished with the transaction, so a consumable is not
	/// delivered again.
	/// </summary>
	public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
	{
		Debug.Log("HHHHHHHHHHHHHHHHH Complete Purchase Result");
		// Cleared on both the success path here and the failure path in OnPurchaseFailed.
		m_PurchaseInProgress = false;					// item pending 핸들링 , 현재 구입이 안되고 잇느 상태이 ㅁ
		// Starts true and is turned off either by a validation exception or by a receipt that does
		// not name this product.
		bool validPurchase = true;						// Apply for Purchase comfirmation
		bool receiptHasProduct = false;
		Debug.Log("HHHHHHHHH in the reciept 1");


		//*******************  Unity IAP Permission Check *********************
		try
		{
			// Validate throws IAPSecurityException for a receipt that fails the check, which sends
			// control to the catch below with validPurchase set to false.
			var result = validator.Validate(e.purchasedProduct.receipt);
			// For informational purposes, we list the receipt(s)		// try 여기서 purchase 확인
			Debug.Log("#### Receipt is valid. Contents:");
			foreach (IPurchaseReceipt productReceipt in result)
			{
				Debug.Log(productReceipt.productID);					// I think this means certification ok , id is from developer site
				Debug.Log(productReceipt.purchaseDate);
				Debug.Log(productReceipt.transactionID);

				// A receipt may list several items. Only a match on the store-specific id counts.
				// Awake registers each product with the same id for Google Play, so "diamond_100"
				// must appear as a receipt productID "diamond_100".
				if (productReceipt.productID == e.purchasedProduct.definition.storeSpecificId)
				{
					receiptHasProduct = true;
				}

				// Only Google Play receipts carry a purchase state and token, so the cast is
				// tested before they are logged.
				GooglePlayReceipt google = productReceipt as GooglePlayReceipt;
				if (null != google)
				{
					Debug.Log(google.purchaseState);
					Debug.Log(google.purchaseToken);			// 이건 거래에 대한 내역을 말하나보다
				}
			}
		}
		catch (IAPSecurityException)
		{
			Debug.Log("Invalid receipt, not unlocking content");
			validPurchase = false;
		}
		//******************* Unity IAP Permission Check ***********************

		if(validPurchase && !receiptHasProduct)
		{
			Debug.Log("Receipt does not cover the purchased product, not unlocking content");
			validPurchase = false;
		}

		if(validPurchase)
		{	// User save & diamond add
			// The name comes from the product that was actually paid for, not from the earlier
			// popup choice. For example, "diamond_1400" becomes "IAPDiamond1400", and
			// GetPurchaseItem then adds 1400 diamonds.
			purchaseAgreeName = PurchaseNameForProduct(e.purchasedProduct.definition.id);
			GetPurchaseItem();

		}
		else
		{
			// A failed check shows the common notice popup with the localized "PurchaceFail" text
			// under the Shop object, and grants nothing.
			GameObject AniResultTemp2  = (GameObject)Instantiate(Resources.Load("UI/PopupCommonNotice"));
			PopupCommonNotice PopupReward = AniResultTemp2.GetComponent<PopupCommonNotice>();
			PopupReward.LabelName.text = Localization.dictionary["NOTICE"][User.UserLenguage];
			PopupReward.LabelDescript.text = Localization.dictionary["PurchaceFail"][User.UserLenguage];
			// Setting parent keeps the world transform, so scale and local position are reset
			// afterwards to place the popup inside the Shop object.
			AniResultTemp2.transform.parent = GameObject.Find("Shop").transform;
			AniResultTemp2.transform.localScale = Vector3.one;
			AniResultTemp2.transform.localPosition = new Vector3(0, 0, -300);
		}
        return PurchaseProcessingResult.Complete;
	}

	/// <summary>
	/// Maps a Unity IAP product id to the key that GetPurchaseItem switches on. An unknown id
	/// returns string.Empty, which matches no reward case, so nothing is granted, although the save
	/// in GetPurchaseItem still runs.
	/// </summary>
	private static string PurchaseNameForProduct(string productId)
	{
		switch (productId)
		{
			case "starterpack_a": return "IAPStartA";
			case "starterpack_b": return "IAPStartB";
			case "starterpack_c": return "IAPStartC";
			case "starterpack_d": return "IAPStartD";
			case "diamond_100": return "IAPDiamond100";
			case "diamond_600": return "IAPDiamond600";
			case "diamond_1400": return "IAPDiamond1400";
			case "diamond_8500": return "IAPDiamond8500";
			case "diamond_20000": return "IAPDiamond20000";
			default: return string.Empty;
		}
	}

	/// <summary>
	/// Passed to Awsddb.DdbSaveUserInfo as the success callback, so the thank-you popup appears
	/// only after the save has reported success.
	/// </summary>
	public void GetShopDiamondCompletePopup()
	{
		// The argument 2 is passed through unchanged to User.ChangeServerState.
		User.ChangeServerState(2);
		GameObject AniResultTemp  = (GameObject)Instantiate(Resources.Load("UI/PopupCommonNotice"));
		PopupCommonNotice PopupReward = AniResultTemp.GetComponent<PopupCommonNotice>();
		PopupReward.LabelName.text = Localization.dictionary["THANKYOU"][User.UserLenguage];
		PopupReward.LabelDescript.text = Localization.dictionary["PurchaseOk"][User.UserLenguage];
		AniResultTemp.transform.parent = GameObject.Find("Shop").transform;
		AniResultTemp.transform.localScale = Vector3.one;
		AniResultTemp.transform.localPosition = new Vector3(0, 0, -300);
	}

	// IAP Component Error handling
	public void OnPurchaseFailed(Product item, PurchaseFailureReason r)
	{
		// Nothing is granted on failure; only the in-progress flag is reset.
		m_PurchaseInProgress = false;		// 위에랑 마찬가지료 작동하지 않는 결제 시스템을 다시 돌려놔라
	}

	public void OnInitializeFailed(InitializationFailureReason error)				// Unity IAP 가 세팅 안됨 // Error
	{
	}

	/// <summary>
	/// Configures Unity IAP only when DB.Instance.CurrentStore is the Google store. For any other
	/// store, m_Controller and validator stay unset and purchases go through MngOneStore instead.
	/// </summary>
	public void Awake()
	{
		if(DB.Instance.CurrentStore == (int)DEVICESTORE.GOOGLE)
		{
			var module = StandardPurchasingModule.Instance();
			var builder = ConfigurationBuilder.Instance(module);

			// 1. what purchase is supported for the current platform		// Google Play Licensing
			builder.Configure<IGooglePlayConfiguration>().SetPublicKey("YOUR_GOOGLE_PLAY_PUBLIC_KEY");

			m_IsGooglePlayStoreSelected = Application.platform == RuntimePlatform.Android && module.androidStore == AndroidStore.GooglePlay;
			
	
			// Each of the nine products is registered as consumable, with a Google Play store id
			// equal to its generic id. ProcessPurchase and PurchaseNameForProduct rely on these
			// same ids.
			builder.AddProduct("starterpack_a", ProductType.Consumable, new IDs(){	{"starterpack_a",GooglePlay.Name}});  // 초심자 (1개 단품)
			builder.AddProduct("starterpack_b", ProductType.Consumable, new IDs(){	{"starterpack_b",GooglePlay.Name}});  // 중급자
			builder.AddProduct("starterpack_c", ProductType.Consumable, new IDs(){	{"starterpack_c",GooglePlay.Name}});  // 탑텐
			builder.AddProduct("starterpack_d", ProductType.Consumable, new IDs(){	{"starterpack_d",GooglePlay.Name}});  // 프레스티지
			builder.AddProduct("diamond_100", ProductType.Consumable, new IDs(){	{"diamond_100",GooglePlay.Name}});
			builder.AddProduct("diamond_600", ProductType.Consumable, new IDs(){	{"diamond_600",GooglePlay.Name}});
			builder.AddProduct("diamond_1400", ProductType.Consumable, new IDs(){	{"diamond_1400",GooglePlay.Name}});
			builder.AddProduct("diamond_8500", ProductType.Consumable, new IDs(){	{"diamond_8500",GooglePlay.Name}});
			builder.AddProduct("diamond_20000", ProductType.Consumable, new IDs(){	{"diamond_20000",GooglePlay.Name}});

			Debug.Log("HHHHHHHHH in the reciept 2");

			// Built from the Google and Apple tangle data and the bundle identifier, which the
			// validator uses to check receipts.
			validator = new CrossPlatformValidator(GooglePlayTangle.Data(), AppleTangle.Data(), Application.bundleIdentifier);
			// Initialization is asynchronous. It ends in OnInitialized or OnInitializeFailed, and
			// only the former sets m_Controller.
			UnityPurchasing.Initialize(this, builder);
		}
		else
		{
		}
	}

	/// <summary>
	/// Start runs after Awake. It takes User and Awsddb from DB.Instance and shows the sold-out
	/// image for each starter pack already flagged "YesSaled2".
	/// </summary>
	private void Start ()
	{
        User = DB.Instance.USER;
		Awsddb = DB.Instance.AWSDDB;
		if(User.UserDatas.SaledStarterPackageA == "YesSaled2") {
    			SoldOutImgObjStarterA.SetActive(true);
		}
		if(User.UserDatas.SaledStarterPackageB== "YesSaled2") {
    			SoldOutImgObjStarterB.SetActive(true);
		}
		if(User.UserDatas.SaledStarterPackageC== "YesSaled2") {
    			SoldOutImgObjStarterC.SetActive(true);
		}
		if(User.UserDatas.SaledStarterPackageD== "YesSaled2") {
    			SoldOutImgObjStarterD.SetActive(true);
		}
	}

	public void BuyGameItem()   
	{   
	}
	
	/// <summary>
	/// On the Google store, asks Unity IAP to buy "starterpack_a", and the result arrives later in
	/// ProcessPurchase or OnPurchaseFailed. On other stores, the pack's product code goes to
	/// MngOneStore. The other Buy methods follow the same pattern with their own ids and codes.
	/// </summary>
	public void BuyStarterPackageA()  
	{
		if(DB.Instance.CurrentStore == (int)DEVICESTORE.GOOGLE) {
			Product product = m_Controller.products.WithID("starterpack_a");
			m_Controller.InitiatePurchase(product);
		} else {
			// OneStore IAP 구매 실행
			MngOneStore.RequestPaymenet("0910093976");
		} 
	}
	public void BuyStarterPackageB()   
	{   
		if(DB.Instance.CurrentStore == (int)DEVICESTORE.GOOGLE) {
			Product product = m_Controller.products.WithID("starterpack_b");
			m_Controller.InitiatePurchase(product);
		} else {
			MngOneStore.RequestPaymenet("0910093977");
		} 
	}

	public void BuyStarterPackageC()  
	{  
		if(DB.Instance.CurrentStore == (int)DEVICESTORE.GOOGLE) {
			Product product = m_Controller.products.WithID("starterpack_c");
			m_Controller.InitiatePurchase(product);
		} else {
			MngOneStore.RequestPaymenet("0910093978");
		} 
	}

	public void BuyStarterPackageD()  
	{  
		if(DB.Instance.CurrentStore == (int)DEVICESTORE.GOOGLE) {
			Product product = m_Controller.products.WithID("starterpack_d");
			m_Controller.InitiatePurchase(product);
		} else {
			MngOneStore.RequestPaymenet("0910094366");
		}
	}
  
	/// <summary>
	/// Same dispatch as the starter packs, with extra logging on both paths.
	/// </summary>
	public void BuyGameDiamond100()  
	{   
		if(DB.Instance.CurrentStore == (int)DEVICESTORE.GOOGLE) {
			Debug.Log("################### Purchase Start");
			Product product = m_Controller.products.WithID("diamond_100");
			m_Controller.InitiatePurchase(product);
		} else {
			Debug.Log("################### One IAP Test 100 Start");
			// OneStoreIAP 구매 실행
			MngOneStore.RequestPaymenet("0910093765");
		} 
	}
	public void BuyGameDiamond600()  
	{   
		if(DB.Instance.CurrentStore == (int)DEVICESTORE.GOOGLE) {
			Product product = m_Controller.products.WithID("diamond_600");
			m_Controller.InitiatePurchase(product);
		} else {
			MngOneStore.RequestPaymenet("0910093972");
		} 
	}
	public void BuyGameDiamond1400()  
	{   
		if(DB.Instance.CurrentStore == (int)DEVICESTORE.GOOGLE) {
			Product product = m_Controller.products.WithID("diamond_1400");
			m_Controller.InitiatePurchase(product);
		} else {
			MngOneStore.RequestPaymenet("0910093973");
		} 
	}
	public void BuyGameDiamond8500()  
	{   
		if(DB.Instance.CurrentStore == (int)DEVICESTORE.GOOGLE) {
			Product product = m_Controller.products.WithID("diamond_8500");
			m_Controller.InitiatePurchase(product);
		} else {
			MngOneStore.RequestPaymenet("0910093974");
		} 
	}
	public void BuyGameDiamond20000()  
	{   
		if(DB.Instance.CurrentStore == (int)DEVICESTORE.GOOGLE) {
			Product product = m_Controller.products.WithID("diamond_20000");
			m_Controller.InitiatePurchase(product);
		} else {
			MngOneStore.RequestPaymenet("0910093975");
		} 
	}
	
	/// <summary>
	/// A pack already flagged "YesSaled2" returns before any popup, so each starter pack can be
	/// offered only once. The diamond StartBuy methods have no such check and can repeat.
	/// </summary>
	public void StartBuyStarterPackageA()
	{
		if(User.UserDatas.SaledStarterPackageA == "YesSaled2") return;
		PopupInAppPurchaseCheck("IAPStartA");
	}

	public void StartBuyStarterPackageB()
	{
		if(User.UserDatas.SaledStarterPackageB == "YesSaled2") return;
		PopupInAppPurchaseCheck("IAPStartB");
	}

	public void StartBuyStarterPackageC()
	{
		if(User.UserDatas.SaledStarterPackageC == "YesSaled2") return;
		PopupInAppPurchaseCheck("IAPStartC");
	}

	public void StartBuyStarterPackageD()
	{
		if(User.UserDatas.SaledStarterPackageD == "YesSaled2") return;
		PopupInAppPurchaseCheck("IAPStartD");
	}
  
	/// <summary>
	/// Diamonds are repeatable, so this only opens the confirmation popup.
	/// </summary>
	public void StartBuyGameDiamond100()   
	{  
		PopupInAppPurchaseCheck("IAPDiamond100");
	}
	public void StartBuyGameDiamond600()   
	{   
		PopupInAppPurchaseCheck("IAPDiamond600");
	}
	public void StartBuyGameDiamond1400()   
	{   
		PopupInAppPurchaseCheck("IAPDiamond1400");
	}
	public void StartBuyGameDiamond8500()   
	{   
		PopupInAppPurchaseCheck("IAPDiamond8500");
	}
	public void StartBuyGameDiamond20000()   
	{   
		PopupInAppPurchaseCheck("IAPDiamond20000");
	}

	// Update is called once per frame
	public void Update()
	{
	}

	/// <summary>
	/// Saves the choice in purchaseAgreeName and builds a confirmation popup with the item's name
	/// and localized price. For "IAPDiamond600", the name is the localized "Diamond" plus " 600"
	/// and the price comes from "PriceDiamond600". An unknown name leaves both strings empty, and
	/// the popup still opens.
	/// </summary>
	public void PopupInAppPurchaseCheck(string purchaseName)
	{
		string purchaseItemMoney = ""; 
		string purchaseItemName = "";

		// Must be stored before the popup opens, because PurchaseAgree reads it when the player
		// presses yes.
		purchaseAgreeName = purchaseName;

		switch (purchaseName)
		{
			case "IAPStartA":
				purchaseItemName = "Starter Package A";
				purchaseItemMoney = Localization.dictionary["PriceStarterPackA"][User.UserLenguage];
				break;
			case "IAPStartB":
				purchaseItemName = "Starter Package B";
				purchaseItemMoney = Localization.dictionary["PriceStarterPackB"][User.UserLenguage];
				break;
			case "IAPStartC":
				purchaseItemName = "Starter Package C";
				purchaseItemMoney = Localization.dictionary["PriceStarterPackC"][User.UserLenguage];
				break;
			case "IAPStartD":
				purchaseItemName = "Starter Package D";
				purchaseItemMoney = Localization.dictionary["PriceStarterPackD"][User.UserLenguage];
				break;
			case "IAPDiamond100":
				purchaseItemName = Localization.dictionary["Diamond"][User.UserLenguage] + " 100";
				purchaseItemMoney = Localization.dictionary["PriceDiamond100"][User.UserLenguage];
				break;
			case "IAPDiamond600":
				purchaseItemName = Localization.dictionary["Diamond"][User.UserLenguage] + " 600";
				purchaseItemMoney = Localization.dictionary["PriceDiamond600"][User.UserLenguage];
				break;
			case "IAPDiamond1400":
				purchaseItemName = Localization.dictionary["Diamond"][User.UserLenguage] + " 1400";
				purchaseItemMoney = Localization.dictionary["PriceDiamond1400"][User.UserLenguage];
				break;
			case "IAPDiamond8500":
				purchaseItemName = Localization.dictionary["Diamond"][User.UserLenguage] + " 8500";
				purchaseItemMoney = Localization.dictionary["PriceDiamond8500"][User.UserLenguage];
				break;
			case "IAPDiamond20000":
				purchaseItemName = Localization.dictionary["Diamond"][User.UserLenguage] + " 20000";
				purchaseItemMoney = Localization.dictionary["PriceDiamond20000"][User.UserLenguage];
				break;
		}

			GameObject AniResultTemp  = (GameObject)Instantiate(Resources.Load("UI/PopupCommonNotice2"));
			PopupCommonNotice2 PopupReward = AniResultTemp.GetComponent<PopupCommonNotice2>();
			PopupReward.LabelName.text = Localization.dictionary["NOTICE"][User.UserLenguage];
			// The localized "PurchaseItemToMoney" format receives the item name as its first
			// argument and the price as its second.
			PopupReward.LabelDescript.text = string.Format(Localization.dictionary["PurchaseItemToMoney"][User.UserLenguage], purchaseItemName, purchaseItemMoney);

		// Pressing yes on this popup calls PurchaseAgree, which sends the stored choice to its Buy
		// method.
		PopupReward.YesFunc = PurchaseAgree; 
		AniResultTemp.transform.parent = GameObject.Find("Shop").transform;
		AniResultTemp.transform.localScale = Vector3.one;
		AniResultTemp.transform.localPosition = new Vector3(0, 0, -300);
	}

	/// <summary>
	/// Sends purchaseAgreeName to the matching Buy method. An empty or unknown value matches no
	/// case, and nothing is bought.
	/// </summary>
	public void PurchaseAgree()
	{
		switch (purchaseAgreeName)
		{
			case "IAPStartA":
				BuyStarterPackageA();
				break;
			case "IAPStartB":
				BuyStarterPackageB();
				break;
			case "IAPStartC":
				BuyStarterPackageC();
				break;
			case "IAPStartD":
				BuyStarterPackageD();
				break;
			case "IAPDiamond100":
				BuyGameDiamond100();
				break;
			case "IAPDiamond600":
				BuyGameDiamond600();
				break;
			case "IAPDiamond1400":
				BuyGameDiamond1400();
				break;
			case "IAPDiamond8500":
				BuyGameDiamond8500();
				break;
			case "IAPDiamond20000":
				BuyGameDiamond20000();
				break;						
		}
	}

	/// <summary>
	/// Grants the goods named by purchaseAgreeName, so a caller must set that field first, as
	/// ProcessPurchase does. Every branch updates User and refreshes the matching labels. The save
	/// always runs afterwards, even when no case matched.
	/// </summary>
	public void GetPurchaseItem()
	{
		Debug.Log("HHHHH One IAP Test PA Name =  " + purchaseAgreeName);
		switch (purchaseAgreeName)
		{
			case "IAPStartA":
				// Starter pack A adds 50000 gold, 50000 soul stone and 10 unique boxes, plus one
				// SSS DEFENDER.
				User.UserHaveProperty.UserGold += 50000;
				User.UserHaveProperty.UserSoulStone += 50000;

				WaveMenu.LabelGold.text = User.UserHaveProperty.UserGold.ToString();
				WaveMenu.LabelSoulStone.text = User.UserHaveProperty.UserSoulStone.ToString();

				User.UserHaveRewardBoxCnt.UniqueBoxCnt += 10;
				// The unique box counter is the object named "RewardBox3" with button index 2.
				// Both its label and its RewardBoxCnt are set to the new total so they stay equal.
				RewardBoxTemp = GameObject.Find("RewardBox3");
    			RewardBoxTemp.GetComponent<RewardBoxIcon>().LabelRewardBoxCnt.text = User.UserHaveRewardBoxCnt.UniqueBoxCnt.ToString();
    			RewardBoxTemp.GetComponent<RewardBoxIcon>().RewardBoxCnt = User.UserHaveRewardBoxCnt.UniqueBoxCnt;
				GameObject.FindObjectOfType<RewardBoxSettingMenu>().RewardBoxBtn[2].GetComponent<RewardBoxOpen>().SpriteRewardOpenBtn.spriteName = "ui_btn_open10";

				// The counter is raised before use, so each new monster id is unique. With a count
				// of 5 it becomes 6, and the id is GoogleID followed by "6".
				User.UserDatas.MonsterUniqueCnt++;
				HaveMonster MonsterTempDat = COMMON.UnitCodeToMonsterdata(UNITCODE.DEFENDER, "SSS", User.UserDatas.GoogleID + User.UserDatas.MonsterUniqueCnt.ToString());
				User.UserHaveMonsterList.MonsterList.Add(MonsterTempDat);
    			// Besides adding the monster to the owned list, it is recorded in the collected
    			// list and added to the wave menu's rest units.
    			User.GettedMonsterListAdd(MonsterTempDat.MonsterCode); // Add Monster List - Character dex
    			WaveMenu.AddRestUnits(MonsterTempDat);

				// The "YesSaled2" flag is what Start and StartBuyStarterPackageA check to block a
				// second purchase.
				User.UserDatas.SaledStarterPackageA = "YesSaled2";
				SoldOutImgObjStarterA.SetActive(true);
				
				break;
			case "IAPStartB":
				// Pack B adds 300000 gold and 300000 soul stone, 10 unique boxes, one artifact box
				// and one SSS ACHER.
				User.UserHaveProperty.UserGold += 300000;
				User.UserHaveProperty.UserSoulStone += 300000;

				WaveMenu.LabelGold.text = User.UserHaveProperty.UserGold.ToString();
				WaveMenu.LabelSoulStone.text = User.UserHaveProperty.UserSoulStone.ToString();

				User.UserHaveRewardBoxCnt.UniqueBoxCnt += 10;
    			RewardBoxTemp = GameObject.Find("RewardBox3");
    			RewardBoxTemp.GetComponent<RewardBoxIcon>().LabelRewardBoxCnt.text = User.UserHaveRewardBoxCnt.UniqueBoxCnt.ToString();
    			RewardBoxTemp.GetComponent<RewardBoxIcon>().RewardBoxCnt = User.UserHaveRewardBoxCnt.UniqueBoxCnt;
				GameObject.FindObjectOfType<RewardBoxSettingMenu>().RewardBoxBtn[2].GetComponent<RewardBoxOpen>().SpriteRewardOpenBtn.spriteName = "ui_btn_open10";

				User.UserHaveRewardBoxCnt.ArtifactBoxCnt++;
    			// The artifact box counter is the object "RewardBox4" with button index 3, updated
    			// the same way as the unique box counter.
    			RewardBoxTemp = GameObject.Find("RewardBox4");
    			RewardBoxTemp.GetComponent<RewardBoxIcon>().LabelRewardBoxCnt.text = User.UserHaveRewardBoxCnt.ArtifactBoxCnt.ToString();
    			RewardBoxTemp.GetComponent<RewardBoxIcon>().RewardBoxCnt = User.UserHaveRewardBoxCnt.ArtifactBoxCnt;
				GameObject.FindObjectOfType<RewardBoxSettingMenu>().RewardBoxBtn[3].GetComponent<RewardBoxOpen>().SpriteRewardOpenBtn.spriteName = "ui_btn_open10";

				User.UserDatas.MonsterUniqueCnt++;
				HaveMonster MonsterTempDat2N = COMMON.UnitCodeToMonsterdata(UNITCODE.ACHER, "SSS", User.UserDatas.GoogleID + User.UserDatas.MonsterUniqueCnt.ToString());
				User.UserHaveMonsterList.MonsterList.Add(MonsterTempDat2N);
    			User.GettedMonsterListAdd(MonsterTempDat2N.MonsterCode); // Add Monster List - Character dex
    			WaveMenu.AddRestUnits(MonsterTempDat2N);

				User.UserDatas.SaledStarterPackageB = "YesSaled2";
				SoldOutImgObjStarterB.SetActive(true);
				break;
			case "IAPStartC":
				// Pack C adds 50000 gold and 50000 soul stone, 10 unique boxes and 3 artifact
				// boxes, plus one SSS DEFENDER and one SSS ACHER. Each monster takes its own
				// counter step.
				User.UserHaveProperty.UserGold += 50000;
				User.UserHaveProperty.UserSoulStone += 50000;

				WaveMenu.LabelGold.text = User.UserHaveProperty.UserGold.ToString();
				WaveMenu.LabelSoulStone.text = User.UserHaveProperty.UserSoulStone.ToString();

				User.UserHaveRewardBoxCnt.UniqueBoxCnt += 10;
    			RewardBoxTemp = GameObject.Find("RewardBox3");
    			RewardBoxTemp.GetComponent<RewardBoxIcon>().LabelRewardBoxCnt.text = User.UserHaveRewardBoxCnt.UniqueBoxCnt.ToString();
    			RewardBoxTemp.GetComponent<RewardBoxIcon>().RewardBoxCnt = User.UserHaveRewardBoxCnt.UniqueBoxCnt;
				GameObject.FindObjectOfType<RewardBoxSettingMenu>().RewardBoxBtn[2].GetComponent<RewardBoxOpen>().SpriteRewardOpenBtn.spriteName = "ui_btn_open10";

				User.UserHaveRewardBoxCnt.ArtifactBoxCnt += 3;
    			RewardBoxTemp = GameObject.Find("RewardBox4");
    			RewardBoxTemp.GetComponent<RewardBoxIcon>().LabelRewardBoxCnt.text = User.UserHaveRewardBoxCnt.ArtifactBoxCnt.ToString();
    			RewardBoxTemp.GetComponent<RewardBoxIcon>().RewardBoxCnt = User.UserHaveRewardBoxCnt.ArtifactBoxCnt;
				GameObject.FindObjectOfType<RewardBoxSettingMenu>().RewardBoxBtn[3].GetComponent<RewardBoxOpen>().SpriteRewardOpenBtn.spriteName = "ui_btn_open10";
				
				User.UserDatas.MonsterUniqueCnt++;
				HaveMonster MonsterTempDat2C = COMMON.UnitCodeToMonsterdata(UNITCODE.DEFENDER, "SSS", User.UserDatas.GoogleID + User.UserDatas.MonsterUniqueCnt.ToString());
				User.UserHaveMonsterList.MonsterList.Add(MonsterTempDat2C);
    			User.GettedMonsterListAdd(MonsterTempDat2C.MonsterCode); // Add Monster List - Character dex
    			WaveMenu.AddRestUnits(MonsterTempDat2C);

				User.UserDatas.MonsterUniqueCnt++;
				HaveMonster MonsterTempDat3C = COMMON.UnitCodeToMonsterdata(UNITCODE.ACHER, "SSS", User.UserDatas.GoogleID + User.UserDatas.MonsterUniqueCnt.ToString());
				User.UserHaveMonsterList.MonsterList.Add(MonsterTempDat3C);
    			User.GettedMonsterListAdd(MonsterTempDat3C.MonsterCode); // Add Monster List - Character dex
    			WaveMenu.AddRestUnits(MonsterTempDat3C);

				User.UserDatas.SaledStarterPackageC = "YesSaled2";
				SoldOutImgObjStarterC.SetActive(true);
				break;
			case "IAPStartD":
				// Pack D adds 150000 gold and 300000 soul stone, 30 unique boxes and 7 artifact
				// boxes, plus an SSS DEFENDER, ACHER and METEOR. The counter therefore rises by 3
				// in total.
				User.UserHaveProperty.UserGold += 150000;
				User.UserHaveProperty.UserSoulStone += 300000;

				WaveMenu.LabelGold.text = User.UserHaveProperty.UserGold.ToString();
				WaveMenu.LabelSoulStone.text = User.UserHaveProperty.UserSoulStone.ToString();
				
				User.UserHaveRewardBoxCnt.UniqueBoxCnt += 30;
    			RewardBoxTemp = GameObject.Find("RewardBox3");
    			RewardBoxTemp.GetComponent<RewardBoxIcon>().LabelRewardBoxCnt.text = User.UserHaveRewardBoxCnt.UniqueBoxCnt.ToString();
    			RewardBoxTemp.GetComponent<RewardBoxIcon>().RewardBoxCnt = User.UserHaveRewardBoxCnt.UniqueBoxCnt;
				GameObject.FindObjectOfType<RewardBoxSettingMenu>().RewardBoxBtn[2].GetComponent<RewardBoxOpen>().SpriteRewardOpenBtn.spriteName = "ui_btn_open10";

				User.UserHaveRewardBoxCnt.ArtifactBoxCnt += 7;
    			RewardBoxTemp = GameObject.Find("RewardBox4");
    			RewardBoxTemp.GetComponent<RewardBoxIcon>().LabelRewardBoxCnt.text = User.UserHaveRewardBoxCnt.ArtifactBoxCnt.ToString();
    			RewardBoxTemp.GetComponent<RewardBoxIcon>().RewardBoxCnt = User.UserHaveRewardBoxCnt.ArtifactBoxCnt;
				GameObject.FindObjectOfType<RewardBoxSettingMenu>().RewardBoxBtn[3].GetComponent<RewardBoxOpen>().SpriteRewardOpenBtn.spriteName = "ui_btn_open10";

				User.UserDatas.MonsterUniqueCnt++;
				HaveMonster MonsterTempDat2P = COMMON.UnitCodeToMonsterdata(UNITCODE.DEFENDER, "SSS", User.UserDatas.GoogleID + User.UserDatas.MonsterUniqueCnt.ToString());
				User.UserHaveMonsterList.MonsterList.Add(MonsterTempDat2P);
    			User.GettedMonsterListAdd(MonsterTempDat2P.MonsterCode); // Add Monster List - Character dex
    			WaveMenu.AddRestUnits(MonsterTempDat2P);

				User.UserDatas.MonsterUniqueCnt++;
				HaveMonster MonsterTempDat3P = COMMON.UnitCodeToMonsterdata(UNITCODE.ACHER, "SSS", User.UserDatas.GoogleID + User.UserDatas.MonsterUniqueCnt.ToString());
				User.UserHaveMonsterList.MonsterList.Add(MonsterTempDat3P);
    			User.GettedMonsterListAdd(MonsterTempDat3P.MonsterCode); // Add Monster List - Character dex
    			WaveMenu.AddRestUnits(MonsterTempDat3P);

				User.UserDatas.MonsterUniqueCnt++;
				HaveMonster MonsterTempDat4P = COMMON.UnitCodeToMonsterdata(UNITCODE.METEOR, "SSS", User.UserDatas.GoogleID + User.UserDatas.MonsterUniqueCnt.ToString());
				User.UserHaveMonsterList.MonsterList.Add(MonsterTempDat4P);
    			User.GettedMonsterListAdd(MonsterTempDat4P.MonsterCode); // Add Monster List - Character dex
    			WaveMenu.AddRestUnits(MonsterTempDat4P);

				User.UserDatas.SaledStarterPackageD = "YesSaled2";
				SoldOutImgObjStarterD.SetActive(true);
				break;
			case "IAPDiamond100":
				Debug.Log("HHHHHHH Alive reward 100");
				// Each diamond item adds its listed amount to UserDiamond and refreshes the
				// diamond label. It sets no flag, so it can be bought again.
				User.UserHaveProperty.UserDiamond += 100;
				WaveMenu.LabelDiamond.text = User.UserHaveProperty.UserDiamond.ToString();
				break;
			case "IAPDiamond600":
				User.UserHaveProperty.UserDiamond += 600;
				WaveMenu.LabelDiamond.text = User.UserHaveProperty.UserDiamond.ToString();
				break;
			case "IAPDiamond1400":
				User.UserHaveProperty.UserDiamond += 1400;
				WaveMenu.LabelDiamond.text = User.UserHaveProperty.UserDiamond.ToString();
				break;
			case "IAPDiamond8500":
				User.UserHaveProperty.UserDiamond += 8500;
				WaveMenu.LabelDiamond.text = User.UserHaveProperty.UserDiamond.ToString();
				break;
			case "IAPDiamond20000":
				User.UserHaveProperty.UserDiamond += 20000;
				WaveMenu.LabelDiamond.text = User.UserHaveProperty.UserDiamond.ToString();
				break;
		}
		// Saves the updated User through Awsddb. Success calls GetShopDiamondCompletePopup, and
		// failure goes to Awsddb.DDbDefaultFail.
		Awsddb.DdbSaveUserInfo(GetShopDiamondCompletePopup, Awsddb.DDbDefaultFail, false);
	}
}
