/*
 * Holds one controller per interface type for a device. Create must be called first, because
 * Register passes the stored Device to each controller before adding it. The dictionary key is the
 * interface type argument, not the controller's concrete type, and enumeration yields the
 * registered controllers.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Panther.Core.Devices.Controllers
{
    public class ControllerManager : IEnumerable<IController>
    {
        private Dictionary<Type, IController> _controllers = new Dictionary<Type, IController>();

        public DeviceController Device { get; private set; }

        public Dictionary<Type, IController> Controllers
        {
            get => _controllers;
            set => _controllers = value;
        }

        public void Create(DeviceController device)
        {
            Device = device;
        }

        public void Register<TInterface>(IController c) where TInterface : IController
        {
            c.Registered(Device);
            // Registering the same interface twice throws from Dictionary.Add, after the
            // controller has already been given the device.
            Controllers.Add(typeof(TInterface), c);
        }

        public void Unregister<TInterface>()where TInterface : IController
        {
            if (Controllers.ContainsKey(typeof(TInterface)))
                Controllers[typeof(TInterface)].Unregistered();
            Controllers.Remove(typeof(TInterface));
        }

        /// <summary>
        /// Returns default (null) for an unregistered interface. The indexer below instead throws
        /// KeyNotFoundException for a missing key.
        /// </summary>
        public T Get<T>()where T : IController
        {
            if (Controllers.ContainsKey(typeof(T)))
                return (T)Controllers[typeof(T)];
            return default(T);
        }

        public IEnumerator<IController> GetEnumerator()
        {
            return Controllers.Values.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return Controllers.Values.GetEnumerator();
        }

        public IController this[Type key] => Controllers[key];
    }
}
