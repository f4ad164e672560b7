// Stand-in for MvvmCross (not served by the package registry here): the IoC container interface.
namespace MvvmCross.IoC
{
    public interface IMvxIoCProvider
    {
        bool CanResolve<T>() where T : class;
        bool CanResolve(Type type);
        T Resolve<T>() where T : class;
        object Resolve(Type type);
        bool TryResolve<T>(out T resolved) where T : class;
        bool TryResolve(Type type, out object resolved);
        void RegisterSingleton<TInterface>(TInterface theObject) where TInterface : class;
        void RegisterType<TFrom, TTo>() where TFrom : class where TTo : class, TFrom;
        TInterface ConstructAndRegisterSingleton<TInterface, TType>() where TInterface : class where TType : class, TInterface;
        T IoCConstruct<T>() where T : class;
        object IoCConstruct(Type type);
    }
}
