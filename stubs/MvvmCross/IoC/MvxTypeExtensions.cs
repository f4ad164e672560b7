// Stand-in for MvvmCross (not served here): the type-filtering extensions used to list creatable types.
using System.Reflection;

namespace MvvmCross.IoC
{
    public static class MvxTypeExtensions
    {
        /// <summary>
        /// Here a type that fails to load makes GetTypes throw for the whole assembly; MvvmCross
        /// skips such types instead.
        /// </summary>
        public static IEnumerable<Type> CreatableTypes(this Assembly assembly) =>
            assembly.GetTypes().Where(t => !t.IsAbstract && !t.IsInterface && !t.ContainsGenericParameters
                                           && t.GetConstructors(BindingFlags.Instance | BindingFlags.Public).Length > 0);

        public static IEnumerable<Type> Inherits<TBase>(this IEnumerable<Type> types) =>
            types.Where(t => typeof(TBase).IsAssignableFrom(t));

        public static IEnumerable<Type> DoesNotImplement<TInterface>(this IEnumerable<Type> types) =>
            types.Where(t => !typeof(TInterface).IsAssignableFrom(t));

        public static IEnumerable<Type> Except(this IEnumerable<Type> types, params Type[] excluded) =>
            types.Where(t => !excluded.Contains(t));
    }
}
