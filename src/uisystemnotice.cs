using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.Events;
using TinyTeam.UI;
/// <summary>
/// Content of one notice dialog; mCallFun is the confirm action and may be null for a plain notice.
/// </summary>
public class UISystemNoticeVo
{
    public string des;
    public string title;
    public string btnText;
    public DELE_VOID mCallFun;
}
/// <summary>
/// 系统提示
/// </summary>
public class UISystemNotice : TTUIPage {

    private GetElement mGetElement;
    private UISystemNoticeVo mUISystemNoticeVo;

    public UISystemNotice() : base(UIType.Normal, UIMode.DoNothing, UICollider.None) {
        uiPath = "UISystemNotice";
    }

    /// <summary>
    /// The confirm button clears the callback and hides the page before running it, so it runs at
    /// most once (no second payment or action) and may close the page or open another notice.
    /// </summary>
    public override void Awake(GameObject go) {
        mGetElement = gameObject.GetComponent<GetElement>();

        mGetElement.getButton(0).onClick.AddListener(()=> {

            DELE_VOID callFun = mUISystemNoticeVo.mCallFun;
            mUISystemNoticeVo.mCallFun = null;
            Hide();
            if(callFun != null)
            {
                callFun();
            }
        });

        EventTriggerListener.GetListener(mGetElement.getGameObject(0)).onPointerClick += delegate (GameObject o)
        {
            Hide();
        };

    }
    public override void Refresh() {

        // The page data must be a UISystemNoticeVo; anything else leaves the field null and the
        // text lines below throw.
        mUISystemNoticeVo = this.data as UISystemNoticeVo;

        mGetElement.getText(0).text = mUISystemNoticeVo.title;
        mGetElement.getText(1).text = mUISystemNoticeVo.des;

        mGetElement.getText(2).text = mUISystemNoticeVo.btnText;

    }

    public override void Hide()
    {
        base.Hide();
        // Clearing on Hide means a click arriving after the dialog is hidden has no data to act
        // on.
        mUISystemNoticeVo = null;
    }

}
