using MvvmCross.Commands;
using MvvmCross.IoC;
using Panther.Core.Configurations;
using Panther.Core.Devices.ProductCode;
using Panther.Core.Extensions;
using Panther.Core.Model;
using Panther.Core.Model.ProductCode;
using Panther.Core.Providers;
using Panther.Core.Services;
using Panther.Core.Stores.IO;
using Panther.Core.ViewModels.Dialogs;
using System.Collections.ObjectModel;
using System.Threading.Tasks;

namespace Panther.Core.ViewModels.ConfigurationEditor;

/// <summary>
/// Provides a base view model for configurations which are defined by rules and can be 
/// serialized to and from a product code string.
/// </summary>

public abstract class RuledBasedConfigurationViewModel : BaseViewModel, IConfigurationViewModel
{
    /// <summary>
    /// Handles generation of the product code which is consistent to a particular version of a product.
    /// </summary>
    protected IProductCodeGenerator? CurrentProductCodeVersion;

	/// <summary>
	/// Called after all cards have been added to this instance.
	/// </summary>
	protected abstract void OnAfterPopulateViewModels();

	/// <summary>
	/// Called when the rules to determine the user experience should be created.
	/// </summary>
	protected abstract void OnCreateRules();

	/// <summary>
	/// Called when the product code export object needs to be created.
	/// </summary>
	protected abstract VWPConfigurationExport OnCreateConfigurationExport();

	/// <summary>
	/// Gets the name of this configuration which uniquely identifies it from other configurations
	/// by combining the device model name and the model number.
	/// </summary>
	public virtual string Name => Configuration?.SystemSettings?.ModelName + ' ' + Configuration?.SystemSettings?.ModelNumber;

    /// <summary>
    /// Gets or sets an instance of a <see cref="IConfigurationFactory"/> used to create an instance
    /// of a <see cref="IConfiguration"/> and can also be used for other tasks related to configuration
    /// creation.
    /// </summary>
    public IConfigurationFactory? ConfigurationFactory { get; set; }

    /// <summary>
    /// Gets or sets the slot view models for each card slot available in the configuration.
	/// </summary>
	public ObservableCollection<SlotViewModel> SlotViewModels { get; set; } = [];
	/// <summary>
	/// Gets all of the slot view models which are valid for the create rules.
	/// </summary>
    public IEnumerable<SlotViewModel> SlotViewModelsWithRules => SlotViewModels.Where(s => !s.ExcludedFromRules);

    /// <summary>
    /// Gets or sets a static list of card slots which are allowed to be modified.
    /// </summary>
    protected List<SlotViewModel> ChangeableSlotViewModels { get; set; } = [];

    /// <summary>
    /// Gets or sets a value indicating that this instance is a new configuration.
    /// </summary>
    public bool IsNewConfig { get; set; } = true;

    /// <summary>
    /// Step order matters: slot view models must exist before the populate hook and the rules, and
    /// rules must be applied before the product code and power figure are generated.
    /// </summary>
    public override void Start()
    {
        if (IsNewConfig)
        {
            // Only a new configuration is built by the factory; otherwise Configuration must be
            // set before Start or the populate step throws.
            Configuration = ConfigurationFactory!.Create();
        }

        PopulateViewModels();
        AfterPopulateViewModels();
        CreateRules();
        ApplyRules();
        GenerateProductCode();
        GeneratePowerUsageWatts();
    }

    /// <summary>
    /// Creates a <see cref="SlotViewModel"/> for each slot of the configuration.
    /// </summary>
    private void PopulateViewModels() => OnPopulateViewModels();

    /// <summary>
    /// Called to create a <see cref="SlotViewModel"/> for each slot of the configuration.
    /// </summary>
    protected virtual void OnPopulateViewModels()
    {
        foreach (Slot slot in Configuration!.Slots)
        {
            // Each slot view model receives this IsNewConfig, so an existing configuration keeps
            // the cards already in its slots.
            var slotViewModel = ObjectCreator.CreateAndStart<SlotViewModel>(new { Slot = slot, IsNewConfig });
            SlotViewModels.Add(slotViewModel);
        }
    }

