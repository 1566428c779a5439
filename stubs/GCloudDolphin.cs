// Stand-in for the GCloud Dolphin update SDK (GCloud.Dolphin): the data interface the game implements and
// the update manager, which calls no network. It compares the data interface's current program or source
// version with the newest one a host sets on DolphinFactory (default: the current one), reports progress,
// then the new-version notice; after Continue a program update ends in the install notice, a source
// update in the source-version change and the success notice. The game drives it each frame.
using System.IO;

namespace GCloud.Dolphin
{
    public interface DolphinDateInterface
    {
        string GetUpdateTempPath();
        string GetUpdateSourceSavePath();
        string GetUpdateApolloPath();
        string GetUserDateString();
        string GetCurrentSourceVersion();
        string GetCurrentProgramVersion();
    }

    public interface DolphinCallBackInterface
    {
        void OnNoticeNewVersionInfo(NewVersionInfo info);
        void OnUpdateProgressInfo(string msg, uint nowSize, uint totalSize, bool isDownloading);
        void OnUpdateMessageBoxInfo(string msg, MessageBoxType msgBoxType, bool isError, uint errorCode);
        void OnNoticeInstallApk(string apkPath);
        void OnNoticeUpdateSuccess();
        void OnNoticeFirstExtractSuccess();
        void OnNoticeChangeSourceVersion(string newVersionStr);
    }

    public interface DolphinMgrInterface
    {
        void InitUpdateMgr(UpdateInitInfo info, bool value, StringInitType stringType);
        void StartUpdateService();
        void DriveUpdateService();
        void StopUpdateService();
        void Continue();
    }

    public enum UpdateInitType
    {
        UpdateInitType_OnlyProgram,
        UpdateInitType_OnlySource,
    }

    public enum UpdateType
    {
        UpdateType_Program,
        UpdateType_Source,
    }

    public enum MessageBoxType
    {
        MessageBoxType_Confirm,
    }

    public enum StringInitType
    {
        Chinese,
        English,
    }

    public class UpdateInitInfo
    {
        public UpdateInitType updateInitType;
        public string gameUpdateUrl;
        public string updateChannelId;
        public bool grayUpdate;
    }

    public class NewVersionInfo
    {
        public bool isCurrentNewest;
        public UpdateType updateType;
        public string versionStr;
    }

    public class DolphinFactory
    {
        // Hosts: the newest versions on the update server; null: the current one is the newest.
        public static string newestProgramVersion;
        public static string newestSourceVersion;

        public DolphinMgrInterface CreateDolphinMgr(DolphinCallBackInterface callback, DolphinDateInterface data)
        {
            return new DolphinMgr(callback, data);
        }
    }

    class DolphinMgr : DolphinMgrInterface
    {
        readonly DolphinCallBackInterface m_Callback;
        readonly DolphinDateInterface m_Data;
        UpdateInitInfo m_Info;
        NewVersionInfo m_Version;
        int m_Step; // 0 stopped, 1 checking, 2 waiting for Continue, 3 updating, 4 done

        internal DolphinMgr(DolphinCallBackInterface callback, DolphinDateInterface data)
        {
            m_Callback = callback;
            m_Data = data;
        }

        public void InitUpdateMgr(UpdateInitInfo info, bool value, StringInitType stringType)
        {
            m_Info = info;
        }

        public void StartUpdateService()
        {
            m_Step = 1;
        }

        public void StopUpdateService()
        {
            m_Step = 0;
        }

        public void Continue()
        {
            if (m_Step == 2)
            {
                m_Step = 3;
            }
        }

        public void DriveUpdateService()
        {
            bool program = m_Info.updateInitType == UpdateInitType.UpdateInitType_OnlyProgram;
            if (m_Step == 1)
            {
                string current = program ? m_Data.GetCurrentProgramVersion() : m_Data.GetCurrentSourceVersion();
                string newest = (program ? DolphinFactory.newestProgramVersion : DolphinFactory.newestSourceVersion) ?? current;
                m_Version = new NewVersionInfo { isCurrentNewest = newest == current, updateType = program ? UpdateType.UpdateType_Program : UpdateType.UpdateType_Source, versionStr = newest };
                m_Step = 2;
                m_Callback.OnUpdateProgressInfo("正在检查版本", 0, 0, false);
                m_Callback.OnNoticeNewVersionInfo(m_Version);
            }
            else if (m_Step == 3)
            {
                m_Step = 4;
                m_Callback.OnUpdateProgressInfo("正在下载更新", 1, 1, true);
                if (program)
                {
                    m_Callback.OnNoticeInstallApk(Path.Combine(m_Data.GetUpdateTempPath(), m_Version.versionStr + ".apk"));
                }
                else
                {
                    m_Callback.OnNoticeChangeSourceVersion(m_Version.versionStr);
                    m_Callback.OnNoticeUpdateSuccess();
                }
            }
        }
    }
}
