using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.NetworkInformation;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using System.ComponentModel;
using System.Windows.Markup;
using Galrarel5Plugin.Actions;
using Galrarel5Plugin.Enums;
using Galrarel5Plugin.Models;
using Galrarel5Plugin.UI;
using Galrarel5Plugin.UI.ViewModels;
using Galrarel5Plugin.UI.Views;
using PluginSupport;
using PluginSupport.Enums;
using PluginSupport.PluginVariables;
using System.IO;
using Galrarel5Plugin.Licensing;
using System.AddIn;
using PluginViews;
using System.Diagnostics;
using System.Drawing;
using NLog;
using TorreVio;

namespace Galrarel5Plugin
{
    [AddIn("Galrarel 5 Video Server Plugin", Version = "1.0b", Description = "This plugin provides support of Galrarel 5 Video server connections in PremiSys", Publisher = "TelmeVan")]
    public class Galrarel5Video: PremisysDeviceViewBaseB
    {
        #region Constants
        private const string LicenseFileName = "Galrarel5.lf";

        internal const int Galrarel5VideoServerNamespaceId = 1154;
        internal const int Galrarel5VideoCameraNamespaceId = 1155;

        private const int PingTimeout = 5000;
        #endregion

        #region Private Fields
        private static Logger _log = LogManager.CreateNullLogger();

        private readonly Dictionary<short, FrameworkElement> _deviceUiMap = new Dictionary<short, FrameworkElement>();
        private readonly Dictionary<Guid, FrameworkElement> _deviceActionMap =
            new Dictionary<Guid, FrameworkElement>();

        private VideoLicenseFile _licenseFile;
        private DisplayVideoClipConfig _displayClipControl;
        private GotoPresetConfigViewModel _gotoPresetConfigViewModel;
        private GotoPresetConfig _gotoPresetControl;

        /// <summary>
        /// The host object is used to interface with the Premisys core
        /// </summary>
        private HostObject _host;
        private static SdkInitParams initParams;
        private static GalrarelSdk m_sdk;
        private static IGalrarelControlCenter m_controlCenter;

        #endregion

        #region Public Properties
        public static Logger Log
        {
            get { return _log; }
        }

        public static IGalrarelControlCenter ControlCenter
        {
            get { return m_controlCenter; }
        }
        #endregion
        #region Public Events
        public override event EventHandler<StateChangedEventArgs> StateChanged;
        #endregion

        #region Public Methods
        public override void Initialize(HostObject hostObj)
        {
            Trace.TraceInformation("Galrarel5: Initialize");
            InitSdk();
            _host = hostObj;
        }
        public void InitSdk()
        {
            // The SDK is started for major version 5, minor 0, with NVR auto-discovery and service
            // mode both off.
            initParams = new SdkInitParams(5, 0);
            initParams.AutoDiscoverNvrs = false;
            initParams.ServiceMode = false;
            m_sdk = new GalrarelSdk();
            // Reset before the file check so a repeated InitSdk never leaves a control center from
            // an earlier SDK instance in place.
            m_controlCenter = null;
            // The control center is only created when this DirectX file exists in the system
            // folder; otherwise ControlCenter stays null and every caller of it must handle null.
            if (File.Exists(Environment.GetFolderPath(Environment.SpecialFolder.System) + @"\d3dx9_34.dll"))
            {
                m_controlCenter = m_sdk.CreateInstance(initParams);
            }

        }

        /// <summary>
        /// Returns the specification for the plugin in xml format.
        /// This configuration specifies how the plugin supports multiple device types, device and action parameters, licensing,etc.
        /// </summary>
        public override XDocument PluginSpecification
        {
            get
            {
                Trace.TraceInformation("Galrarel5: PluginSpecification get");
                var xml = XDocument.Parse(Properties.Resources.PluginSpecs);

                // These values are read on every access, so the returned specification reflects
                // the current licensing state each time it is fetched.
                bool trialMode = IsInTrialMode;
                int allowed = GetTotalLicenseCount();
                int trialPeriod = GetTrialPeriod();

                // The embedded specification is expected to contain a license element; if it does
                // not, FirstOrDefault returns null and the Add calls throw.
                var el = xml.Descendants("license").FirstOrDefault();
                el.Add(new XElement("trialmode", trialMode));
                el.Add(new XElement("allowed", allowed));
                el.Add(new XElement("trialPeriod", trialPeriod));

                return xml;
            }
        }

        /// <summary>
        ///  Validates the Action Configuration in XML format.
        ///  Returns a flag indicating if the Configuration is valid or not and outputs an error message in case of an invalid Configuration
        /// </summary>
        /// <param name="actionId">Action ID</param>
        /// <param name="xmlActionConfiguration">Action Configuration in XML format</param>
        /// <param name="errorMessage">parameter used to output the validation message</param>
        /// <returns></returns>
        public override bool ValidateActionConfiguration(short actionId, XDocument xmlActionConfiguration, out string errorMessage)
        {
            Trace.TraceInformation("Galrarel5: ValidateActionConfiguration");
            errorMessage = string.Empty;
            return true;
        }

