/*
 * Runs startup in this order: a program-update pass, then a resource-only update pass, both
 * through the Dolphin update manager. On first launch it then copies the SyncFolder tree from
 * streaming assets to persistent data on a worker thread. After that it connects the database,
 * shows a random tip and preloads UI panels one after another, ending in LoginMainInto, which
 * shows the login panel. Update() drives the manager each frame while isUpdating is set. Callbacks
 * set exitUpdate, and the next Update stops the service and clears state, which ends the coroutine
 * wait loops. The worker thread posts all UI work through MainThread.RunOnMainThread.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using GCloud;
using GCloud.Dolphin;
using LitJson;
using UnityEngine;
using UnityEngine.UI;

public class LoginMain : MonoBehaviour, DolphinCallBackInterface
{
    /// <summary>
    /// Progress bar used during updates, the first copy and preloading; LoginMainInto hides it.
    /// </summary>
    public Loading LoaingObj;
    public LoginPanel mLoginPanel;

    public Text Tips;

    private DolphinFactory factory;
    private DolphinMgrInterface mgr;
    private AppUpdateInfo appData;
    private bool isUpdating;
    /// <summary>
    /// Set by the update callbacks; Update consumes it by stopping the service and calling
    /// ResetParam.
    /// </summary>
    private bool exitUpdate;

    /// <summary>
    /// Becomes true at the end of LoginMainInto and is cleared when this object is destroyed.
    /// </summary>
    public static bool m_InitSuccess = false;//是否初始化成功

    /// <summary>
    /// When set, LoginMainInto calls it in place of Commons.Instance.CreateNotice.
    /// </summary>
    public DELE_VOID mLoadCallFun;

    /// <summary>
    /// Amount each finished preload step adds to progress; the sum is capped at 1.
    /// </summary>
    private float proPercent = 0f;
    /// <summary>
    /// Shared by preload steps and the checking branch of OnUpdateProgressInfo, which resets it to
    /// 0 whenever the message text changes.
    /// </summary>
    private float progress = 0;

    /// <summary>
    /// 加载StreamingAssets
    /// </summary>
    /// <param name="obj"></param>
    private void CopyResourcesFromStreamingAssetsToPersistentDataPath(object obj)
    {
        //读取
        string[] objPath = obj.ToString().Split('|');

        // The argument is "streamingPath/|persistentPath/" as built in GameMainInit, so index 0 is
        // the source root and index 1 the target root, each ending in a slash.
        var sourcePath = objPath[0] + "SyncFolder";

        // Without a source folder, copying is skipped and the FirstCopyResources key stays unset,
        // so this check runs again on the next launch.
        if (!Directory.Exists(sourcePath))
        {
            Debug.LogError("---------StreamingAssets目录下不存在文件夹：" + sourcePath);
            MainThread.RunOnMainThread(GameMainInto);
            return;
        }

        var sourceDir = new DirectoryInfo(sourcePath);
        var sourceFiles = sourceDir.GetFiles("*.*", SearchOption.AllDirectories);

        //不放在主线程容易报内存访问异常导致闪退
        if (Utility.Singleton<StreetDataMgr>.Instance.IsPublic)
        {
            MainThread.RunOnMainThread(delegate {
                Tips.text = "正在第一次解包资源，此过程不消耗数据流量";
                LoaingObj.SetLoading(string.Empty, 0);
            });
        }
        else
        {
            MainThread.RunOnMainThread(delegate {
                Tips.text = "欢迎来到女神驾到~~~";
            });
        }

        // Held as a float so copiedCount / allCount is float division; for example, file 3 of 12
        // gives 0.25.
        float allCount = sourceFiles.Length;

        for (int k = 0; k < sourceFiles.Length; k++)
        {
            FileInfo file = sourceFiles[k];
            string file_full_name = file.FullName;//SyncFolder的全路径
            //取出 /SyncFolder/xxx.xxx 部分    大包的路径
            string tagrtFilePath = objPath[1] + file_full_name.Substring(file_full_name.IndexOf("SyncFolder"));
            // The target is the persistent root plus the source path from its first "SyncFolder"
            // onward, e.g. persistent/SyncFolder/a/b.txt, so the folder layout is kept.
            LogManager.Log("---------------------tagrtFilePath:" + tagrtFilePath);
            string tagrtFilePath_Dir = Path.GetDirectoryName(tagrtFilePath);

            // Creates any missing parent folders so File.Copy has a directory to write into.
            if (Directory.Exists(tagrtFilePath_Dir) == false)//必须是文件夹
            {
                Directory.CreateDirectory(tagrtFilePath_Dir);
            }

            LogManager.Log("---------------------mfilePath:" + file_full_name);
            // Files already present are kept, and File.Copy is not asked to overwrite them.
            if (File.Exists(tagrtFilePath) == false)
            {
                File.Copy(file_full_name, tagrtFilePath);
            }
            if (Utility.Singleton<StreetDataMgr>.Instance.IsPublic)
            {
                // Copies k + 1 into a per-iteration local so the queued delegate shows this file's
                // count and not the loop variable's later value.
                int copiedCount = k + 1;
                MainThread.RunOnMainThread(delegate {
                    LoaingObj.SetLoading(string.Empty, copiedCount / allCount);
                });
            }
        }

        // The key is written on the main thread; once set, GameMainInit skips the copy on later
        // launches.
        MainThread.RunOnMainThread(delegate
        {
            PlayerPrefs.SetString("FirstCopyResources", "Success");
        });

        LogManager.Log("------拷贝完成-------");
        // Queued after the key write, so both run on the main thread in that order.
        MainThread.RunOnMainThread(GameMainInto);
    }

    private void Start()
    {
        // Must be installed before the copy thread posts work to the main thread.
        MainThread.Install();
        MainAudioSources.Instance.OpenBackMusic();

        InitializeInfo info = new InitializeInfo(0L, "YOUR_DOLPHIN_APP_KEY");
        IGCloud.Instance.Initialize(info);
        // The coroutine chain is UpDateCheck, then ResourceUpdateCheck, then GameMainInit.
        StartCoroutine(UpDateCheck());
        MonoSingletion<ChannelMgr>.Instance.Init();
    }

    private void OnDestroy()
    {
        m_InitSuccess = false;
    }

    /// <summary>
    /// 资源检测
    /// </summary>
    /// <returns></returns>
    private IEnumerator ResourceUpdateCheck()
    {
        DoStartUpdate(UpdateInitType.UpdateInitType_OnlySource);
        // isUpdating is cleared only by ResetParam, which Update calls once a callback has set
        // exitUpdate.
        while (isUpdating)
        {
            yield return null;
        }

        GameMainInit();
    }

    private void GameMainInit()
    {
        // A missing FirstCopyResources key marks the first launch.
        if (!PlayerPrefs.HasKey("FirstCopyResources"))
        {
            // The copy thread calls GameMainInto itself through the main thread when it finishes,
            // so this path returns here.
            new System.Threading.Thread(CopyResourcesFromStreamingAssetsToPersistentDataPath).Start(Application.streamingAssetsPath + "/|" + Application.persistentDataPath + "/");
            return;
        }
        GameMainInto();
    }

    private void GameMainInto()
    {
        SqLiteConnector.Instance.Connector("heartshore_cn.db");

        TextAsset tipsAsset = Resources.Load("tips") as TextAsset;
        // tips is a JSON array; Random.Range excludes the upper bound, so with 5 tips the index is
        // 0 to 4.
        JsonData jd_temp = JsonMapper.ToObject(tipsAsset.text);
        int count = jd_temp.Count;
        int tipsIndex = UnityEngine.Random.Range(0, count);
        Tips.text = (string)jd_temp[tipsIndex];

        UIPanelBeforehand();
    }

    /// <summary>
    /// 程序检测
    /// </summary>
    /// <returns></returns>
    private IEnumerator UpDateCheck()
    {
        DoStartUpdate(UpdateInitType.UpdateInitType_OnlyProgram);
        while (isUpdating)
        {
            yield return null;
        }

        StartCoroutine(ResourceUpdateCheck());
    }

    /// <summary>
    /// 登录UI资源加载完毕
    /// </summary>
    private void LoginMainInto()
    {
        // Final startup step, reached through DownLoadManager.Init after all preloads finish.
        Commons.Instance.GetVipTime();//添加是否为vip账户的请求
        LoaingObj.gameObject.SetActive(false);
        mLoginPanel.MainInTo();

        ServerTime.RequestServerTime(null);

        // Callers can check this flag to learn that the login UI is ready.
        m_InitSuccess = true;
        if (this.mLoadCallFun != null)
            this.mLoadCallFun();
        else
            Commons.Instance.CreateNotice();
    }
        
    //预加载界面的UIpanel
    private void UIPanelBeforehand()
    {
        LoaingObj.gameObject.SetActive(true);
        // Panels loaded after GirlsCanvas, in first-in, first-out order: Canvas, then
        // GameMainCamera.
        Queue<LoadBeforehandVo> mLoadBeforehand = new Queue<LoadBeforehandVo>();
        mLoadBeforehand.Enqueue(new LoadBeforehandVo("Main/Canvas", "Canvas"));
        mLoadBeforehand.Enqueue(new LoadBeforehandVo("Main/GameMainCamera", "GameMainCamera"));

        // The queue travels in args[0], so each completion callback receives it and loads the next
        // entry.
        UIResourceLoadMgr.LoadUIPanelBeforehand("Girls/GirlsCanvas", "GirlsCanvas(Clone)", LoadBeforehandFinish, new object[] { mLoadBeforehand });
    }

    //UIpnale加载完成
    private void LoadBeforehandFinish(UnityEngine.Object o, params object[] args)
    {
        // Progress is capped so the bar never passes full.
        progress += proPercent;
        if (progress > 1)
        {
            progress = 1;
        }

        Queue<LoadBeforehandVo> mLoadBeforehand_args = args[0] as Queue<LoadBeforehandVo>;
        // An empty queue means all three panels have loaded; download setup runs next, then
        // DownLoadManager, then LoginMainInto.
        if (mLoadBeforehand_args.Count <= 0)
        {
            WxResourceDownLoad.GetInstance().Init(delegate ()
            {
                MonoSingletion<DownLoadManager>.Instance.Init(LoginMainInto);
            });
            
            return;
        }               
        
        LoadBeforehandVo _vo = mLoadBeforehand_args.Dequeue();

        // Passes the same queue on, so this method keeps calling itself through the loader until
        // the queue is drained.
        UIResourceLoadMgr.LoadUIPanelBeforehand(_vo.path, _vo.name, LoadBeforehandFinish, new object[] { mLoadBeforehand_args });
    }

    private void Update()
    {
        // The stop request is handled first; ResetParam nulls mgr, so the drive block below is
        // skipped in the same frame.
        if (exitUpdate && isUpdating && mgr != null)
        {
            exitUpdate = false;
            mgr.StopUpdateService();
            ResetParam();
        }

        if (isUpdating && mgr != null)
        {
            // The manager advances only when this call runs once per frame.
            mgr.DriveUpdateService();
        }
    }

    /// <summary>
    /// Each pass builds a new factory and manager with this object as the callback target, so the
    /// program pass and the resource pass do not share a manager.
    /// </summary>
    private void DoStartUpdate(UpdateInitType UpdateType)
    {
        isUpdating = true;
        exitUpdate = false;

        mgr = null;
        factory = null;
        factory = new DolphinFactory();
        appData = new AppUpdateInfo();
        mgr = factory.CreateDolphinMgr(this, appData);

        UpdateInitInfo updateInitInfo = new UpdateInitInfo();

        updateInitInfo.updateInitType = UpdateType;

        //检测是否为预发布服
        if (SceneChangeDebug.m_instance.isSandBox)
        {
            // Sandbox mode selects a separate update host.
            updateInitInfo.gameUpdateUrl = "pre-download.2.YOUR_APP_ID.gcloudcs.com";
        }
        else
        {
            updateInitInfo.gameUpdateUrl = "download.1.YOUR_APP_ID.gcloudcs.com";
        }

        updateInitInfo.updateChannelId = CurrentBundleVersion.ChannelId;
        updateInitInfo.grayUpdate = false;
        mgr.InitUpdateMgr(updateInitInfo,false, StringInitType.Chinese);

        mgr.StartUpdateService();
    }

    /// <summary>
    /// Returns false if the Unity player class, the current activity or the helper object is null,
    /// or if installAPK returns non-zero; the using blocks release each Java reference.
    /// </summary>
    private bool InstallApk(string path)
    {
        using (AndroidJavaClass AndroidUnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            if (AndroidUnityPlayer == null)
            {
                return false;
            }
            using (AndroidJavaObject unityActivity = AndroidUnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                if (unityActivity == null)
                {
                    return false;
                }
                using (
                    AndroidJavaObject Obj_HelperClass = new AndroidJavaObject(
                        "com.tencent.gcloud.dolphin.CuIIPSMobile"))
                {
                    if (Obj_HelperClass == null)
                    {
                        return false;
                    }

                    int result = Obj_HelperClass.Call<int>("installAPK", path, unityActivity);
                    if (result != 0)
                    {
                        return false;
                    }
                }
            }
        }
        return true;
    }

    /// <summary>
    /// Clearing isUpdating ends the wait loop in whichever update coroutine is running.
    /// </summary>
    private void ResetParam()
    {
        isUpdating = false;
        exitUpdate = false;
        mgr = null;
        factory = null;
    }

    #region 回调 IDolphinCallBackInterface 接口
    // 通知玩家版本更新信息
    public void OnNoticeNewVersionInfo(NewVersionInfo info)
    {
        // When the current version is already the newest, the pass ends on the next Update.
        if (info.isCurrentNewest)
        {
            exitUpdate = true;
        }
        else
        {
            // Program updates wait until the user confirms the dialog, which calls ContinueUpdate;
            // other update types continue at once.
            if (info.updateType == UpdateType.UpdateType_Program)
            {
                SystemMessage.Instance.Set_SureButtonName("立即更新");
                SystemMessage.Instance.SetMessage("版本更新", "游戏版本已更新:" + info.versionStr + "\n" + "立即更新后领取大礼包", string.Empty, ContinueUpdate);
            }
            else
            {
                mgr.Continue();
            }
        }
    }

    private void ContinueUpdate()
    {
        // mgr may already be null if the pass has been reset.
        if (mgr != null)
        {
            mgr.Continue();
        }
    }
    // 更新进度通知
    public void OnUpdateProgressInfo(string msg, uint nowSize, uint totalSize, bool isDownloading)
    {
        // A new stage message restarts the checking bar from 0.
        if (!Tips.text.Contains(msg))
        {
            progress = 0;
        }
        LoaingObj.gameObject.SetActive(true);
        Tips.text = msg;
        if (isDownloading)
        {

            {
                if (totalSize > 0)
                {
                    // For example, 512 of 2048 bytes gives 0.25.
                    float per = (float)nowSize / totalSize;
                    LoaingObj.SetLoading(string.Empty, per);
                    // A full yellow bar is reset to empty.
                    if (LoaingObj.load_yellow.fillAmount == 1)
                    {
                        LoaingObj.load_yellow.fillAmount = 0;
                    }
                }
            }
        }
        else
        {
            // While checking, the bar grows by the frame's deltaTime on each callback and is
            // capped at 1.
            LoaingObj.SetLoading("正在检测:", progress);

            progress += 1f * Time.deltaTime;

            if (progress > 1)
            {
                progress = 1;
            }
        }
    }
    // 需要上层处理的消息通知
    public void OnUpdateMessageBoxInfo(string msg, MessageBoxType msgBoxType, bool isError, uint errorCode)
    {
        //强制更新,出现问题会提示,一直会走更新流程
        if (isError)
        {
            // Only error messages are handled; Retry calls Continue on the same manager, so the
            // update flow keeps running.
            SystemMessage.Instance.Set_SureButtonName("重试");
            SystemMessage.Instance.SetMessage("更新错误", "更新出现错误请检查网络并重试", string.Empty, ContinueUpdate);
        }
    }
    // 下载Apk成功后通知上层安装
    public void OnNoticeInstallApk(string apkPath)
    {
        // The update service is stopped before installing the downloaded package.
        PlayerPrefs.SetInt("Update", 1);
        exitUpdate = true;
        InstallApk(apkPath);
        Tips.text = "下载成功开始安装";
    }
    //	Apk 和 Source 均已经更新
    public void OnNoticeUpdateSuccess()
    {
        // Ends the update pass; the waiting coroutine then moves on.
        exitUpdate = true;
        Tips.text = string.Empty;
    }
    // 第一次解压成功
    public void OnNoticeFirstExtractSuccess()
    {

    }
    // 更新热更新源，下次运行时生效
    public void OnNoticeChangeSourceVersion(string newVersionStr)
    {
        // Stores the new source version string under HotUpdate.
        PlayerPrefs.SetString("HotUpdate", newVersionStr);
        Tips.text = string.Empty;
    }
    #endregion
}
