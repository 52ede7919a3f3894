/*
 * The assembly attribute makes tests run one at a time, since the locator and the UI culture are
 * process-wide. Use installs a locator over the objects a test passes in. A lookup by type returns
 * a matching object and ignores the key, and a later Use replaces the earlier locator. TestOutput
 * stores each message prefixed with its level.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CommonServiceLocator;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ElvaTia.Tests
{
    /// <summary>
    /// The service locator the host would set up, over the services a test hands it.
    /// </summary>
    public class TestLocator : ServiceLocatorImplBase
    {
        private readonly object[] _services;

        private TestLocator(object[] services)
        {
            _services = services;
        }

        public static void Use(params object[] services)
        {
            var locator = new TestLocator(services);
            ServiceLocator.SetLocatorProvider(() => locator);
        }

        protected override object DoGetInstance(Type serviceType, string key)
        {
            // The first object of a matching type wins. First throws if none matches.
            return _services.First(serviceType.IsInstanceOfType);
        }

        protected override IEnumerable<object> DoGetAllInstances(Type serviceType)
        {
            return _services.Where(serviceType.IsInstanceOfType);
        }
    }

    /// <summary>
    /// An output pane that keeps what it is sent.
    /// </summary>
    public class TestOutput : Model.IOutputMessage
    {
        public List<string> Messages { get; } = new List<string>();

        public void DebugMessage(object source, string message) { Messages.Add("Debug " + message); }
        public void InfoMessage(object source, string message) { Messages.Add("Info " + message); }
        public void WarningMessage(object source, string message) { Messages.Add("Warning " + message); }
        public void ErrorMessage(object source, string message) { Messages.Add("Error " + message); }
    }
}
