/*
 * Generic provider returning a T on each Provide call.
 */
namespace Assets.Scripts.Injection
{
    public interface IProvider<T>
    {
        T Provide();
    }
}
