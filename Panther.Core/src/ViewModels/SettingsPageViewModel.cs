using MvvmCross;
using MvvmCross.AttributeAddons;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using Panther.Core.Model;
using Panther.Core.Providers;
using Panther.Core.Resources;
using Panther.Core.Services;
using Panther.Core.ViewModels.Settings;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;

namespace Panther.Core.ViewModels
    {
        /// <summary> The base settings page  view model. </summary>
        public class SettingsPageViewModel : BasePageWithOptionsViewModel<SettingMenu>
        {
            #region Fields

            /// <summary> The list of settings menus. </summary>
            private ObservableCollection<SettingMenu> _settingMenus;

            /// <summary> The list of information menus. </summary>
            private ObservableCollection<SettingMenu> _informationMenus;


            /// <summary> The list of front panel menus. </summary>
            private ObservableCollection<SettingMenu> _frontPanelMenus;


            /// <summary> The selected setting menu. </summary>
            private SettingMenu _selectedSettingMenu;


            /// <summary> The seleted information menu. </summary>
            private SettingMenu _selectedInformationMenu;


            /// <summary> The selected front panel. </summary>
            private SettingMenu _selectedFrontPanelMenu;


            /// <summary> Type of the active setting. </summary>
            private SettingTypes _activeSettingType;


            /// <summary> The active settings viewmodel. </summary>
            private BaseSettingsPageViewModel _activeSettingsViewmodel;

            /// <summary> The general settings view model. </summary>
            private GeneralSettingsViewModel _generalSettingsViewModel;

            /// <summary> A copy of the system settings. </summary>
            private SystemSettings _copySystemSettings;

            /// <summary> A copy of the security defaults settings. </summary>
            private SecurityDefaultsSettings _copySecurityDefaultsSettings;


            /// <summary> The time settings view model. </summary>
            private TimeSettingsViewModel _timeSettingsViewModel;


            /// <summary> The copy time settings. </summary>
            private TimeSettings _copyTimeSettings;


            /// <summary> The application settings view model. </summary>
            private ApplicationSettingsViewModel _applicationSettingsViewModel;


            /// <summary> The certificate settings view model. </summary>
            private CertificateSettingsViewModel _certificateSettingsViewModel;


            /// <summary> The user settings view model. </summary>
            private UserSettingsViewModel _userSettingsViewModel;


            /// <summary> The copy security settings. </summary>
            private SecuritySettings _copySecuritySettings;


            /// <summary> The network settings view model. </summary>
            private NetworkSettingsViewModel _networkSettingsViewModel;


            /// <summary> The copy ethernet settings. </summary>
            private EthernetSettings _copyEthernetSettings;


            /// <summary> The backup and restore settings view model. </summary>
            private BackupAndRestoreSettingsViewModel _backupAndRestoreSettingsViewModel;


            /// <summary> The system information view model. </summary>
            private SystemInformationViewModel _systemInformationViewModel;


            /// <summary> The system health view model. </summary>
            private SystemHealthViewModel _systemHealthViewModel;


            /// <summary> The constraints view model. </summary>
            private ConstraintsViewModel _constraintsViewModel;

            /// <summary> The slot status view model. </summary>
            private SlotStatusViewModel _slotStatusViewModel;


            /// <summary> The playlist settings view model. </summary>
            private PlaylistSettingsViewModel _playlistSettingsViewModel;


            /// <summary> The resolution editor settings view model. </summary>
            private ResolutionEditorSettingsViewModel _resolutionEditorSettingsViewModel;


            /// <summary> The card configuration view model. </summary>
            private CardConfigurationViewModel _cardConfigurationViewModel;



            /// <summary> The front panel settings view model. </summary>
            private FrontPanelSettingsViewModel _frontPanelSettingsViewModel;


            /// <summary> The stream configuration view model. </summary>
            private IPStreamConfigurationViewModel _iPStreamConfigurationViewModel;


            /// <summary> The edid management view model. </summary>
            private EdidManagementViewModel _edidManagementViewModel;


            /// <summary> The network clients settings view model. </summary>
            private NetworkClientsSettingsViewModel _networkClientsSettingsViewModel;


            /// <summary> The copy network clients settings. </summary>
            private NetworkClientsSettings _copyNetworkClientsSettings;

            /// <summary> The system services settings view model. </summary>
            private SystemServicesSettingsViewModel _systemServicesSettingsViewModel;


            /// <summary> A copy of the system services settings. </summary>
            private SystemServicesSettings _copySystemServicesSettings;
            #endregion

            #region Properties



            /// <summary> Gets or sets the setting menus. </summary>
            /// <value> The setting menus. </value>
            public ObservableCollection<SettingMenu> SettingMenus
            {
                get { return _settingMenus; }
                set
                {
                    _settingMenus = value;
                    RaisePropertyChanged(() => SettingMenus);
                }
            }

            /// <summary> Gets or sets the setting menus. </summary>
            /// <value> The setting menus. </value>
            public ObservableCollection<SettingMenu> InformationMenus
            {
                get { return _informationMenus; }
                set
                {
                    _informationMenus = value;
                    RaisePropertyChanged(() => InformationMenus);
                }
            }


            /// <summary> Gets or sets the list of front panel menus. </summary>
            /// <value> The front panel menus. </value>
            public ObservableCollection<SettingMenu> FrontPanelMenus
            {
                get { return _frontPanelMenus; }
                set
                {
                    _frontPanelMenus = value;
                    RaisePropertyChanged(() => FrontPanelMenus);
                }
            }


            /// <summary> Gets or sets the selected setting menu. </summary>
            /// <value> The selected setting menu. </value>
            public SettingMenu SelectedSettingMenu
            {
                // Every selection setter below writes its field before clearing the other two
                // lists, so the null writes it causes on its siblings change only their fields and
                // never reach back to this one.
                get { return _selectedSettingMenu; }
                set
                {
                    _selectedSettingMenu = value;
                    // Null only clears this selection; the active page stays as it is and no other
                    // list is touched.
                    if (value != null)
                    {
                        // The three menu lists share one selection, so picking here clears the
                        // others. Setting them to null adds no page switch of its own.
                        SelectedInformationMenu = null;
                        SelectedFrontPanelMenu = null;
                        ActiveSettingType = value.SettingType;
                    }

                    RaisePropertyChanged(() => SelectedSettingMenu);
                }
            }


            /// <summary> Gets or sets the selected information menu. </summary>
            /// <value> The selected information menu. </value>
            public SettingMenu SelectedInformationMenu
            {
                get { return _selectedInformationMenu; }
                set
                {
                    _selectedInformationMenu = value;
                    if (value != null)
                    {
                        // Same cross-clear as in SelectedSettingMenu; the field is written first,
                        // so the nested null writes cannot overwrite it.
                        SelectedSettingMenu = null;
                        SelectedFrontPanelMenu = null;
                        ActiveSettingType = value.SettingType;
                    }

                    RaisePropertyChanged(() => SelectedInformationMenu);
                }
            }


            /// <summary> Gets or sets the selected front panel menu. </summary>
            /// <value> The selected front panel menu. </value>
            public SettingMenu SelectedFrontPanelMenu
            {
                get { return _selectedFrontPanelMenu; }
                set
                {
                    _selectedFrontPanelMenu = value;
                    if (value != null)
                    {
                        // Same cross-clear as in SelectedSettingMenu; the field is written first,
                        // so the nested null writes cannot overwrite it.
                        SelectedSettingMenu = null;
                        SelectedInformationMenu = null;
                        ActiveSettingType = value.SettingType;
                    }

                    RaisePropertyChanged(() => SelectedFrontPanelMenu);
                }
            }


            /// <summary> Gets or sets the type of the active setting. </summary>
            /// <value> The type of the active setting. </value>
            public SettingTypes ActiveSettingType
            {
                get { return _activeSettingType; }
                set
                {
                    // NavigatingFrom runs only when the value changes, so picking the page that is
                    // already active leaves it as it is.

                    // Everything below runs only on a real change; a repeated value skips the page
                    // swap, the usage report and the change notifications.
                    if (_activeSettingType != value)
                    {
                        if (_activeSettingsViewmodel != null)
                            _activeSettingsViewmodel.NavigatingFrom();

                        _activeSettingType = value;

                        // A type with no case here leaves the previous page view model in place,
                        // so it receives NavigatingTo again under the new type.
                        switch (_activeSettingType)
                        {
                            // None drops the active page, so nothing gets NavigatingTo.
                            // OnNavigatingFrom uses this to leave the current page.
                            case SettingTypes.None:
                                {
                                    _activeSettingsViewmodel = null;
                                    break;
                                }
                            case SettingTypes.General:
                                {
                                    // Reading the getter builds the page the first time, so the
                                    // switch is where each page is created.
                                    _activeSettingsViewmodel = GeneralSettingsViewModel;
                                    break;
                                }
                            case SettingTypes.Time:
                                {
                                    _activeSettingsViewmodel = TimeSettingsViewModel;
                                    break;
                                }
                            case SettingTypes.Application:
                                {
                                    _activeSettingsViewmodel = ApplicationSettingsViewModel;
                                    break;
                                }
                            case SettingTypes.Certificates:
                                {
                                    _activeSettingsViewmodel = CertificateSettingsViewModel;
                                    break;
                                }
                            case SettingTypes.Networking:
                                {
                                    _activeSettingsViewmodel = NetworkSettingsViewModel;
                                    break;
                                }
                            case SettingTypes.Users:
                                {
                                    _activeSettingsViewmodel = UserSettingsViewModel;
                                    break;
                                }
                            case SettingTypes.BackupAndRestore:
                                {
                                    _activeSettingsViewmodel = BackupAndRestoreSettingsViewModel;
                                    break;
                                }
                            case SettingTypes.System:
                                {
                                    _activeSettingsViewmodel = SystemInformationViewModel;
                                    break;
                                }
                            case SettingTypes.SystemHealth:
                                {
                                    _activeSettingsViewmodel = SystemHealthViewModel;
                                    break;
                                }
                            case SettingTypes.SlotStatus:
                                {
                                    _activeSettingsViewmodel = SlotStatusViewModel;
                                    break;
                                }
                            case SettingTypes.Playlists:
                                {
                                    _activeSettingsViewmodel = PlaylistSettingsViewModel;
                                    break;
                                }

                            case SettingTypes.ResolutionEditor:
                                {
                                    _activeSettingsViewmodel = ResolutionEditorSettingsViewModel;
                                    break;
                                }
                            case SettingTypes.Constraints:
                                {
                                    _activeSettingsViewmodel = ConstraintsViewModel;
                                    break;
                                }
                            case SettingTypes.CardConfiguration:
                                {
                                    _activeSettingsViewmodel = CardConfigurationViewModel;
                                    break;
                                }
                            case SettingTypes.FrontPanelSettings:
                                {
                                    _activeSettingsViewmodel = FrontPanelSettingsViewModel;
                                    break;
                                }
                            case SettingTypes.IPStreamConfiguration:
                                {
                                    _activeSettingsViewmodel = IPStreamConfigurationViewModel;
                                    break;
                                }
                            case SettingTypes.EdidManagement:
                                {
                                    _activeSettingsViewmodel = EdidManagementViewModel;
                                    break;
                                }
                            case SettingTypes.NetworkClients:
                                {
                                    _activeSettingsViewmodel = NetworkClientsSettingsViewModel;
                                    break;
                                }
                            case SettingTypes.SystemServices:
                                {
                                    _activeSettingsViewmodel = SystemServicesSettingsViewModel;
                                    break;
                                }
                        }

                        // Only the incoming page gets NavigatingTo; the page being left was
                        // already notified at the top of the setter.
                        if (_activeSettingsViewmodel != null)
                            _activeSettingsViewmodel.NavigatingTo();

                        UsageReporting.ReportUsage("Settings_ActiveSettingType", ActiveSettingType.ToString());
                        RaisePropertyChanged(() => ActiveSettingType);
                        // Every property is raised as well, so bindings that read the page
                        // properties pick up the newly active one.
                        RaiseAllPropertiesChanged();
                    }
                }
            }


            /// <summary> Gets a value indicating whether [Show Front Panel] . </summary>
            /// <value> true if [show front panel], false if not. </value>
            public bool ShowFrontPanel
            {
                // Any missing link in the configuration chain counts as no front panel, so the
                // flag is safe to read before the configuration loads.
                get { return ConfigurationService?.Configuration?.SystemSettings?.HasFrontPanel ?? false; }
            }


            /// <summary> Gets or sets the general settings view model. </summary>
            /// <value> The general settings view model. </value>
            public GeneralSettingsViewModel GeneralSettingsViewModel
            {
                // Lazily created on first read. The page edits deep copies of the system and
                // security-default settings, so nothing reaches the live configuration while it is
                // being edited.
                get
                {
                    if (_generalSettingsViewModel == null)
                    {
                        // The copies are kept in fields so they are the same objects handed to the
                        // page view model.
                        _copySystemSettings = ConfigurationService.Configuration.SystemSettings.DeepCopy();
                        _copySecurityDefaultsSettings = ConfigurationService.Configuration.Security.DefaultSettings.DeepCopy();
                        _generalSettingsViewModel = ObjectCreator.CreateAndStart<GeneralSettingsViewModel>(new {item = _copySystemSettings, securityDefaults = _copySecurityDefaultsSettings});                        
                    }
                    return _generalSettingsViewModel;
                }
                set
                {
                    _generalSettingsViewModel = value;
                    RaisePropertyChanged(() => GeneralSettingsViewModel);
                }
            }


            /// <summary> Gets or sets the time settings view model. </summary>
            /// <value> The time settings view model. </value>
            public TimeSettingsViewModel TimeSettingsViewModel
            {
                // Lazily created around a deep copy of the time settings, so edits stay off the
                // live configuration until the page applies them.
                get
                {
                    if (_timeSettingsViewModel == null)
                    {
                        _copyTimeSettings = ConfigurationService.Configuration.TimeSettings.DeepCopy();
                        _timeSettingsViewModel = ObjectCreator.CreateAndStart<TimeSettingsViewModel>(new { item = _copyTimeSettings });
                    }
                    return _timeSettingsViewModel;
                }
                set
                {
                    _timeSettingsViewModel = value;
                    RaisePropertyChanged(() => TimeSettingsViewModel);
                }
            }



             /// <summary> Gets or sets the application settings view model. </summary>
             /// <value> The application settings view model. </value>
             public ApplicationSettingsViewModel ApplicationSettingsViewModel
             {
                 // Created on first read with no configuration copy passed in.
                 get
                 {
                     if (_applicationSettingsViewModel == null)
                     {
                         _applicationSettingsViewModel = ObjectCreator.CreateAndStart<ApplicationSettingsViewModel>();
                     }
                     return _applicationSettingsViewModel;
                 }
                 set
                 {
                     _applicationSettingsViewModel = value;
                     RaisePropertyChanged(() => ApplicationSettingsViewModel);
                 }
             }


            /// <summary> Gets or sets the certificate settings view model. </summary>
            /// <value> The certificate settings view model. </value>
            public CertificateSettingsViewModel CertificateSettingsViewModel
            {
                // Only the user certificate part is copied, and the copy is held only by the page
                // view model, not in a field here.
                get
                {
                    if (_certificateSettingsViewModel == null)
                    {
                        UserCertificateSettings userCertificates = ConfigurationService.Configuration.CertificateSettings.UserCertificateSettings.DeepCopy();
                        _certificateSettingsViewModel = ObjectCreator.CreateAndStart<CertificateSettingsViewModel>(new { item = userCertificates });
                    }
                    return _certificateSettingsViewModel;
                }
                set
                {
                    _certificateSettingsViewModel = value;
                    RaisePropertyChanged(() => CertificateSettingsViewModel);
                }
            }


            /// <summary> Gets or sets the user settings view model. </summary>
            /// <value> The user settings view model. </value>
            public UserSettingsViewModel UserSettingsViewModel
            {
                // The whole security settings object is deep-copied here. The general page copies
                // its default settings separately, so the two pages edit different objects.
                get
                {
                    if (_userSettingsViewModel == null)
                    {
                        _copySecuritySettings = ConfigurationService.Configuration.Security.DeepCopy();
                        _userSettingsViewModel = ObjectCreator.CreateAndStart<UserSettingsViewModel>(new { item = _copySecuritySettings });
                    }
                    return _userSettingsViewModel;
                }
                set
                {
                    _userSettingsViewModel = value;
                    RaisePropertyChanged(() => UserSettingsViewModel);
                }
            }


            /// <summary> Gets or sets the network settings view model. </summary>
            /// <value> The network settings view model. </value>
            public NetworkSettingsViewModel NetworkSettingsViewModel
            {
                // Lazily created around a deep copy of the ethernet settings.
                get
                {
                    if (_networkSettingsViewModel == null)
                    {
                        _copyEthernetSettings = ConfigurationService.Configuration.EthernetSettings.DeepCopy();
                        _networkSettingsViewModel = ObjectCreator.CreateAndStart<NetworkSettingsViewModel>(new { item = _copyEthernetSettings });
                    }
                    return _networkSettingsViewModel;
                }
                set
                {
                    _networkSettingsViewModel = value;
                    RaisePropertyChanged(() => NetworkSettingsViewModel);
                }
            }


            /// <summary> Gets or sets the backup and restore settings view model. </summary>
            /// <value> The backup and restore settings view model. </value>
            public BackupAndRestoreSettingsViewModel BackupAndRestoreSettingsViewModel
            {
                // Every getter from here to the front panel page creates its view model on first
                // read without passing a configuration copy.
                get
                {
                    if (_backupAndRestoreSettingsViewModel == null)
                    {
                        _backupAndRestoreSettingsViewModel = ObjectCreator.CreateAndStart<BackupAndRestoreSettingsViewModel>();
                    }
                    return _backupAndRestoreSettingsViewModel;
                }
                set
                {
                    _backupAndRestoreSettingsViewModel = value;
                    RaisePropertyChanged(() => BackupAndRestoreSettingsViewModel);
                }
            }


            /// <summary> Gets or sets the system information view model. </summary>
            /// <value> The system information view model. </value>
            public SystemInformationViewModel SystemInformationViewModel
            {
                get
                {
                    if (_systemInformationViewModel == null)
                    {
                        _systemInformationViewModel = ObjectCreator.CreateAndStart<SystemInformationViewModel>();
                    }
                    return _systemInformationViewModel;
                }
                set
                {
                    _systemInformationViewModel = value;
                    RaisePropertyChanged(() => SystemInformationViewModel);
                }
            }

            /// <summary> Gets or sets the system health view model. </summary>
            /// <value> The system health view model. </value>
            public SystemHealthViewModel SystemHealthViewModel
            {
                get
                {
                    if (_systemHealthViewModel == null)
                    {
                        _systemHealthViewModel = ObjectCreator.CreateAndStart<SystemHealthViewModel>();
                    }
                    return _systemHealthViewModel;
                }
                set
                {
                    _systemHealthViewModel = value;
                    RaisePropertyChanged(() => SystemHealthViewModel);
                }
            }


            /// <summary> Gets or sets the constraints view model. </summary>
            /// <value> The constraints view model. </value>
            public ConstraintsViewModel ConstraintsViewModel
            {
                get
                {
                    if (_constraintsViewModel == null)
                    {
                        _constraintsViewModel = ObjectCreator.CreateAndStart<ConstraintsViewModel>();
                    }
                    return _constraintsViewModel;
                }
                set
                {
                    _constraintsViewModel = value;
                    RaisePropertyChanged(() => ConstraintsViewModel);
                }
            }

            /// <summary> Gets or sets the slot status view model. </summary>
            /// <value> The slot status view model. </value>
            public SlotStatusViewModel SlotStatusViewModel
            {
                get
                {
                    if (_slotStatusViewModel == null)
                    {
                        _slotStatusViewModel = ObjectCreator.CreateAndStart<SlotStatusViewModel>();
                    }
                    return _slotStatusViewModel;
                }
                set
                {
                    _slotStatusViewModel = value;
                    RaisePropertyChanged(() => SlotStatusViewModel);
                }
            }


            /// <summary> Gets or sets the playlist settings view model. </summary>
            /// <value> The playlist settings view model. </value>
            public PlaylistSettingsViewModel PlaylistSettingsViewModel
            {
                get
                {
                    if (_playlistSettingsViewModel == null)
                    {
                        _playlistSettingsViewModel = ObjectCreator.CreateAndStart<PlaylistSettingsViewModel>();
                    }
                    return _playlistSettingsViewModel;
                }
                set
                {
                    _playlistSettingsViewModel = value;
                    RaisePropertyChanged(() => PlaylistSettingsViewModel);
                }
            }


            /// <summary> Gets or sets the resolution editor settings view model. </summary>
            /// <value> The resolution editor settings view model. </value>
            public ResolutionEditorSettingsViewModel ResolutionEditorSettingsViewModel
            {
                get
                {
                    if (_resolutionEditorSettingsViewModel == null)
                    {
                        _resolutionEditorSettingsViewModel = ObjectCreator.CreateAndStart<ResolutionEditorSettingsViewModel>();
                    }
                    return _resolutionEditorSettingsViewModel;
                }
                set
                {
                    _resolutionEditorSettingsViewModel = value;
                    RaisePropertyChanged(() => ResolutionEditorSettingsViewModel);
                }
            }


            /// <summary> Gets or sets the card configuration view model. </summary>
            /// <value> The card configuration view model. </value>
            public CardConfigurationViewModel CardConfigurationViewModel
            {
                get
                {
                    if (_cardConfigurationViewModel == null)
                    {
                        _cardConfigurationViewModel = ObjectCreator.CreateAndStart<CardConfigurationViewModel>();
                    }
                    return _cardConfigurationViewModel;
                }
                set
                {
                    _cardConfigurationViewModel = value;
                    RaisePropertyChanged(() => CardConfigurationViewModel);
                }
            }


            /// <summary> Gets or sets the front panel settings view model. </summary>
            /// <value> The front panel settings view model. </value>
            public FrontPanelSettingsViewModel FrontPanelSettingsViewModel
            {
                get
                {
                    if (_frontPanelSettingsViewModel == null)
                    {
                        _frontPanelSettingsViewModel = ObjectCreator.CreateAndStart<FrontPanelSettingsViewModel>();
                    }
                    return _frontPanelSettingsViewModel;
                }
                set
                {
                    _frontPanelSettingsViewModel = value;
                    RaisePropertyChanged(() => FrontPanelSettingsViewModel);
                }
            }


            /// <summary> Gets or sets the stream configuration view model. </summary>
            /// <value> The stream configuration view model. </value>
            public IPStreamConfigurationViewModel IPStreamConfigurationViewModel
            {
                get
                {
                    if (_iPStreamConfigurationViewModel == null)
                    {
                        _iPStreamConfigurationViewModel = ObjectCreator.CreateAndStart<IPStreamConfigurationViewModel>();
                    }
                    return _iPStreamConfigurationViewModel;
                }
                set
                {
                    _iPStreamConfigurationViewModel = value;
                    RaisePropertyChanged(() => IPStreamConfigurationViewModel);
                }
            }


            /// <summary> Gets or sets the edid management view model. </summary>
            /// <value> The edid management view model. </value>
            public EdidManagementViewModel EdidManagementViewModel
            {
                get
                {
                    if (_edidManagementViewModel == null)
                    {
                        _edidManagementViewModel = ObjectCreator.CreateAndStart<EdidManagementViewModel>();
                    }
                    return _edidManagementViewModel;
                }
                set
                {
                    _edidManagementViewModel = value;
                    RaisePropertyChanged(() => EdidManagementViewModel);
                }
            }


            /// <summary> Gets or sets the network clients settings view model. </summary>
            /// <value> The network clients settings view model. </value>
            public NetworkClientsSettingsViewModel NetworkClientsSettingsViewModel
            {
                // Lazily created around a deep copy of the network clients settings.
                get
                {
                    if (_networkClientsSettingsViewModel == null)
                    {
                        _copyNetworkClientsSettings = ConfigurationService.Configuration.NetworkClientsSettings.DeepCopy();
                        _networkClientsSettingsViewModel = ObjectCreator.CreateAndStart<NetworkClientsSettingsViewModel>(new { item = _copyNetworkClientsSettings });
                    }
                    return _networkClientsSettingsViewModel;
                }
                set
                {
                    _networkClientsSettingsViewModel = value;
                    RaisePropertyChanged(() => NetworkClientsSettingsViewModel);
                }
            }


            /// <summary> Gets or sets the system services settings view model. </summary>
            /// <value> The system services settings view model. </value>
            public SystemServicesSettingsViewModel SystemServicesSettingsViewModel
            {
                // Lazily created around a deep copy of the system services settings.
                get
                {
                    if (_systemServicesSettingsViewModel == null)
                    {
                        _copySystemServicesSettings = ConfigurationService.Configuration.SystemServicesSettings.DeepCopy();
                        _systemServicesSettingsViewModel = ObjectCreator.CreateAndStart<SystemServicesSettingsViewModel>(new { item = _copySystemServicesSettings });
                    }
                    return _systemServicesSettingsViewModel;
                }
                set
                {
                    _systemServicesSettingsViewModel = value;
                    RaisePropertyChanged(() => SystemServicesSettingsViewModel);
                }
            }
            #endregion

            #region Setting Menu

            /// <summary> Prepares the given parameter. </summary>
            /// <param name="parameter"> The settings menu to start with. </param>
            public override void Prepare(SettingMenu parameter)
            {
                // The parameter must not be null. Its type must be one in SettingMenus or None, or
                // GetStartSettingMenu throws during Start.
                _startSettingMenuType = parameter.SettingType;
            }


            /// <summary> The menu type for the General Settings page. </summary>
            private SettingTypes _startSettingMenuType = SettingTypes.General;


            /// <summary> Starts this instance. </summary>
            public override void Start()
            {
                // Refreshes every binding when the device context changes. OnNavigatingFrom
                // removes this handler again.
                DeviceManagerService.DeviceContext.PropertyChanged += DeviceContext_PropertyChanged;
                InformationMenus = new ObservableCollection<SettingMenu>
                               {
                               new SettingMenu
                               {
                               SettingType = SettingTypes.System,
                               Text = LocalStrings.SettingsContainer_System
                               },
                               new SettingMenu
                               {
                               SettingType = SettingTypes.SlotStatus,
                               Text = LocalStrings.SettingsContainer_SlotStatus
                               },
                               new SettingMenu
                               {
                               SettingType = SettingTypes.Constraints,
                               Text = LocalStrings.SettingsContainer_Constraints
                               }
                            };
                SettingMenus = new ObservableCollection<SettingMenu>
                               {
                               new SettingMenu
                               {
                               SettingType = SettingTypes.General,
                               Text = LocalStrings.SettingsContainer_General
                               },
                               new SettingMenu
                               {
                               SettingType = SettingTypes.Networking,
                               Text = LocalStrings.SettingsContainer_Networking
                               },
                               new SettingMenu
                               {
                               SettingType = SettingTypes.Time,
                               Text = LocalStrings.SettingsContainer_Time
                               },
                               new SettingMenu
                               {
                               SettingType = SettingTypes.NetworkClients,
                               Text = LocalStrings.SettingsContainer_NetworkClients
                               },
                               new SettingMenu
                               {
                               SettingType = SettingTypes.SystemServices,
                               Text = LocalStrings.SettingsContainer_SystemServices
                               },
                               new SettingMenu
                               {
                               SettingType = SettingTypes.Certificates,
                               Text = LocalStrings.SettingsContainer_HttpsCertificates
                               },
                               new SettingMenu
                               {
                               SettingType = SettingTypes.CardConfiguration,
                               Text = LocalStrings.SettingsContainer_ModuleConfiguration
                               },
                               new SettingMenu
                               {
                               SettingType = SettingTypes.EdidManagement,
                               Text = LocalStrings.SettingsContainer_EdidManager
                               },
                               new SettingMenu
                               {
                               SettingType = SettingTypes.Playlists,
                               Text = LocalStrings.SettingsContainer_Playlists
                               },
                               new SettingMenu
                               {
                               SettingType = SettingTypes.IPStreamConfiguration,
                               Text = LocalStrings.SettingsContainer_IPStreams
                               },
                               new SettingMenu
                               {
                               SettingType = SettingTypes.ResolutionEditor,
                               Text = "Resolution Editor"
                               },
                               new SettingMenu
                               {
                               SettingType = SettingTypes.Application,
                               Text = LocalStrings.SettingsContainer_Application
                               },
                               new SettingMenu
                               {
                               SettingType = SettingTypes.Users,
                               Text = LocalStrings.SettingsContainer_Users
                               },
                               new SettingMenu
                               {
                               SettingType = SettingTypes.BackupAndRestore,
                               Text = LocalStrings.SettingsContainer_BackupAndRestore
                               }
                            };
                FrontPanelMenus = new ObservableCollection<SettingMenu>
                               {
                               new SettingMenu
                               {
                               SettingType = SettingTypes.FrontPanelSettings,
                               Text = "Settings"
                               }
                            };
                if (ConfigurationService?.Configuration?.SystemSettings?.SupportsSystemHealthMonitoring ?? false)
                {
                    InformationMenus.Insert(1, new SettingMenu
                    {                                        
                        SettingType = SettingTypes.SystemHealth,
                        Text = LocalStrings.SettingsContainer_SystemHealth
                    });

                }

                // Selecting the start menu sets ActiveSettingType, so the first page is created
                // and navigated to here.
                SelectedSettingMenu = GetStartSettingMenu(_startSettingMenuType);
            }


            /// <summary> Gets the start setting menu. </summary>
            /// <param name="menuType"> Type of the menu. </param>
            /// <returns> The start setting menu. </returns>
            private SettingMenu GetStartSettingMenu(SettingTypes menuType)
            {
                // None means no start page was asked for, so General is used.
                if (menuType == SettingTypes.None)
                    return SettingMenus.First(s => s.SettingType == SettingTypes.General);

                // First throws if the type is not in SettingMenus. Types that live only in the
                // information or front panel lists cannot be start pages.
                return SettingMenus.First(s => s.SettingType == menuType);                


            }

            /// <summary> Device context property changed. </summary>
            /// <param name="sender"> Source of the event. </param>
            /// <param name="e">      Property changed event information. </param>
            private void DeviceContext_PropertyChanged(object sender, PropertyChangedEventArgs e)
            {
                RaiseAllPropertiesChanged();
            }

            /// <summary> Executes the can navigate from async operation. </summary>
            protected override async Task OnCanNavigateFromAsync()
            {
                // Throws if no page is active. The active page may throw
                // OperationCanceledException to stop the navigation before the base check runs.
                await _activeSettingsViewmodel.CanNavigateFromAsync();

                await base.OnCanNavigateFromAsync();
            }

            /// <summary> Executes the navigating from operation. </summary>
            protected override void OnNavigatingFrom()
            {
                // The active page must be left before anything is disposed, so its NavigatingFrom
                // runs on a live object.
                ActiveSettingType = SettingTypes.None;
                DeviceManagerService.DeviceContext.PropertyChanged -= DeviceContext_PropertyChanged;

                Encoder100Service?.StopMonitorService();
                // Each getter creates its page if it was never opened, so every page is built here
                // just to be disposed.
                GeneralSettingsViewModel.Dispose();
                TimeSettingsViewModel.Dispose();
                UserSettingsViewModel.Dispose();
                NetworkSettingsViewModel.Dispose();
                BackupAndRestoreSettingsViewModel.Dispose();
                SystemInformationViewModel.Dispose();
                SystemHealthViewModel.Dispose();
                ConstraintsViewModel.Dispose();
                SlotStatusViewModel.Dispose();
                PlaylistSettingsViewModel.Dispose();
                ResolutionEditorSettingsViewModel.Dispose();
                ApplicationSettingsViewModel.Dispose();
                CertificateSettingsViewModel.Dispose();
                CardConfigurationViewModel.Dispose();
                FrontPanelSettingsViewModel.Dispose();
                IPStreamConfigurationViewModel.Dispose();
                EdidManagementViewModel.Dispose();
                NetworkClientsSettingsViewModel.Dispose();
                SystemServicesSettingsViewModel.Dispose();

                // The lists are cleared before being set to null so anything still bound to them
                // sees them empty.
                InformationMenus.Clear();
                SettingMenus.Clear();
                FrontPanelMenus.Clear();
                InformationMenus = null;
                SettingMenus = null;
                // Null only clears the selection. ActiveSettingType is already None.
                SelectedSettingMenu = null;
                FrontPanelMenus = null;
            }
            #endregion

            #region Commands

            /// <summary> Select setting menu command. </summary>
            /// <param name="param"> The setting menu parameter. </param>
            [WCCommand]
            public async Task SelectSettingMenuCommand(object param)
            {
                SettingMenu sm;
                // Reported on every call, including when the parameter is null or not a
                // SettingMenu.
                UsageReporting.ReportUsage("Settings_Apply", "");
                if (param != null)
                {
                    sm = param as SettingMenu;
                    if (sm != null)
                    {
                        try
                        {
                            // Assumes a page is active, which holds once Start has selected one.
                            // If the current page cancels, the selection is not changed.
                            await _activeSettingsViewmodel.CanNavigateFromAsync();
                            SelectedSettingMenu = sm;
                        }
                        catch (OperationCanceledException)
                        {
                            // Bound menus have already moved to the clicked entry, so raising the
                            // unchanged value resets them to the current menu.
                            RaisePropertyChanged(() => SelectedSettingMenu);
                        }
                    }
                }
            }
            #endregion
        }
    }
