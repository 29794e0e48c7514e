/*
 * Runs Google Play in-app coin purchases with the GoogleIAB plugin and writes the result into the
 * game's coin total. getInAppProducts, called only when the network is reachable, subscribes the
 * handlers once and starts billing; billing support triggers an inventory query, whose success
 * fills products and sets androidIAPOK. A purchase stores its product id, and a successful
 * purchase is consumed by that id; only after the consume succeeds are the coins credited.
 * Failures set gameLogicScriptObj.messOn to 3, and the static fields are shared across instances.
 */
using System.Collections.Generic;
using UnityEngine;
using Prime31;

public class InAppScript : MonoBehaviour
{
	/// <summary>
	/// Order matters: indices 0-3 are the ones do_purchase_sucessful and getInAppProductPrice match
	/// against.
	/// </summary>
	public static string[] productIdentifiers;
	public static string purchaseProductID;
	public static List<GooglePurchase> androidPurchases;
	public static List<GoogleSkuInfo> products;
	public static bool androidIAPOK;
	
	public GameObject gameLogicObj;
	public GameLogic gameLogicScriptObj;

	private bool firstUpdate;
	public bool shouldUpdateItunes;
	private bool listening;

	void Start ()
	{
		productIdentifiers=new string[]{"coins100","coins200","coins400","coins1500"};
		androidPurchases=null;
		androidIAPOK=false;
		products=null;
		firstUpdate=true;
	}
	
	/// <summary>
	/// On the first frame only, raises shouldUpdateItunes, which getInAppProducts clears once it
	/// actually starts billing.
	/// </summary>
	void Update ()
	{
		if(firstUpdate){
			firstUpdate=false;
			shouldUpdateItunes=true;
		}
	}

	public void initGoogleIAB(){
		string key = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";
		
		androidIAPOK=false;
		GoogleIAB.enableLogging( false );
		GoogleIAB.init( key );
		
	}
	public void getInAppProducts(){
	
		// When offline, nothing is subscribed or initialised and shouldUpdateItunes stays true.
		if(Application.internetReachability!=NetworkReachability.NotReachable){
			shouldUpdateItunes=false;
			print("GoogleIABManager LISTEN ******************************");
			
			// The handlers are added at the first call only; later sign-ins call this again.
			if(!listening){
				listening=true;
				GoogleIABManager.billingSupportedEvent += billingSupportedEvent;
				GoogleIABManager.billingNotSupportedEvent += billingNotSupportedEvent;
				GoogleIABManager.queryInventorySucceededEvent +=  queryInventorySucceededEvent;
				GoogleIABManager.queryInventoryFailedEvent += queryInventoryFailedEvent;
				GoogleIABManager.purchaseCompleteAwaitingVerificationEvent += purchaseCompleteAwaitingVerificationEvent;
				GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;
				GoogleIABManager.purchaseFailedEvent += purchaseFailedEvent;
				GoogleIABManager.consumePurchaseSucceededEvent += consumePurchaseSucceededEvent;
				GoogleIABManager.consumePurchaseFailedEvent += consumePurchaseFailedEvent;
			}
			
			initGoogleIAB();		
		}
	}
	
	public void makeInAppPurchase(string productID){
		// Kept because purchaseSucceededEvent consumes by this stored id rather than by the
		// purchase it receives.
		purchaseProductID=productID;
		GoogleIAB.purchaseProduct( productID );
	}
	
	void queryInventorySucceededEvent( List<GooglePurchase> purchases, List<GoogleSkuInfo> skus )
	{
		Prime31.Utils.logObject( purchases );
		Prime31.Utils.logObject( skus );

		// Takes its own copy of the SKU list, which getInAppProductPrice then searches.
		products=new List<GoogleSkuInfo>(skus);
		androidIAPOK=true;

		gameLogicScriptObj.chartboostGameScript.cacheAdd();
	}
	
	void billingSupportedEvent()
	{
		GoogleIAB.queryInventory( productIdentifiers );
	}
	
	void billingNotSupportedEvent( string error )
	{
		androidIAPOK=false;
	}
	
	
	void queryInventoryFailedEvent( string error )
	{
		// A failed query reissues the same query at once.
		GoogleIAB.queryInventory( productIdentifiers );
	}
	
	void purchaseCompleteAwaitingVerificationEvent(string purchaseData, string signature)
	{
	}
	
	void purchaseSucceededEvent( GooglePurchase purchase )
	{
		GoogleIAB.consumeProduct( purchaseProductID );
	}
	
	void purchaseFailedEvent( string error, int i)
	{
		do_purchase_unsucessful(error);
	}
	
	void consumePurchaseFailedEvent( string error )
	{
		do_purchase_unsucessful(error);
	}
	
	void consumePurchaseSucceededEvent( GooglePurchase purchase )
	{
		do_purchase_sucessful(purchase);
	}
	
	void inAppRestore() // no restore for google
	{
	}
	
	/// INTERFACE
	public void do_purchase_sucessful(GooglePurchase purchase){
		// Reads the stored total and adds the amount for the matched product index; for "coins400"
		// (index 2) a total of 50 becomes 550. An unmatched id adds nothing, yet the total is
		// still saved and messOn is set to 1.
		int coins_amount=CryptoPlayerPrefs.GetInt("coins", -2);
		if(purchase.productId==productIdentifiers[0]){
			coins_amount+=100;
		}else if(purchase.productId==productIdentifiers[1]){
			coins_amount+=200;
		}else if(purchase.productId==productIdentifiers[2]){
			coins_amount+=500;
		}else if(purchase.productId==productIdentifiers[3]){
			coins_amount+=1500;
		}
		CryptoPlayerPrefs.SetInt("coins", coins_amount);
		CryptoPlayerPrefs.Save();
		gameLogicScriptObj.coins=coins_amount;
		gameLogicScriptObj.messOn=1;

	}
	
	public void do_restore_finished(){
	}
	
	public void do_purchase_unsucessful(string info){
		gameLogicScriptObj.messOn=3;
	}
	
	public void do_purchase_cancelled(string info){
		gameLogicScriptObj.messOn=2;
	}
	
	
	/// <summary>
	/// Returns the price of productIdentifiers[which], or an empty string if products is not loaded
	/// or has no match; which must be 0-3 once products is non-empty.
	/// </summary>
	public string getInAppProductPrice(int which){
		if(products!=null && products.Count>0){
			foreach(GoogleSkuInfo info in products){
				if(info.productId==productIdentifiers[which]){
					return info.price;
				}
			}
		}
		return string.Empty;
	}
}
