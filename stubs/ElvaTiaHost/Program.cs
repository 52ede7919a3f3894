// Stands in for the host program: the start. It sets the UI culture from the settings, composes MEF
// over the plug-in's assemblies with the host's output pane, points CommonServiceLocator at that
// composition and shows the main window.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows;
using System.Xml.Linq;
using CommonServiceLocator;
using ElvaTia.Model;

namespace ElvaTiaHost
{
    public static class Program
    {
        [STAThread]
        public static void Main(string[] args)
        {
            // The plug-in and the dialogs read Config\GlobalConfig.xml relative to the working directory.
            Directory.SetCurrentDirectory(AppDomain.CurrentDomain.BaseDirectory);
            var language = XDocument.Load(Path.Combine("Config", "GlobalConfig.xml")).Root.Element("language").Value;
            CultureInfo.DefaultThreadCurrentUICulture = CultureInfo.CurrentUICulture = new CultureInfo(language);

            var output = new OutputPane();
            var container = new CompositionContainer(new DirectoryCatalog(AppDomain.CurrentDomain.BaseDirectory, "ElvaTia.Extends.*.dll"));
            container.ComposeExportedValue<IOutputMessage>(output);
            var locator = new MefServiceLocator(container);
            ServiceLocator.SetLocatorProvider(() => locator);

            // An address on the command line, e.g. 127.0.0.1, is where the scan dialog sends its frames.
            new Application().Run(new MainWindow(container, output, args.FirstOrDefault()));
        }
    }

    /// <summary>
    /// CommonServiceLocator over the MEF container; a contract with no export gives null.
    /// </summary>
    public class MefServiceLocator : ServiceLocatorImplBase
    {
        private readonly CompositionContainer _container;

        public MefServiceLocator(CompositionContainer container)
        {
            _container = container;
        }

        protected override object DoGetInstance(Type serviceType, string key)
        {
            return _container.GetExports(serviceType, null, key).Select(e => e.Value).FirstOrDefault();
        }

        protected override IEnumerable<object> DoGetAllInstances(Type serviceType)
        {
            return _container.GetExports(serviceType, null, null).Select(e => e.Value);
        }

        /// <summary>
        /// Keeps the cause, e.g. the refusal of the encrypted GSD profile, in the message shown.
        /// </summary>
        protected override string FormatActivationExceptionMessage(Exception actualException, Type serviceType, string key)
        {
            return actualException.Message;
        }
    }

    /// <summary>
    /// The output pane: each message with its time, level and source.
    /// </summary>
    public class OutputPane : IOutputMessage
    {
        public ObservableCollection<string> Lines { get; } = new ObservableCollection<string>();

        private void Add(string level, object source, string message)
        {
            string name = source is INodeItem node ? node.DisplayName : Convert.ToString(source);
            Lines.Add(string.Format("{0:HH:mm:ss} [{1}] {2}: {3}", DateTime.Now, level, name, message));
        }

        public void DebugMessage(object source, string message) { Add("Debug", source, message); }
        public void InfoMessage(object source, string message) { Add("Info", source, message); }
        public void WarningMessage(object source, string message) { Add("Warning", source, message); }
        public void ErrorMessage(object source, string message) { Add("Error", source, message); }
    }
}
