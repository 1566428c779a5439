/*
 * Plain data classes for StoreKit receipts. Every receipt item field is a string, and the field
 * names follow receipt JSON keys, so a JSON mapper can fill them by name.
 */
using UnityEngine;

namespace Prime31 {

	public class StoreKitAppReceipt
	{
	    public int status = 0;
	    public string environment;
	    public StoreKitReceipt receipt = null;
	}

	public class StoreKitReceiptInAppItem
	{
	    public string quantity;
	    public string product_id;
	    public string transaction_id;
	    public string original_transaction_id;
	    public string purchase_date;
	    public string purchase_date_ms;
	    public string purchase_date_pst;
	    public string original_purchase_date;
	    public string original_purchase_date_ms;
	    public string original_purchase_date_pst;
	    public string is_trial_period;
	}

	public class StoreKitEventListener : MonoBehaviour 
	{
	}
}