    /// <summary>
    /// Called after all <see cref="SlotViewModel"/> instances have been been created.
    /// </summary>
    protected void AfterPopulateViewModels() => OnAfterPopulateViewModels();

    /// <summary>
    /// Used to register rules which determine the user experience.
    /// </summary>
    protected void CreateRules() => OnCreateRules();

    /// <summary>
    /// Applies registered rules to all views.
    /// </summary>
    public void ApplyRules() => OnApplyRules();

    /// <summary>
    /// Called to apply all rules for any change in the configuration.
    /// </summary>
    protected virtual void OnApplyRules()
    {
    }

    /// <summary>
    /// Generates the product code for this instance based on the current product type and version.
    /// </summary>
    public void GenerateProductCode()
    {
        // A new generator is created on every call, so it always matches the current product and
        // supported version.
        CurrentProductCodeVersion = ProductCodeGeneratorFactory.Create(SupportedProductCodeVersion, SelectedProduct, this);

        OnGenerateProductCode();
    }

    /// <summary>
    /// Called to generate the product code from this instance.
    /// </summary>
    protected virtual void OnGenerateProductCode()
    {
    }

    /// <summary>
    /// Default implementations produce no code and load nothing; derived configurations override
    /// the parts they support.
    /// </summary>
    public virtual string GenerateSlotProductCodes()
    {
        return string.Empty;
    }

    public virtual string GenerateMainBoardCode()
    {
        return string.Empty;
    }

    public virtual bool TryLoadSlotsFromProductCode(string slotCodes)
    {
        return false;
    }

    public virtual bool TryLoadMainBoardFromProductCode(string mainBoardCode)
    {
        return false;
    }

    public virtual bool TryLoadCPUFromProductCode(string cpuCode)
    {
        return false;
    }

    /// <summary>
    /// Called to generate the power usages in watts necessary for this configuration.
    /// </summary>
    public void GeneratePowerUsageWatts()
    {
        OnGeneratePowerUsageWatts();
    }

    /// <summary>
    /// Any override can implement additionalPower requirements here.
    /// </summary>
    protected virtual void OnGeneratePowerUsageWatts()
    {
    }

    /// <summary>
    /// Loads the settings into whether optional hardware is installed by translating information from the
    /// given product code.
    /// </summary>
    public bool LoadProductCode(string productCode) => OnLoadProductCode(productCode.ToUpperInvariant());

    /// <summary>
    /// Called to load the given product code into this instance.
    /// </summary>
    protected virtual bool OnLoadProductCode(string productCode) => true;

    /// <summary>
    /// Called when the new configuration has been accepted by the user.
    /// </summary>
    public void Accepted()
    {
        // The factory is completed before the OnAccepted hook runs.
        ConfigurationFactory!.Complete();
        OnAccepted();
    }

    /// <summary>
    /// Called when the new configuration has been accepted by the user.
    /// </summary>
    protected virtual void OnAccepted()
    {
    }

	/// <summary>
	/// The suggested file name is built from the current product code, for example
	/// "Export_ABC123.pdf" for product code "ABC123".
	/// </summary>
	private string ProductCodeFileName => $"Export_{ProductCode}.pdf";