        /// <summary>
        /// Validates the Device Configuration in XML format.
        /// Returns a flag indicating if the Configuration is valid or not and outputs an error message in case of an invalid Configuration
        /// </summary>
        /// <param name="deviceNamespaceId">Device Namespace ID</param>
        /// <param name="xmlDeviceConfiguration">Device Configuration in XML format</param>
        /// <param name="errorMessage">parameter used to output the validation message</param>
        /// <returns></returns>
        public override bool ValidateDeviceConfiguration(short deviceNamespaceId, XDocument xmlDeviceConfiguration, out string errorMessage)
        {
            Trace.TraceInformation("Galrarel5: ValidateDeviceConfiguration");
            var status = true; errorMessage = string.Empty;

            if (xmlDeviceConfiguration != null)
            {
                // A null configuration is accepted as valid; a camera document is checked against
                // the camera model and any other against the server model.
                CameraModel camera;
                status = deviceNamespaceId == Galrarel5VideoCameraNamespaceId
                    ? CameraModel.TryParse(xmlDeviceConfiguration, out camera)
                    : ServerModel.Validate(xmlDeviceConfiguration.Root, out errorMessage);
            }

            return status;
        }

        /// <summary>
        /// Executes the Action specified by the client.
        /// </summary>
        /// <param name="actionId">Action ID</param>
        /// <param name="pluginVariables">dictionary containing plugin variable names and values</param>
        /// <param name="xmlDeviceSpec">specification of device for which the action is being executed</param>
        /// <param name="xmlActionConfiguration">acton configuration in XML format</param>
        /// <param name="errorMessage">parameter used to output any error message</param>
        /// <returns>A key value pair of action guid and FrameworkElement if the action has UI</returns>
        /// <remarks>The Framework Element should implement IDisposable and will be disposed when the host is finished with it</remarks>
        public override KeyValuePair<Guid, FrameworkElement>? ExecuteAction(short actionId, Dictionary<string, string> pluginVariables, XDocument xmlDeviceSpec, XDocument xmlActionConfiguration, out string errorMessage)
        {
            Trace.TraceInformation("Galrarel5: ExecuteAction " + actionId);

            errorMessage = string.Empty;

            FrameworkElement control = null;

            switch ((VideoAction)actionId)
            {
                case VideoAction.DisplayLiveVideo:
                    control = DisplayLiveVideo(xmlDeviceSpec);
                    break;
                case VideoAction.DisplayVideoClip:
                    Log.Info("Galrarel5.ExecuteAction - start display video clip.");
                    control = DisplayVideoClip(xmlDeviceSpec, xmlActionConfiguration, pluginVariables);
                    break;
                case VideoAction.CreateVideoClip:
                    CreateVideoClip(xmlDeviceSpec);
                    break;
                case VideoAction.GotoPreset:
                    GotoPreset(xmlDeviceSpec, xmlActionConfiguration);
                    break;
                // When hosted by the service there is no desktop to show video on, so this action
                // only records a clip; in a client it only shows live video.
                case VideoAction.DisplayLiveVideoAndCreateVideoClip:
                    if (IsHostedByService)
                    {
                        CreateVideoClip(xmlDeviceSpec);
                    }
                    else
                    {
                        control = DisplayLiveVideo(xmlDeviceSpec);
                    }
                    break;
                default:
                    break;
            }

            // Only an action with UI gets a map entry, under a fresh Guid, until DisposeAction
            // removes it; one with no control (null) has nothing to dispose.
            KeyValuePair<Guid, FrameworkElement>? resultObject =
                new KeyValuePair<Guid, FrameworkElement>(Guid.NewGuid(), control);
            // Guid.NewGuid makes a duplicate key here practically impossible, so Add is used
            // without a ContainsKey check.
            if (control != null)
                _deviceActionMap.Add(resultObject.Value.Key, resultObject.Value.Value);
            return resultObject;
        }

        /// <summary>
        /// Retrieves the icon for the specified Device Namespace
        /// </summary>
        /// <param name="iconId">Device Namespace ID</param>
        /// <returns>A Bitmap image to display as the icon</returns>
        /// <remarks>The use of a Bitmap image will ensure the native dimensions of the image are maintained</remarks>
        public override Bitmap RetrieveIconImage(short iconId)
        {
            Trace.TraceInformation("Galrarel5: RetrieveIconImage");

            Bitmap bmp = null;
            switch (iconId)
            {
                case Galrarel5VideoServerNamespaceId:
                    bmp = Properties.Resources.video_track_48;
                    break;
                case Galrarel5VideoCameraNamespaceId:
                    bmp = Properties.Resources.single_cam_48;
                    break;
                default:
                    break;
            }
            return bmp;
        }

        /// <summary>
        /// Retrieves an icon for devices that support antipassback (if any)
        /// </summary>
        /// <param name="deviceNamespaceId">Device Namespace ID</param>
        /// <returns>Bitmap image to display as icon</returns>
        public override Bitmap RetrieveMultipleDeviceIcon(short deviceNamespaceId)
        {
            Trace.TraceInformation("Galrarel5: RetrieveMultipleDeviceIcon");

            Bitmap bmp = null;

            switch (deviceNamespaceId)
            {
                case Galrarel5VideoCameraNamespaceId:
                    bmp = Properties.Resources.double_cam_48;
                    break;
                default:
                    break;
            }

            return bmp;
        }

