// Stand-in for Microsoft.Xaml.Behaviors (Microsoft.Xaml.Behaviors.Wpf, not served here): Behavior and Behavior<T>.
using System.Windows;
using System.Windows.Media.Animation;

namespace Microsoft.Xaml.Behaviors
{
    /// <summary>
    /// A piece of behaviour attached to one element. It is a Freezable so that, held in the element's
    /// <see cref="BehaviorCollection"/>, its own bindings (DataContext, ElementName) resolve through the element.
    /// </summary>
    public abstract class Behavior : Animatable
    {
        private readonly Type _associatedType;

        protected Behavior(Type associatedType)
        {
            _associatedType = associatedType;
        }

        public DependencyObject AssociatedObject { get; private set; }

        public void Attach(DependencyObject dependencyObject)
        {
            if (dependencyObject == AssociatedObject)
            {
                return;
            }
            if (AssociatedObject != null)
            {
                throw new InvalidOperationException("A behavior can be attached to one element only.");
            }
            if (dependencyObject != null && !_associatedType.IsInstanceOfType(dependencyObject))
            {
                throw new InvalidOperationException($"{GetType().Name} attaches to {_associatedType.Name}, not to {dependencyObject.GetType().Name}.");
            }
            WritePreamble();
            AssociatedObject = dependencyObject;
            WritePostscript();
            // The library raises AssociatedObjectChanged before OnAttached; this stub has no such
            // event.
            OnAttached();
        }

        public void Detach()
        {
            if (AssociatedObject == null)
            {
                return;
            }
            OnDetaching();
            WritePreamble();
            AssociatedObject = null;
            // The library raises AssociatedObjectChanged here too; this stub does not.
            WritePostscript();
        }

        protected virtual void OnAttached()
        {
        }

        protected virtual void OnDetaching()
        {
        }

        protected override Freezable CreateInstanceCore()
        {
            return (Freezable)Activator.CreateInstance(GetType());
        }
    }

    public abstract class Behavior<T> : Behavior where T : DependencyObject
    {
        protected Behavior() : base(typeof(T))
        {
        }

        public new T AssociatedObject => (T)base.AssociatedObject;
    }
}
