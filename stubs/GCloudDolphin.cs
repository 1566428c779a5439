// Stand-in for the GCloud Dolphin update SDK (GCloud.Dolphin): the data interface the game implements.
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
}