        /// <summary>
        /// Retrieve the configuration control to display within the host's environment.
        /// </summary>
        /// <param name="deviceNamespaceId">Device Namespace ID</param>
        /// <param name="xmlDeviceConfiguration">Device Configuration in XML format</param>
        /// <param name="mapNamespaceIdToConfiguration">Dictionary containing namespace IDs and configuration objects</param>
        /// <returns>A framework element which is UI part of the plugin for displaying device configuration</returns>
        /// <remarks>The Framework Element should implement IDisposable and will be disposed when the host is finished with it</remarks>
        /// 
        public override FrameworkElement GetDeviceConfigurationControl(short deviceNamespaceId, XDocument xmlDeviceConfiguration, Dictionary<short, XDocument> mapNamespaceIdToConfiguration)
        {
            Trace.TraceInformation("Galrarel5: GetDeviceConfigurationControl");

            // The created control is remembered per namespace ID so later ReadDeviceConfiguration
            // and ValidateDeviceConfigurationControl calls can reach its view model.
            FrameworkElement deviceConfigControl = null;

            switch (deviceNamespaceId)
            {
                case Galrarel5VideoServerNamespaceId:
                    var viewModel = new ServerConfigViewModel(xmlDeviceConfiguration);
                    deviceConfigControl = new ServerConfigView(viewModel);
                    break;
                case Galrarel5VideoCameraNamespaceId:
                    try
                    {
                        // With no configuration no camera control is created, and the map keeps
                        // whatever control was stored earlier for this namespace.
                        if (xmlDeviceConfiguration != null)
                        {
                            var cViewModel = new CameraConfigViewModel(xmlDeviceConfiguration, IsInTrialMode);
                            deviceConfigControl = new CameraConfigView(cViewModel);
                        }
                    }
                    catch (XamlParseException ex)
                    {
                        WriteToLog(ex);
                        deviceConfigControl = null;
                    }
                    break;
                default:
                    break;
            }

            if (deviceConfigControl != null)
            {
                UpdateDeviceUiMap(deviceNamespaceId, deviceConfigControl);
            }

            return deviceConfigControl;
        }

        /// <summary>
        /// Reads the Device Configuration in XMl format from the plugin
        /// </summary>
        /// <param name="deviceNamespaceId">Device Namespace ID</param>
        /// <returns>Device Configuration in XML format</returns>
        public override XDocument ReadDeviceConfiguration(short deviceNamespaceId)
        {
            Trace.TraceInformation("Galrarel5: ReadDeviceConfiguration");
            
            throw new NotImplementedException("Method obsolete. Please Use instead  ReadDeviceConfiguration(short deviceNamespaceId, out bool refreshNeed)");
        }

        /// <summary>
        /// Reads the Device Configuration in XMl format from the plugin
        /// </summary>
        /// <param name="deviceNamespaceId">Device Namespace ID</param>
        /// <param name="refreshNeed">Output flag which indicates if a refresh of the UI is required or not</param>
        /// <returns>Device Configuration in XML format</returns>
        public override XDocument ReadDeviceConfiguration(short deviceNamespaceId, out bool refreshNeed)
        {
            Trace.TraceInformation("Galrarel5: ReadDeviceConfiguration");
            XDocument xmlDocument = null;
            refreshNeed = false;
            // Configuration can only be read back from a control previously created by
            // GetDeviceConfigurationControl; otherwise null is returned and refreshNeed stays
            // false.
            if (_deviceUiMap.ContainsKey(deviceNamespaceId) && _deviceUiMap[deviceNamespaceId] != null)
            {
                switch (deviceNamespaceId)
                {
                    case Galrarel5VideoServerNamespaceId:
                        var vm = _deviceUiMap[deviceNamespaceId].DataContext as ServerConfigViewModel;
                        if (vm != null)
                        {
                            xmlDocument = vm.GetDeviceConfig(out refreshNeed);
                        }
                        break;
                    case Galrarel5VideoCameraNamespaceId:
                        var cvm = _deviceUiMap[deviceNamespaceId].DataContext as CameraConfigViewModel;
                        if (cvm != null)
                        {
                            xmlDocument = cvm.GetDeviceConfig(out refreshNeed);
                        }
                        break;
                    default:
                        break;
                }
            }

            return xmlDocument;
        }

        /// <summary>
        /// Reads the Action Configuration in XMl format from the plugin
        /// </summary>
        /// <param name="actionId">Action ID</param>
        /// <returns>Action Configuration in XML format</returns>
        public override XDocument ReadActionConfiguration(short actionId)
        {
            Trace.TraceInformation("Galrarel5: ReadActionConfiguration");
            XDocument xdoc = null;
            // Unknown action IDs map to VideoAction.Unknown, so they fall to the default branch
            // instead of being cast blindly.
            var action = ParseAction(actionId);
            switch (action)
            {
                case VideoAction.DisplayVideoClip:
                    // Returns the state of the last control built by
                    // GetActionConfigurationControl, so that method must run first for the same
                    // action.
                    if (_displayClipControl != null)
                    {
                        xdoc = _displayClipControl.ToXml;
                    }
                    break;
                case VideoAction.GotoPreset:
                    if (_gotoPresetConfigViewModel != null)
                    {
                        xdoc = _gotoPresetConfigViewModel.ToXml;
                    }
                    break;
                default:
                    break;
            }
            return xdoc;
        }

        /// <summary>
        /// Flag which indicates if plugin is licensed
        /// </summary>
        public override bool ValidLicense
        {
            get {
                Trace.TraceInformation("Galrarel5: ValidLicense get");
                // Outside trial mode the license is always reported valid; in trial mode it is
                // valid only while days remain, so a period of 0 or less disables it.
                if (IsInTrialMode)
                {
                    var trialPeriodLeft = GetTrialPeriod();
                    if (trialPeriodLeft <= 0)
                    {
                        return false;
                    }
                }
                return true;
            }
        }

