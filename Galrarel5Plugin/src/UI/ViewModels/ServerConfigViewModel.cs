/*
 * Exposes one server model's fields for binding and writes every edit straight into that model.
 * Each editable setter acts only when the value differs, and then marks the model changed and
 * raises the property event. GetDeviceConfig returns the model's XML with that changed flag, so
 * the caller can tell whether anything was edited. TestConnection logs in on a background thread
 * and reports the outcome through TestResult. Validate is never called by the setters, so invalid
 * values are held until the caller checks them.
 */
namespace Galrarel5Plugin.UI.ViewModels
{
    using System.ComponentModel;
    using System.Windows.Input;
    using System.Xml.Linq;
    using Galrarel5Plugin.Enums;
    using Galrarel5Plugin.Models;
    using PluginSupport.Commands;
    using PluginSupport.ViewModels;

    /// <summary>
    /// Edits a video server's configuration: host or IP, port, user name and password, and tests
    /// the connection with them.
    /// </summary>
    public class ServerConfigViewModel : NotifyPropertyChangedBase
    {
        /// <summary>
        /// The single model that every property reads and writes and that GetDeviceConfig
        /// serializes.
        /// </summary>
        private readonly ServerModel _serverModel;

        /// <summary>
        /// With no configuration a new server is edited.
        /// </summary>
        public ServerConfigViewModel(XDocument serverXml)
        {
            if (serverXml != null)
            {
                _serverModel = ServerModel.Parse(serverXml.Root);
            }
            else
            {
                _serverModel = new ServerModel(true);
                _serverModel.ControlCenter = Galrarel5Video.ControlCenter;
            }
            TestConnectionCommand = new RelayCommand<object>(parameter => TestConnection());
        }

        public string HostOrIP
        {
            get { return _serverModel.HostOrIP; }
            set
            {
                if (_serverModel.HostOrIP != value)
                {
                    _serverModel.HostOrIP = value;
                    // The address resolved from the old host no longer applies.
                    _serverModel.IPfromHost = null;
                    Changed("HostOrIP");
                }
            }
        }

        public string Port
        {
            get { return _serverModel.Port; }
            set
            {
                if (_serverModel.Port != value)
                {
                    _serverModel.Port = value;
                    Changed("Port");
                }
            }
        }

        public string UserName
        {
            get { return _serverModel.UserName; }
            set
            {
                if (_serverModel.UserName != value)
                {
                    _serverModel.UserName = value;
                    Changed("UserName");
                }
            }
        }

        public string Password
        {
            get { return _serverModel.Password; }
            set
            {
                if (_serverModel.Password != value)
                {
                    _serverModel.Password = value;
                    Changed("Password");
                }
            }
        }

        public string TestResult
        {
            get { return _serverModel.TestResult; }
            // TestResult is stored on the model but does not go through Changed, so a test alone
            // leaves IsChanged, and so refreshNeed, as it was.
            private set
            {
                _serverModel.TestResult = value;
                OnPropertyChanged("TestResult");
            }
        }

        public ICommand TestConnectionCommand { get; private set; }

        /// <summary>
        /// The host must be given and the port must be a number from 1 to 65535.
        /// </summary>
        public bool Validate(out string errorMessage)
        {
            ushort port;
            errorMessage = string.Empty;
            if (string.IsNullOrWhiteSpace(HostOrIP))
            {
                errorMessage = "Enter the host name or IP address of the server.";
            }
            else if (!ushort.TryParse(Port, out port) || port == 0)
            {
                errorMessage = "The port must be a number from 1 to 65535.";
            }
            // An empty message means valid, so the host check takes precedence and only one
            // message is returned.
            return errorMessage.Length == 0;
        }

        public XDocument GetDeviceConfig(out bool refreshNeed)
        {
            // True once any of HostOrIP, Port, UserName or Password was set to a different value.
            refreshNeed = _serverModel.IsChanged;
            return _serverModel.ToXmlDocument();
        }

        /// <summary>
        /// Logs in to the server off the UI thread, since a server that does not answer takes
        /// seconds, and shows the outcome in TestResult.
        /// </summary>
        public void TestConnection()
        {
            TestResult = "Testing...";
            var worker = new BackgroundWorker();
            worker.DoWork += (sender, e) => e.Result = new Galrarel5ApiWrapper().TestLogin(_serverModel, _serverModel.IsNew);
            // A throwing TestLogin leaves its exception in e.Error, and reading e.Result would
            // then rethrow, so the short-circuit checks Error first and reports failure.
            worker.RunWorkerCompleted += (sender, e) =>
                TestResult = e.Error == null && (ResultCode)e.Result == ResultCode.ResultCode_Success
                    ? "Connection succeeded."
                    : "Connection failed.";
            worker.RunWorkerAsync();
        }

        private void Changed(string propertyName)
        {
            // The flag is set before the event is raised, so handlers already see the model as
            // changed.
            _serverModel.IsChanged = true;
            OnPropertyChanged(propertyName);
        }
    }
}