	public virtual async Task ExportNewConfiguration(byte[] companyLogo, byte[] configImage)
    {
        var fileName = ProductCodeFileName;
        // fileName is passed by ref, so the file dialog can replace it with the name the user
        // picks.
        if (InteractionService!.TrySelectSingleFileSave(ref fileName, FileStore.GetOrCreateDirectoryInMyDocuments("Export"),
          "Select configuration export file name.", "PDF (*.pdf)|*.pdf"))
        {
            try
            {
                string filePath = Path.Combine(FileStore.GetOrCreateDirectoryInMyDocuments("Export"), fileName);

                var export = MvvmCross.Mvx.IoCProvider.Resolve<IConfigurationExportService>();
                // If no export service is registered, nothing is written and no message is shown.
                if (export != null)
                {
                    var productCodeExport = OnGenerateProductCodeExport(companyLogo, configImage);

                    await export?.GenerateAndSaveToPdfFile(productCodeExport, filePath);

                    await InteractionService.ShowContentDialogAsync("Export Configuration", $"Configuration exported successfully.\n\n{filePath}.", MessageDialogOptions.Affirmative, new DialogSettings()
                    {
                        AffirmativeButtonText = "Dismiss"
                    });
                }
            }
            catch (Exception ex)
            {

                await InteractionService.ShowContentDialogAsync("Export Configuration", $"Failed to export the configuration.\n\n{ex.Message}\n\nPlease correct the problem and try again or save as another filename.", MessageDialogOptions.Affirmative, new DialogSettings()
                {
                    AffirmativeButtonText = "Dismiss"
                });
            }
        }
    }

    /// <summary>
    /// Called to create the export object and attach the given images to it.
    /// </summary>
    protected virtual VWPConfigurationExport OnGenerateProductCodeExport(byte[] companyLogo, byte[] configImage)
    {
        var export = OnCreateConfigurationExport();
        export.CompanyLogo = companyLogo;
        export.ConfigurationImage = configImage;
        return export;
    }

    [MvxInject]
    public IFileStore FileStore { get; set; }

    /// <summary>
    /// Called to copy the product code to the clipboard.
    /// </summary>
    [WCCommand("CopyProductCodeToClipboard")]
    public void CopyProductCodeToClipboard()
    {
        ClipboardService!.SetText(ProductCode);
    }

    /// <summary>
    /// Gets the type of product the instance relates to.
    /// </summary>
    protected virtual string ProductCodeModelNumber { get; }

    /// <summary>
    /// Gets the main board code of the product the instance relates to.
    /// </summary>
    protected virtual string ProductMainBoardCode { get; }

    /// <summary>
    /// Gets the currently selected product.
    /// </summary>
    public BaseProductViewModel? SelectedProduct
    {
        get => _selectedProduct;
        set
        {
            // Assigning the same instance does nothing, so the hook and the change notification
            // only fire on a real change.
            if (value != _selectedProduct)
            {
                _selectedProduct = value;

                OnSelectedProductChanged();

                RaisePropertyChanged(nameof(SelectedProduct));
            }
        }
    }

    private BaseProductViewModel? _selectedProduct;

    /// <summary>
    /// Called when the currently selected product has changed.
    /// </summary>
    protected virtual void OnSelectedProductChanged()
    {
        // For an existing configuration, changing the product does not apply the rules again.
        if (IsNewConfig)
        {
            ApplyRules();
        }
    }

    /// <summary>
    /// Gets the version of the product code generator that this configuration supports.
    /// </summary>
    protected virtual int SupportedProductCodeVersion { get; }

    public IConfiguration? Configuration
    {
        get { return _configuration; }
        set
        {
            _configuration = value;
            RaisePropertyChanged(nameof(Configuration));
            // Name is built from Configuration, so it is raised whenever Configuration changes.
            RaisePropertyChanged(nameof(Name));
        }
    }

    private IConfiguration? _configuration;

    /// <summary>
    /// Gets or sets the product code for this instance.
    /// </summary>
    public virtual string ProductCode { get; set; }

    /// <summary>
    /// Gets or sets whether the device had a redundant power supply installed (two power supplies).
    /// </summary>
    public virtual bool HasRedundantPSU { get; set; }

    /// <summary>
    /// Gets or sets whether a 700 Watt power supply is enforced for the device.
    /// </summary>
    public virtual bool Is700WPsuEnforced { get; set; }

    /// <summary>
    /// Gets or sets whether an external air filter assembly was installed on the device.
    /// </summary>
    public virtual bool HasFilterAssembly { get; set; }

    /// <summary>
    /// Gets the power requirements of the device in Watts required by the device configuration.
    /// </summary>
    public virtual int RequiredPowerWatts { get; }
}