        /// <summary>
        /// Validates the Device Configuration UI parameters
        /// </summary>
        /// <param name="deviceNamespaceId">Device Namespace ID</param>
        /// <param name="errorMessage">parameter used to output any error message</param>
        /// <returns>Flag which indicates if plugin is licensed</returns>
        public override bool ValidateDeviceConfigurationControl(short deviceNamespaceId, out string errorMessage)
        {
            Trace.TraceInformation("Galrarel5: ValidateDeviceConfigurationControl");
            errorMessage = string.Empty;
            // Starts false, so a namespace with no stored control is reported invalid.
            var status = false;
            if (_deviceUiMap.ContainsKey(deviceNamespaceId) && _deviceUiMap[deviceNamespaceId] != null)
            {
                switch (deviceNamespaceId)
                {
                    case Galrarel5VideoServerNamespaceId:
                        var vm = _deviceUiMap[deviceNamespaceId].DataContext as ServerConfigViewModel;
                        if (vm != null)
                        {
                            status = vm.Validate(out errorMessage);
                            
                        }
                        break;
                    case Galrarel5VideoCameraNamespaceId:
                        var cvm = _deviceUiMap[deviceNamespaceId].DataContext as CameraConfigViewModel;
                        if (cvm != null)
                        {
                            status = cvm.Validate(out errorMessage);
                        }
                        break;
                    default:
                        break;
                }
            }

               return status;
        }

        /// <summary>
        /// Validates the Action Configuration UI parameters
        /// </summary>
        /// <param name="actionId">Action ID</param>
        /// <param name="errorMessage">parameter used to output any error message</param>
        /// <returns>Flag which indicates if Action Configuration is Valid</returns>
        public override bool ValidateActionConfigurationControl(short actionId, out string errorMessage)
        {
            Trace.TraceInformation("Galrarel5: ValidateActionConfigurationControl");

            errorMessage = string.Empty;
            var status = true;

            return status;
        }
        
        /// <summary>
        /// Discover descendants for the specified device configuration
        /// </summary>
        /// <param name="deviceNamespaceId">Device Namespace ID</param>
        /// <param name="deviceConfiguration">Device Configuration in XML format</param>
        /// <returns>Device Configurations in XML format for all child devices discovered</returns>
        public override XDocument DiscoverDescendents(short deviceNamespaceId, XDocument deviceConfiguration)
        {
            var api = new Galrarel5ApiWrapper();
            ServerModel parentDevice;
            XDocument descendents = null;
            string errorString = string.Empty;

            // Discovery only runs for the server namespace and only when the configuration parses;
            // any other case returns null.
            if (deviceNamespaceId == Galrarel5VideoServerNamespaceId && ServerModel.TryParse(deviceConfiguration.Root, out parentDevice, out errorString))
            {
                try
                {
                    // Exceptions from the server are traced and swallowed, so a failed discovery
                    // also returns null.
                    descendents = api.DiscoverDescendents(parentDevice);
                }
                catch(Exception ex)
                {
                    Trace.Write("Exception was catched in the DiscoverDescendents: " + ex.Message);
                }
                
            }

            return descendents;
        }

        /// <summary>
        ///  Gets the Namespace Ids of the list of Actions which Acknowledge Alarms
        /// </summary>
        /// <param name="namespaceId">Device Namespace ID</param>
        /// <param name="errorMessage">parameter used to output any error message</param>
        /// <returns>List of Namespace ids for each Action associated with Acknowledging Alarm</returns>
        public override short[] GetAcknowledgeAlarmActionsIds(short namespaceId, out string errorMessage)
        {
            Trace.TraceInformation("Galrarel5: GetAcknowledgeAlarmActionsIds");
            errorMessage = string.Empty;
            short[] ackActions = null;
            if (namespaceId == Galrarel5VideoCameraNamespaceId)
            {
              // Both actions that show video on a camera are offered for acknowledging alarms;
              // server namespaces return null.
              ackActions =  new short[]{
                   (short) VideoAction.DisplayVideoClip,
                   (short) VideoAction.DisplayLiveVideo,
                };
            }

            return ackActions;
        }
        
        /// <summary>
        /// Dispose the device for the specified Device Namspace ID
        /// </summary>
        /// <param name="deviceNamespaceId">Device Namespace ID</param>
        public override void DisposeDevice(short deviceNamespaceId)
        {
            Trace.TraceInformation("Galrarel5: DisposeDevice");

            // The stored control is disposed and dropped so a later GetDeviceConfigurationControl
            // starts from a fresh entry.
            if (_deviceUiMap.ContainsKey(deviceNamespaceId) && _deviceUiMap[deviceNamespaceId] != null)
            {
                switch (deviceNamespaceId)
                {
                    case Galrarel5VideoServerNamespaceId:
                        var serverControl = _deviceUiMap[deviceNamespaceId] as IDisposable;
                        if (serverControl != null)
                        {
                            serverControl.Dispose();
                        }
                        break;
                    case Galrarel5VideoCameraNamespaceId:
                        var cameraControl = _deviceUiMap[deviceNamespaceId] as IDisposable;
                        if (cameraControl != null)
                        {
                            cameraControl.Dispose();
                        }
                        break;
                }

                _deviceUiMap.Remove(deviceNamespaceId);
            }
        }

