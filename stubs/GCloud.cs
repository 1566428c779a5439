// Stand-in for the GCloud SDK: the types the game's own declarations name; no code calls them.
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
}
