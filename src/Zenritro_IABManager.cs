/*
 * Runs Google Play in-app billing through the Prime31 GoogleIAB plugin, using the product lists on
 * GameConfigs2018.mee. Start marks one-time products with an "<id>onetime" PlayerPrefs flag and
 * then initialises billing. The billing-supported event queries inventory, which caches prices and
 * replays owned purchases. One-time purchases are granted directly and flagged "<id>given", while
 * all other products are consumed first and granted on the consume-success event. Grants go out as
 * an InappSuccessCallBacks message to this object, and cancelling one set product starts a
 * purchase of a second one.
 */
using UnityEngine;
using System.Collections.Generic;
using Prime31;
using System;

//STANDARD INAPPS
public class Zenritro_IABManager : MonoBehaviour {

    public static string AndroidPublicKey=string.Empty;

    public static Zenritro_IABManager mee;

    private GooglePurchase temppurchaseToconsume;
    /// <summary>
    /// Holds the id of the last requested product; the cancel handler compares against it to decide
    /// whether to buy the fallback.
    /// </summary>
    private static string tempBuingThis=string.Empty;
	void Awake(){
		mee = this;
	}

	void Start () {
		// These checks only toast and never return, so Start carries on after them.
		if(GameConfigs2018.mee.inappIds_All==null ||GameConfigs2018.mee.inappIds_All.Length==0 ){
				Zenritro_Utils2018.jarToast("Inaap IDs not added.!",false,false);
		}
		if(GameConfigs2018.mee.inappIds_All.Length< GameConfigs2018.mee.inappIds_Buy_OneTimeOnly.Length){
			Zenritro_Utils2018.jarToast("All Inapps array should have all BuyOneTime ids",false,false);
		}
		for(int i=0;i< GameConfigs2018.mee.inappIds_Buy_OneTimeOnly.Length;i++){
			if(Array.IndexOf(GameConfigs2018.mee.inappIds_All,GameConfigs2018.mee.inappIds_Buy_OneTimeOnly[i])<0 
				|| String.IsNullOrEmpty(GameConfigs2018.mee.inappIds_Buy_OneTimeOnly[i])){
				Zenritro_Utils2018.jarToast("inappIds_All not contain OneTime IDs or Empty IDs",false,false);
			}else{
				// The onetime flag is written on every Start from configuration, and the later
				// handlers test it to tell one-time products from consumables. Ids missing from
				// inappIds_All get no flag and are handled as consumables.
				PlayerPrefs.SetInt(GameConfigs2018.mee.inappIds_Buy_OneTimeOnly[i]+"onetime",1);
			}
		}


		// Init runs after the flags are written, so later billing events can already test them.
		GoogleIAB.init( AndroidPublicKey );
	}

	/// <summary>
	/// Handlers are attached here and removed in OnDisable, so billing events that arrive while
	/// this object is disabled are not handled. Owned items are picked up again by the next
	/// inventory query.
	/// </summary>
	void OnEnable()
	{
		// Listent to all impoortant events
		GoogleIABManager.billingSupportedEvent += billingSupportedEvent;
		GoogleIABManager.billingNotSupportedEvent += billingNotSupportedEvent;
		GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent += queryInventoryFailedEvent;
		GoogleIABManager.purchaseCompleteAwaitingVerificationEvent += purchaseCompleteAwaitingVerificationEvent;
		GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent += purchaseFailedEvent;
		GoogleIABManager.consumePurchaseSucceededEvent += consumePurchaseSucceededEvent;
		GoogleIABManager.consumePurchaseFailedEvent += consumePurchaseFailedEvent;
	}
	
	
	void OnDisable()
	{
		// Remove all event handlers
		GoogleIABManager.billingSupportedEvent -= billingSupportedEvent;
		GoogleIABManager.billingNotSupportedEvent -= billingNotSupportedEvent;
		GoogleIABManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent -= queryInventoryFailedEvent;
		GoogleIABManager.purchaseCompleteAwaitingVerificationEvent -= purchaseCompleteAwaitingVerificationEvent;
		GoogleIABManager.purchaseSucceededEvent -= purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent -= purchaseFailedEvent;
		GoogleIABManager.consumePurchaseSucceededEvent -= consumePurchaseSucceededEvent;
		GoogleIABManager.consumePurchaseFailedEvent -= consumePurchaseFailedEvent;
	}
	
	
	void billingSupportedEvent()
	{
		Debug.Log( "billingSupportedEvent" );
		queryInventory();

	}
    //called manually as well

	public void queryInventory()
	{
		GoogleIAB.queryInventory( GameConfigs2018.mee.inappIds_All );
	}

	public void BUY(int indx){
		// indx indexes inappIds_All and must be in range. The id is kept in a static field so the
		// failure handler can compare it.
		tempBuingThis = GameConfigs2018.mee.inappIds_All[indx];
		GoogleIAB.purchaseProduct(tempBuingThis, 2018);//random devloper playload
	}

