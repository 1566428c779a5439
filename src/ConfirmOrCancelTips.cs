/*
 * Confirmation popup whose button handlers call the callbacks stored by SetData, confirm with true
 * and cancel with false, then hide the popup.
 */
using UnityEngine;
using UnityEngine.UI;

public class ConfirmOrCancelTips : MonoBehaviour {

	public Button confirmBtn;
	public Button cancelBtn;

	public delegate void DelegateMethod(bool istrue);
	private DelegateMethod delegateConfirm;
	private DelegateMethod delegateCancel;

	public Text desText;
	/// <summary>
	/// A null des leaves the current text unchanged; each call replaces both callbacks.
	/// </summary>
	public void SetData(DelegateMethod delegateconfirm, DelegateMethod delegateCance,string des = null ) {
		delegateConfirm = delegateconfirm;
		delegateCancel = delegateCance;
		if(des != null && desText) {
			desText.text = des;
		}
	}

	public void OnClickConfirm() {
		if (delegateConfirm != null) {
			delegateConfirm(true);
		}
		Close ();
	}

	public void OnClickCancel() {
		if (delegateCancel != null) {
			delegateCancel(false);
		}
		Close ();
	}

	private void Close() {
		// Deactivating rather than destroying keeps the popup reusable through another SetData
		// call.
		gameObject.SetActive (false);
	}
}
