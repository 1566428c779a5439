// Stand-in for the GCloud SDK: the types the game's own declarations name, and the SDK start-up
// (IGCloud.Instance.Initialize) that does nothing here.
namespace GCloud
{
    public interface IServiceBase
    {
    }

    public enum Result
    {
        Success = 0,
        Error = 1,
    }

    public class AccountInfo
    {
    }

    public class ApolloBufferBase
    {
    }

    public class ActionBufferBase : ApolloBufferBase
    {
    }

    public class ConnectedInfo : ApolloBufferBase
    {
    }

    public delegate void RefreshAccessTokenHandler(Result result, AccountInfo accountInfo);

    public class InitializeInfo
    {
        public long gameId;
        public string gameKey;

        public InitializeInfo(long gameId, string gameKey)
        {
            this.gameId = gameId;
            this.gameKey = gameKey;
        }
    }

    public class IGCloud
    {
        public static readonly IGCloud Instance = new IGCloud();

        public Result Initialize(InitializeInfo info)
        {
            return Result.Success;
        }
    }
}