	void billingNotSupportedEvent( string error )
	{
		Debug.Log( "billingNotSupportedEvent: " + error );
		Zenritro_Utils2018.jarToast("IAB billing support error="+error, false, false);
	}
	
	
	void queryInventorySucceededEvent( List<GooglePurchase> purchases, List<GoogleSkuInfo> skus )
	{
		Debug.Log( string.Format( "queryInventorySucceededEvent. total purchases: {0}, total skus: {1}", purchases.Count, skus.Count ) );
		Utils.logObject( purchases );
		Utils.logObject( skus );
		foreach( GoogleSkuInfo items in skus){
		
			// Prices are cached per product id. <id> holds the formatted price, <id>currency holds
			// the currency code, and <id>amount holds the micros value as a string, for example
			// 990000 for a price of 0.99.
			PlayerPrefs.SetString(items.productId,items.price);
			PlayerPrefs.SetString(items.productId+"currency",items.priceCurrencyCode);
			PlayerPrefs.SetString(items.productId+"amount",items.priceAmountMicros.ToString());
		
		}
		foreach(GooglePurchase item in purchases){
			// An owned one-time product is granted through purchaseSucceededEvent only while its
			// given flag is missing, so later queries skip it. Its button is locked either way.
			if(PlayerPrefs.HasKey(item.productId +"onetime")){
				if(!PlayerPrefs.HasKey(item.productId +"given")){
					Zenritro_Utils2018.jarToast("Purchase restored..!", false, false);
					purchaseSucceededEvent(item);
				}
				InappButtonLocker.lockMyButton(item.productId);
			}else{
				Zenritro_Utils2018.jarToast("last time failed consumable try again \n "+item.productId,true, false);

				// Any other owned product is a consumable that was not consumed before. Consuming
				// it now leads to the grant in consumePurchaseSucceededEvent.
				temppurchaseToconsume = item;

				GoogleIAB.consumeProduct( item.productId);
			}
		}
		InappButtonLocker.lockMyButton(string.Empty);
	}
	
	
	void queryInventoryFailedEvent( string error )
	{
		Debug.Log( "queryInventoryFailedEvent: " + error );
	}
	
	
	void purchaseCompleteAwaitingVerificationEvent( string purchaseData, string signature )
	{
		Debug.Log( "purchaseCompleteAwaitingVerificationEvent. purchaseData: " + purchaseData + ", signature: " + signature );
	}
	
	
	void purchaseSucceededEvent( GooglePurchase purchase )
	{
		Debug.Log("purchaseSucceededEvent: " + purchase);
		// One-time products are granted here at once. Consumables are granted only from
		// consumePurchaseSucceededEvent, after the store confirms consumption.
		if( PlayerPrefs.HasKey(purchase.productId +"onetime")){
			Zenritro_Utils2018.jarToast("Only One Time Buy", true, false);
			PlayerPrefs.SetInt(purchase.productId+"given" ,1);
			this.SendMessage("InappSuccessCallBacks",purchase);
		}else{
			temppurchaseToconsume = purchase;

			GoogleIAB.consumeProduct(purchase.productId);
		}
	}
	
	
	void purchaseFailedEvent( string error, int response )
	{
		Debug.Log( "purchaseFailedEvent: " + error + ", response: " + response );
		// Only a cancel, signalled as response -1005 or an error containing "User cancelled",
		// leads anywhere; other failures are only logged. Example: cancelling the product at
		// UpgradeInapp_Original_Index starts a purchase of the one at
		// UpgradeInapp_backInapp_Index. tempBuingThis then holds that second id, so cancelling it
		// does not retry again.
		if ( response == -1005 || error.Contains("User cancelled") ) {
			//cancelled user
           
			Debug.Log("tempBuingThis=" + tempBuingThis +" UpgradeInapp_Original_Index" +CallBAcksVideoInapps.UpgradeInapp_Original_Index+ "_"+GameConfigs2018.mee.inappIds_All[CallBAcksVideoInapps.UpgradeInapp_Original_Index]);

            if(tempBuingThis ==GameConfigs2018.mee.inappIds_All[CallBAcksVideoInapps.UpgradeInapp_Original_Index])
            {

                tempBuingThis = GameConfigs2018.mee.inappIds_All[CallBAcksVideoInapps.UpgradeInapp_backInapp_Index];

                Debug.Log("tempBuingThisBuing..!=" + tempBuingThis);
                GoogleIAB.purchaseProduct(tempBuingThis, 2018);

            }
		}
	}
	
	
	void consumePurchaseSucceededEvent( GooglePurchase purchase )
	{
		Debug.Log( "consumePurchaseSucceededEvent: " + purchase );
		temppurchaseToconsume = null;
		this.SendMessage("InappSuccessCallBacks",purchase);
	}
	
	
	void consumePurchaseFailedEvent( string error )
	{
		
		Debug.Log( "consumePurchaseFailedEvent: " + error );
		Zenritro_Utils2018.jarToast("consumeFailed="+error, false, false);

		// the purchase stays owned and is consumed and granted on the next inventory query
		temppurchaseToconsume = null;
	}


	//FROM GAMCE PROMO
	public static void AlreadyBoughtFromGame(int indexxZeroBased){
		// The same index reads both inappIds_Buy_OneTimeOnly and inappIds_All, so the two lists
		// must hold the same product at every index used here.
		if(indexxZeroBased>-1 && indexxZeroBased<GameConfigs2018.mee.inappIds_All.Length){
			Debug.Log("AlreadyBoughtFromGame="+ GameConfigs2018.mee.inappIds_Buy_OneTimeOnly[indexxZeroBased]);
			if(PlayerPrefs.HasKey(GameConfigs2018.mee.inappIds_Buy_OneTimeOnly[indexxZeroBased]+"onetime")){
   
                var dictionary = new Dictionary<string, object>();

                // The purchase is built from an empty dictionary and carries only a productId.
                // fromPromo is raised before the message so receivers can tell this grant apart
                // from a store purchase.
                GooglePurchase temppurchase = new GooglePurchase(dictionary);

                temppurchase.productId = GameConfigs2018.mee.inappIds_All[indexxZeroBased];
				PlayerPrefs.SetInt(temppurchase.productId +"given",1);
               
				GameConfigs2018.fromPromo = true;

				mee.SendMessage ("InappSuccessCallBacks", temppurchase);
			}
		}else{
			Zenritro_Utils2018.jarToast("Cannot unlock from game="+ indexxZeroBased, false, false);
		}
	}
}
