/*
 * Static factory that builds objects through a replaceable IObjectCreator and then initialises
 * them from an optional init object. After construction, ProcessInitObject looks for a public
 * instance method named Create on the new object. If there is one, it is invoked with arguments
 * taken from the init object; otherwise the init object's public properties are copied onto the
 * new object. The CreateAndStart overloads follow the same path and then call Start, so Start
 * always runs after the Create method or the property copy has been applied.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using MvvmCross.Exceptions;
using MvvmCross.ViewModels;

namespace Panther.Core.Providers
{
    // We can't use Mvx.IocProvider to resolve child instances that take parameters because of the regeistered type.
    // So implemented our own Injections
    public class ObjectCreator
    {
        /// <summary>
        /// Every Create overload goes through this instance, so assigning another IObjectCreator
        /// changes how all objects are constructed, while the Create-method and property
        /// initialisation stays the same.
        /// </summary>
        public static IObjectCreator Creator { get; set; }

        /// <summary>
        /// Name of the instance method that InvokeCreated looks for on each new object.
        /// </summary>
        public static readonly string CreateMethod = "Create";

        static ObjectCreator()
        {
            Creator = new MvxObjectCreator();
        }

        [DebuggerStepThrough]
        public static object Create(Type type, object initObject = null)
        {
            object createdObject = Creator.Create(type);

            ProcessInitObject(initObject, createdObject);

            return createdObject;
        }

        [DebuggerStepThrough]
        public static T Create<T>(object initObject = null) where T : class
        {
            T createdObject = Creator.Create<T>();

            ProcessInitObject(initObject, createdObject);

            return createdObject;
        }

        /// <summary>
        /// Creates an object whose Create method takes the given arguments in order.
        /// </summary>
        [DebuggerStepThrough]
        public static T Create<T>(object arg1, object arg2, params object[] args) where T : class
        {
            // Two arguments are required so that a single argument binds to the initObject
            // overload instead; for example, Create<T>(a, b, c) packs [a, b, c] and passes them to
            // Create in that order.
            return Create<T>(new PositionalArguments(new[] { arg1, arg2 }.Concat(args).ToArray()));
        }

        [DebuggerStepThrough]
        public static T CreateAndStart<T>(object arg1, object arg2, params object[] args) where T : class, IMvxViewModel
        {
            T createdObject = Create<T>(arg1, arg2, args);
            createdObject.Start();
            return createdObject;
        }

        [DebuggerStepThrough]
        public static object CreateAndStart(Type type, object initObject = null)
        {
            // The object is already built and initialised before the type check, so for a
            // non-view-model type the ArgumentException comes after construction.
            if (!(Create(type, initObject) is IMvxViewModel createdObject))
                throw new ArgumentException("Type is not implementing IMvxViewModel", nameof(type));

            createdObject.Start();
            return createdObject;
        }

        [DebuggerStepThrough]
        public static T CreateAndStart<T>(object initObject = null) where T : class, IMvxViewModel
        {
            T createdObject = Create<T>(initObject);
            createdObject.Start();
            return createdObject;
        }

        [DebuggerStepThrough]
        private static void ProcessInitObject(object initObject, object obj)
        {
            //if you have a Create method you can add extra parameters and control the construction
            if (InvokeCreated(initObject, obj))
                return;

            //... otherwise the type must just have properties which are set
            if (initObject != null)
                SetProperties(initObject, obj);
        }

        [DebuggerStepThrough]
        private static bool InvokeCreated(object initObject, object obj)
        {
            // The first public, non-abstract instance method named Create is taken, inherited ones
            // included; when there are overloads, the choice follows GetMethods order, which is
            // not guaranteed.
            var createParameterlessMethod = obj.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public |
                                                                     BindingFlags.FlattenHierarchy)
                .Where(m => m.Name == CreateMethod)
                .Where(m => m.IsAbstract == false)
                .FirstOrDefault();
            
            // With no Create method this returns false, and the caller falls back to copying
            // properties.
            if (createParameterlessMethod == null)
                return false;

            List<object> arguments = new List<object>();

            var methodParameterTypes = createParameterlessMethod.GetParameters().Select(p => p.ParameterType).ToArray();

            // Arguments given in order: several values, a tuple of them, or the one value the
            // Create method takes.
            if (initObject is PositionalArguments positional)
            {
                // Positional values are passed unchanged and without a count check, so a mismatch
                // with the parameter list fails in Invoke.
                arguments.AddRange(positional.Values);
            }
            else if (initObject is ITuple tuple && tuple.Length == methodParameterTypes.Length)
            {
                // A tuple is spread only when its length equals the parameter count; for example,
                // (5, "a") fills Create(int, string).
                for (int i = 0; i < tuple.Length; i++)
                    arguments.Add(tuple[i]);
            }
            else if (initObject != null && methodParameterTypes.Length == 1 && methodParameterTypes[0].IsInstanceOfType(initObject))
            {
                // A single-parameter Create receives the init object itself whenever that object
                // fits the parameter type, before any property mapping is tried.
                arguments.Add(initObject);
            }
            else if (initObject != null)
            {
                var type = initObject.GetType();
                var methodParameters = createParameterlessMethod.GetParameters();

                var typeProperties = type.GetProperties(BindingFlags.Instance | BindingFlags.Public |
                                                    BindingFlags.FlattenHierarchy);

                foreach (var methodParameter in methodParameters)
                {
                    // Parameters are matched to properties by name, ignoring case, so parameter
                    // "width" reads property "Width"; argument order follows the parameters, not
                    // the properties.
                    var typeProperty = typeProperties.FirstOrDefault(pi =>
                        pi.Name.Equals(methodParameter.Name, StringComparison.OrdinalIgnoreCase));

                    if (typeProperty == null)
                    {
                        throw new ArgumentException($"Can not find property to map to argument", methodParameter.Name);
                    }

                    var typeValue = typeProperty.GetValue(initObject);
                    arguments.Add(typeValue);
                }
            }

            // With a null init object none of the branches above runs, so Create is invoked with
            // no arguments.
            createParameterlessMethod.Invoke(obj, arguments.ToArray());
            return true;
        }

        /// <summary>
        /// Copies every public property of initObject onto the same-named property of obj, names
        /// matched ignoring case as the Create arguments are; a property missing on obj throws.
        /// </summary>
        [DebuggerStepThrough]
        private static void SetProperties(object initObject, object obj)
        {
            var type = initObject.GetType();
            var objType = obj.GetType();
            var typeProperties = type.GetProperties();

            foreach (var typeProperty in typeProperties)
            {
                var objTypeProperty = objType.GetProperty(typeProperty.Name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);

                if (objTypeProperty == null)
                {
                    throw new ArgumentException("Can not find property", typeProperty.Name);
                }

                var typeValue = typeProperty.GetValue(initObject);
                if (typeValue != null && !objTypeProperty.PropertyType.IsAssignableFrom(typeValue.GetType()))
                {
                    // Convert.ChangeType bridges values of a different type; for example, an int 5
                    // becomes 5.0 for a double property, while null values are assigned as they
                    // are.
                    typeValue = Convert.ChangeType(typeValue, objTypeProperty.PropertyType);
                }

                objTypeProperty.SetValue(obj, typeValue);
            }
        }

        /// <summary>
        /// Wraps an ordered argument list so InvokeCreated passes it straight to Create, instead of
        /// treating it as one object whose properties are mapped.
        /// </summary>
        private sealed record PositionalArguments(object[] Values);
    }
}