        public override void Dispose()
        {
            Trace.TraceInformation("Galrarel5: Dispose");
            // The license file is only opened on the service machine, so it is only disposed
            // there.
            if (_host.IsCurrentMachineServiceMachine)
            {
                LicenseFile.Dispose();
            }

            if (m_controlCenter != null)
                m_controlCenter.Dispose();

            // Shutdown is called even when no control center was created, because the SDK object
            // itself is always made in InitSdk.
            m_sdk.Shutdown();
        }

        public override void DisposeAction(short deviceNamespaceId, short actionID, Guid guid)
        {
            Log.Info("Start Galrarel5Video.DisposeAction(...)");
            Trace.TraceInformation("Galrarel5: DisposeAction");
            // Controls that are not IDisposable are still removed from the map when present.
            if (_deviceActionMap.ContainsKey(guid) && _deviceActionMap[guid] != null)
            {
                if (_deviceActionMap[guid] is IDisposable)
                {
                    (_deviceActionMap[guid] as IDisposable).Dispose();      
                }
                _deviceActionMap.Remove(guid);
            }
        }

        /// <summary>
        /// Enumerate the variables used by an action
        /// </summary>
        /// <param name="actionId">Action ID</param>
        /// <param name="pluginVariables">Dictionary containing plugin variable names and values</param>
        /// <param name="xmlActionConfiguration">Action Configuration in XML format</param>
        /// <returns></returns>
        public override string[] EnumerateVariablesUsedByAction(short actionId, string[] pluginVariables, XDocument xmlActionConfiguration)
        {
            Trace.TraceInformation("Galrarel5: EnumerateVariablesUsedByAction");
            return null;
        }

        /// <summary>
        /// Retrieve the configuration control to display within the host's environment.
        /// </summary>
        /// <param name="actionId">Action ID</param>
        /// <param name="pluginVariables">Dictionary containing plugin variable names and values</param>
        /// <param name="xmlActionConfig">Action Configuration in XML format</param>
        /// <param name="xmlDeviceConfig">Device Configuration in XML format</param>
        /// <returns>A framework element which is UI part of the plugin for displaying action configuration</returns>
        /// <remarks>The Framework Element should implement IDisposable and will be disposed when the host is finished with it</remarks>
        public override FrameworkElement GetActionConfigurationControl(short actionId, string[] pluginVariables,
            XDocument xmlActionConfig, XDocument xmlDeviceConfig)
        {
            Trace.TraceInformation("Galrarel5: GetActionConfigurationControl");
            FrameworkElement actionConfigControl = null;
            var action = ParseAction(actionId);
            switch (action)
            {
                case VideoAction.DisplayVideoClip:
                    CameraModel devConfig = null;
                    // A control is only returned when the device configuration parses as a camera;
                    // otherwise null is returned and the previous clip control is kept.
                    if (xmlDeviceConfig != null)
                    {
                        devConfig = CameraModel.Parse(xmlDeviceConfig);
                    }
                    var actionConfig = DisplayVideoClipAction.CreateFromXML(xmlActionConfig);
                    if (devConfig != null)
                    {
                        _displayClipControl = new DisplayVideoClipConfig(actionConfig);
                        actionConfigControl = _displayClipControl;
                    }
                    break;
                case VideoAction.GotoPreset:
                    CameraModel cameraModel = null;
                    if (xmlDeviceConfig != null)
                    {
                        cameraModel = CameraModel.Parse(xmlDeviceConfig);
                    }

                    var config = GotoPresetAction.CreateFromXML(xmlActionConfig);
                    // The view model is built even when no control will be shown, so
                    // ReadActionConfiguration can still return the preset configuration.
                    _gotoPresetConfigViewModel = new GotoPresetConfigViewModel(config, xmlDeviceConfig);
                    if (cameraModel != null)
                    {
                        // A camera with no presets gets a plain label instead of the selection
                        // control, and the previous preset control is cleared.
                        if (cameraModel.Presets == null || cameraModel.Presets.Count == 0)
                        {
                            actionConfigControl = new Label() { Content = "No Presets Exist" };
                            _gotoPresetControl = null;
                        }
                        else
                        {
                            _gotoPresetControl = new GotoPresetConfig();
                            _gotoPresetControl.DataContext = _gotoPresetConfigViewModel;
                            actionConfigControl = _gotoPresetControl;
                        }
                    }
                    break;          
                default:
                    break;
            }

            return actionConfigControl;
        }

