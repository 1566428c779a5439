using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class DragCardsPanel : MonoBehaviour {
    /// <summary>
    /// Set in Start, so Instance is null until the panel's first frame has run.
    /// </summary>
    private static DragCardsPanel _instance;

    // Use this for initialization
    void Start () {
        _instance = this;
    }

    // Update is called once per frame
    void Update () {
       
    }

    public static DragCardsPanel Instance
    {
        get
        {
            return _instance;
        }
       
    }
}
