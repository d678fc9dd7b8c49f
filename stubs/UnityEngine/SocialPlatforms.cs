// Stand-in for UnityEngine.SocialPlatforms: the files only import the namespace; its user type is declared so the namespace exists.
namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
    }
}
