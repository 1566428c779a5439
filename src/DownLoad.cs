/*
 * Shows progress for one download by polling the shared LoadAsset.Dic_Progress entry keyed by
 * filename each frame while bDownLoad is set. Each reading fills the image and the percent text.
 * At exactly 1 it plays a sound and destroys its parent object after a second.
 */
using UnityEngine;
using UnityEngine.UI;


public class DownLoad:MonoBehaviour {

    public Image Load_out;
    public Text Percent;
    //当前下载文件的名字
    public string filename;
    //是否开启下面的Update方法
    public bool bDownLoad;

    void Update()
    {
        if (bDownLoad)
        {
            // LoadAsset removes the entry when a download ends, whether it succeeded or failed, so
            // a missing key stops polling and removes the bar after a second.
            if (!LoadAsset.Dic_Progress.ContainsKey(filename))
            {
                Debug.Log("-----------DownLoad--不存在资源：" + filename);
                Invoke("DeleteThis", 1f);
                bDownLoad = false;
                return;
            }

            SetPercent(LoadAsset.Dic_Progress[filename].progress);
        }
    }

    public void SetPercent(float value)
    {
        // The cast truncates, so 0.996 shows as 99%.
        Percent.text = string.Format("{0}%", (int)(value * 100));
        Load_out.fillAmount = value;
        if (value == 1)
        {
            MainAudioSources.Instance.PlayEffectSound2(eButtons.turnon);
            bDownLoad = false;
            Invoke("DeleteThis", 1f);
        }
    }

    void DeleteThis()
    {
        Destroy(gameObject.transform.parent.gameObject);
    }
}
