/*
 * Shows one shared confirmation dialog with a message and sure/cancel buttons. OpenSystem sets the
 * three texts, stores the two callbacks and shows or hides the cancel button before showing
 * netSystemObj; the listeners added in Start run the stored callback. OnDisable drops both
 * callbacks, so a stored callback lasts only while the component stays enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class NetSystem: MonoBehaviour
{
	#region  field

	public GameObject netSystemObj;

	private static NetSystem m_instance;
	public static NetSystem Instance {
		get { return m_instance;}
		set { m_instance = value;}
	}
	public GameObject sureBtnObj;
	public GameObject cancelBtnObj;
	public Text m_DesText;
	public Text m_SureText;
	public Text m_CancelText;
	public DELE_VOID m_sureCallFun;
	public DELE_VOID m_cancelCallFun;
    #endregion



    private void Awake(){
		m_instance = this; 
	}
	private void OnDisable(){
		m_sureCallFun = null;
		m_cancelCallFun = null;
	}
	public void OpenSystem(string str,string sureText ="",string cancelText="",DELE_VOID sureCallFun=null,DELE_VOID cancelCallFun=null,bool isCancel=true){
		m_DesText.text = str;
		m_SureText.text = sureText;
		m_CancelText.text = cancelText;

		m_sureCallFun = sureCallFun;
		m_cancelCallFun = cancelCallFun;
		cancelBtnObj.SetActive (isCancel);
		netSystemObj.SetActive(true);
	}
	void Start ()
	{
		// Hides the dialog first and then runs the callback, whichever button is pressed, so a
		// callback may open the dialog again.
		sureBtnObj.GetComponent<Button>().onClick.AddListener(()=>{
			// The callback is read before hiding, since hiding can disable this component and
			// clear the fields through OnDisable.
			DELE_VOID callFun = m_sureCallFun;
			netSystemObj.SetActive(false);
			if(callFun!=null){
				callFun();
			}
		});
		cancelBtnObj.GetComponent<Button>().onClick.AddListener(()=>{
			DELE_VOID callFun = m_cancelCallFun;
			netSystemObj.SetActive(false);
			if(callFun!=null){
				callFun();
			}
		});
	}
}