        /// <summary>
        /// Displays the license upgrade dialog
        /// </summary>
        /// <returns>Flag which indicates if plugin has been upgraded</returns>
        public override bool ShowLicenseUpgradeDialog()
        {
            Trace.TraceInformation("Galrarel5: ShowLicenseUpgradeDialog");
            // Licenses can only be upgraded on the service machine, because that is where the
            // license file is kept.
            if (!_host.IsCurrentMachineServiceMachine)
            {
                MessageBox.Show(
                    "Please perform the license upgrade on the Licensing Server.");
                return false;
            }

            var licensePath = GetLicenseFilePath();
            var password = GetLicenseFilePwd();
            var fm = new LicenseActivationMainForm();
            fm.Initialize(licensePath,password);
            fm.ShowDialog();
            if (fm.DialogResult == System.Windows.Forms.DialogResult.OK)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Get the current state of the device
        /// </summary>
        /// <param name="deviceNamespaceId">Device Namespace ID</param>
        /// <param name="deviceConfig">Device Configuration in XML format</param>
        /// <returns>Device State</returns>
        public override short GetDeviceCurrentStateId(short deviceNamespaceId, XDocument deviceConfig)
        {
            Trace.TraceInformation("Galrarel5: GetDeviceCurrentStateId");
            // Every path returns Offline; parsing the configuration does not change the reported
            // state.
            var state = DeviceStates.Offline;

            if (deviceConfig != null && deviceConfig.Root != null)
            {
                var el = deviceConfig.Root;
                switch (el.Name.ToString())
                {
                    case "server":
                        ServerModel serverModel;
                        string errorString;
                        if (ServerModel.TryParse(el, out  serverModel, out errorString))
                        {
                            return (short)state;
                        }
                        break;
                    case "camera":
                        CameraModel model;
                        CameraModel.TryParse(deviceConfig, out model);
                        break;
                    default:
                        break;
                }
            }
            return (short)state;
        }

        /// <summary>
        /// Flag which indicates if the 2 Device configurations are equal
        /// </summary>
        /// <param name="xmlDeviceConfig1">Device Configuration 1 in XML format</param>
        /// <param name="xmlDeviceConfig2">Device Configuration 2 in XML format</param>
        /// <returns>Flag which indicates if the 2 Device configurations are equal</returns>
        /// <remarks>
        /// If this function returns true and the device is also online (as reported earlier by GetDeviceCurrentStateId) 
        ///  if the devices are already in the tracked devices collection, then the match device will not be asked for a new connection
        ///  Otherwise a new connection will be asked for.
        /// </remarks>
        
        public override bool IsDevicesEqual(XDocument xmlDeviceConfig1, XDocument xmlDeviceConfig2)
        {
            Trace.TraceInformation("Galrarel5: IsDevicesEqual");
            var status = false;
            // Configurations with different root names are never equal, so a server never matches
            // a camera.
            if (xmlDeviceConfig1.Root != null && xmlDeviceConfig2.Root != null && xmlDeviceConfig1.Root.Name.Equals(xmlDeviceConfig2.Root.Name))
            {
                ServerModel sm1;
                ServerModel sm2;
                 string error;

                switch (xmlDeviceConfig1.Root.Name.ToString())
                {
                    case "server":
                        // Both configurations must parse as servers; if either fails they are
                        // treated as different.
                        if (ServerModel.TryParse(xmlDeviceConfig1.Root, out sm1, out error)
                            && ServerModel.TryParse(xmlDeviceConfig2.Root, out sm2, out error))
                        {
                            status = ServerModel.Equals(sm1, sm2);
                        }
                        else
                        {
                            status = false;
                        }
                        break;
                    case "camera":
                        status = CameraModel.Equals(xmlDeviceConfig1, xmlDeviceConfig2);
                        break;
                    default:
                        break;
                }

            }
            return status;
        }

        /// <summary>
        /// Flag which indicates if the plugin supports auto discovery or not
        /// </summary>
        public override bool IsAutoDiscover
        {
            get
            {
                Trace.TraceInformation("Galrarel5: IsAutoDiscover get");
                return true;
            }
        }

        /// <summary>
        /// Client specifies which device - namespace id, configuration & the state change messages they want to receive from the plugin
        /// </summary>
        /// <param name="deviceNamespaceId">Device Namespace ID</param>
        /// <param name="deviceConfig">Device Configuration in XMl format</param>
        public override void RegisterStateMonitoring(short deviceNamespaceId, XDocument deviceConfig)
        {
            Trace.TraceInformation("Galrarel5: RegisterStateMonitoring");
        }

        /// <summary>
        /// Tells the plugin to stop sending state change messages for the specified device
        /// </summary>
        /// <param name="deviceNamespaceId">Device Namespace ID</param>
        /// <param name="deviceConfig">Device Configuration in XML format</param>
        public override void UnRegisterStateMonitoring(short deviceNamespaceId, XDocument deviceConfig)
        {
            Trace.TraceInformation("Galrarel5: UnRegisterStateMonitoring");
        }

        /// <summary>
        /// Initializes the NLog logging system to write to the specified path
        /// </summary>
        /// <param name="loggingPath">Path where Log files will be saved</param>
        /// <returns>Flag to indicate success </returns>
        public override bool InitializeLogging(string loggingPath)
        {
            Trace.TraceInformation("Galrarel5: InitializeLogging - " + loggingPath);
            var config = new NLog.Config.LoggingConfiguration();

            var fileTarget = new NLog.Targets.FileTarget();
            config.AddTarget("file", fileTarget);
            // Timestamps use a 12-hour clock with an AM/PM marker and millisecond precision.
            fileTarget.Layout =
                @"${date:format=MM/dd/yyyy hh\:mm\:ss.fff tt} [${level}] ${message}";
            fileTarget.FileName = Path.Combine(loggingPath, "Galrarel5.log");
            fileTarget.ArchiveFileName = Path.Combine(loggingPath, @"archives\Galrarel5.{#####}.log");
            // A log file is archived once it passes 50 MB (52,428,800 bytes), and only the three
            // newest archives are kept.
            fileTarget.ArchiveAboveSize = 52428800;
            fileTarget.ArchiveNumbering = NLog.Targets.ArchiveNumberingMode.Rolling;
            fileTarget.MaxArchiveFiles = 3;
            // Concurrent writes let several processes on the machine log to the same file.
            fileTarget.ConcurrentWrites = true;

            // Debug and higher levels are written, although WriteToLog below drops Debug messages.
            var rule = new NLog.Config.LoggingRule("*", NLog.LogLevel.Debug, fileTarget);
            config.LoggingRules.Add(rule);
            
            NLog.LogManager.Configuration = config;
            // The static logger starts as a null logger and only writes to disk after this call,
            // so messages logged earlier are lost.
            _log = LogManager.GetLogger("Galrarel5Video");

            return true;
        }
        #endregion

        #region Internal Methods
        internal static void WriteToLog(Exception exception)
        {
            var exceptionSource = string.Empty;
            var exceptionClass = string.Empty;
            var exceptionLine = string.Empty;
            var exceptionMsg = string.Empty;
            var exceptionInner = string.Empty;


            // For a null exception an error line with empty fields is still written.
            if (exception != null)
            {
                    exceptionSource = exception.Source;
                    // TargetSite is read without a null check, so an exception that has not been
                    // thrown may make this throw.
                    exceptionClass = exception.TargetSite.DeclaringType.FullName;
                    exceptionLine = exception.TargetSite.Name;
                    exceptionMsg = exception.Message;
                    if (exception.InnerException != null)
                        exceptionInner = exception.InnerException.Message;
            }
            Log.Error("Error-Source:{0}; Error-Class: {1}; Error-Method: {2}; Error-Message: {3}; Inner-Error-Message: {4}",
                exceptionSource, exceptionClass, exceptionLine, exceptionMsg, exceptionInner);
        }

        internal static void WriteToLog(string message, LogTypes logType)
        {
            switch (logType)
            {
                case LogTypes.Error:
                    Log.Error(message);
                    break;
                case LogTypes.Info:
                    Log.Info(message);
                    break;
                // Debug messages are dropped on purpose here.
                case LogTypes.Debug:
                    break;
                default:
                    break;
            }
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// The map holds one control per namespace ID; a newer control replaces the old one without
        /// disposing it.
        /// </summary>
        private void UpdateDeviceUiMap(short namespaceId, FrameworkElement uiElement)
        {
            if (_deviceUiMap.ContainsKey(namespaceId))
            {
                _deviceUiMap.Remove(namespaceId);
            }
            _deviceUiMap.Add(namespaceId, uiElement);
        }

        private static PingReply PingHost(string hostIP)
        {
            Ping ping = new Ping();
            byte[] buffer = new byte[32];
            // TTL 128 with the do-not-fragment flag set; the 32-byte buffer is all zeros.
            PingOptions pingOptions = new PingOptions(128, true);
            return ping.Send(hostIP, PingTimeout, buffer, pingOptions);
        }

        private static VideoAction ParseAction(short actionId)
        {
            // Unlisted IDs become VideoAction.Unknown so switch statements fall to their default
            // branch.
            if (!Enum.IsDefined(typeof(VideoAction), actionId))
            {
                return VideoAction.Unknown;
            }
            return (VideoAction)actionId;
        }

        /// <summary>
        /// The preset move runs on a BackgroundWorker; nothing waits for it and no result is
        /// returned to the host.
        /// </summary>
        private void GotoPreset(XDocument xmlDeviceSpec, XDocument xmlActionConfiguration)
        {
            CameraModel cameraModel;
            // A spec that does not parse as a camera leaves cameraModel null: no move is made.
            CameraModel.TryParse(xmlDeviceSpec, out cameraModel);
            if (cameraModel != null)
            {

                // The trial flag is copied onto the model so the PTZ code sees the same licensing
                // state as the plugin.
                cameraModel.IsInTrialMode = IsInTrialMode;

            }

            if (xmlActionConfiguration != null)
            {
                // The direct cast throws if the configuration describes an action other than a
                // goto-preset.
                var action = (GotoPresetAction)VideoActionBase.CreateFromXML(xmlActionConfiguration);
                if (action != null && cameraModel != null)
                {
                    // event messaging
                    var bw = new BackgroundWorker();
                    bw.DoWork += gotoPresetBackgroundWorker_DoWork;
                    bw.RunWorkerAsync(new object[] { action, cameraModel });
                }
            }
        }

        // Goto preset executed on background worker
        private void gotoPresetBackgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // The argument array order must match the one built in GotoPreset: action first, then
            // camera.
            var args = e.Argument as object[];
            var action = args[0] as GotoPresetAction;
            var camera = args[1] as CameraModel;
            CameraPtz cameraPtz = null;
            // Only XamlParseException is caught here; any other exception raised on the worker is
            // left to the BackgroundWorker, which has no completion handler attached.
            try
            {
                cameraPtz = new CameraPtz(camera);
                cameraPtz.GotoPreset(action.PresetId);
            }
            catch (XamlParseException ex)
            {
                WriteToLog(ex);
            }
            finally
            {
                // The PTZ object is disposed even when the move fails so its camera connection is
                // released.
                if (cameraPtz != null)
                {
                    cameraPtz.Dispose();
                }
            }
        }

        private FrameworkElement DisplayVideoClip(XDocument xmlDeviceSpec, XDocument xmlActionConfiguration,
            Dictionary<string, string> pluginVariables)
        {
            FrameworkElement control = null;
            CameraModel model;
            // A spec that does not parse as a camera leaves model null, and no control is made.
            CameraModel.TryParse(xmlDeviceSpec, out model);
            if (model != null)
                model.IsInTrialMode = IsInTrialMode;

            if (xmlActionConfiguration != null)
            {
                Log.Info("Galrarel5.DisplayVideoClip - build config objects from XML.");
                var text = xmlActionConfiguration.ToString();

                // replace HTML entities with readable text so the plugin variables will be COJ Variably
                text = text.Replace("&lt;", "<").Replace("&gt;", ">");
                // Only variables that actually appear in the text are substituted; each Parse call
                // returns the text with that variable's value filled in.
                var pv = pluginVariables.Convert().ToList();
                var usedVariables = pv.ExtractPluginVariablesFromMessage(text);
                foreach (var pluginVariable in usedVariables)
                {
                    text = pluginVariable.Parse(text);
                }
                // The substituted text must still be well-formed XML, or this Parse throws and the
                // action fails.
                xmlActionConfiguration = XDocument.Parse(text);

                var action = (DisplayVideoClipAction)VideoActionBase.CreateFromXML(xmlActionConfiguration);
                if (action != null && model != null)
                {
                    try
                    {
                        Log.Info("Galrarel5.DisplayVideoClip - display clip run play video.");
                        model.Mode = DisplayMode.ReplayRecordedVideo;
                        // The replay window spans the retrieval time minus the camera's pre-record
                        // seconds to plus its post-record seconds; for a retrieval at 10:00:00
                        // with 5 s before and 10 s after, it runs from 09:59:55 to 10:00:10.
                        model.ReplayBeginTime = action.RetrievalTime.AddSeconds(-1 * (int)model.PreRecordTime);
                        model.ReplayEndTime = action.RetrievalTime.AddSeconds((int)model.PostRecordTime);

                        var viewModel = new ReplayVideoViewModel(model);
                        control = new ReplayVideoView(viewModel);
                    }
                    catch (XamlParseException ex)
                    {
                        WriteToLog(ex);
                    }
                }
            }
            return control;
        }

        /// <summary>
        /// The clip is created on its own thread so the host call returns at once; any failure is
        /// only logged, never reported back to the caller.
        /// </summary>
        private static void CreateVideoClip(XDocument xmlDeviceSpec)
        {
            var t = new System.Threading.Thread(() =>
            {
                CameraModel model = null;
                try
                {
                    // A spec that does not parse as a camera is skipped silently.
                    if (CameraModel.TryParse(xmlDeviceSpec, out model))
                    {
                        var api = new Galrarel5ApiWrapper();
                        api.CreateVideoClip(model);
                    }
                }
                catch (Exception ex)
                {
                    WriteToLog(ex);
                }
            });
            t.Start();
        }

        private FrameworkElement DisplayLiveVideo(XDocument xmlDeviceSpec)
        {
            Log.Info("Start Galrarel5Video.DisplayLiveVideo.");
            FrameworkElement control = null;
            CameraModel model;

            if (CameraModel.TryParse(xmlDeviceSpec, out model))
            {
                try
                {
                    model.IsInTrialMode = IsInTrialMode;
                    model.Mode = DisplayMode.LiveVideo;
                    var viewModel = new LiveVideoViewModel(model);
                    var view = new LiveVideoView(viewModel);
                    control = view;
                    Log.Info("Finish Galrarel5.DisplayLiveVideo.");

                }
                catch (XamlParseException ex)
                {
                    WriteToLog(ex);
                }
            }
            return control;
        }
        #endregion

        #region Private Properties
        /// <summary>
        /// On the service machine the license file is the source of licensing state; on other
        /// machines the host is asked, keyed by the server namespace ID for both servers and
        /// cameras.
        /// </summary>
        private bool IsInTrialMode
        {
            get
            {
                if (_host.IsCurrentMachineServiceMachine)
                {
                    return LicenseFile.IsInTrialMode;
                }
                return _host.IsPluginInTrialMode(Galrarel5VideoServerNamespaceId);
            }
        }

        private int GetTotalLicenseCount()
        {
            if (_host.IsCurrentMachineServiceMachine)
            {
                return LicenseFile.TotalLicenseCount;
            }
            return _host.GetPluginTotalLicenseCount(Galrarel5VideoServerNamespaceId);

        }

        private int GetTrialPeriod()
        {
            if (_host.IsCurrentMachineServiceMachine)
            {
                return LicenseFile.TrialPeriod;
            }
            return _host.GetPluginTrialPeriod(Galrarel5VideoServerNamespaceId);

        }

        /// <summary>
        /// The license file is opened lazily on first use and then kept for the plugin's lifetime;
        /// Dispose releases it only on the service machine, matching where it is created.
        /// </summary>
        private VideoLicenseFile LicenseFile
        {
            get
            {
                if (_licenseFile == null)
                {
                    var licensePath = GetLicenseFilePath();
                    var password = GetLicenseFilePwd();
                    _licenseFile = new VideoLicenseFile();
                    _licenseFile.Initialize(licensePath,password);
                }

                return _licenseFile;
            }
        }

        private string GetLicenseFilePath()
        {
            var licensePath = _host.LicenseFolderPath;
            // The license file always sits directly in the host's license folder under a fixed
            // name.
            var fileName = string.Format("{0}\\{1}",licensePath, LicenseFileName);
            return fileName;
        }

        private string GetLicenseFilePwd()
        {
            const string encryptedValue = "ENCRYPTED_LICENSE_PASSWORD_PLACEHOLDER";
            // The password is kept encrypted in the code and decrypted by the host on each call.
            var pwd = _host.DecryptString(encryptedValue);
            return pwd;
        }
        #endregion

    }
}
