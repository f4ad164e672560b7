/*
 * Keeps cut-to-black states consistent across canvases, the viewports in their layouts, video
 * outputs, and output maps. Nothing happens until a configuration finishes loading. Then each
 * output's state is copied to its maps, every canvas's state is derived, and only after that does
 * the provider subscribe to property changes. Each change is sent to one rule that pushes the
 * value down or sideways and then derives canvas state again. A canvas is On only when every
 * viewport in its layout is On. The _isUpdating flag stops the handler's own writes from
 * triggering further rules while it runs.
 */
using MvvmCross.IoC;
using MvvmCross.Plugin.Messenger;
using Panther.Core.Devices;
using Panther.Core.Model;
using Panther.Core.MVVM;
using System.Linq;

namespace Panther.Core.Services
{
		public class CanvasCutToBlackProvider : ObservableObject, ICanvasCutToBlackProvider
		{
				MvxSubscriptionToken _propertyChangedMessageToken;
				MvxSubscriptionToken _configurationLoadCompletedMessageToken;

				/// <summary>
				/// This flag is true while a rule is running. Change messages raised by the rule's
				/// own CutToBlack writes that arrive during that time are ignored.
				/// </summary>
				bool _isUpdating;

				#region Services
				[MvxInject]
				public IConfigurationService ConfigurationService { get; set; }

				[MvxInject]
				public IMvxMessenger Messenger { get; set; }

				[MvxInject]
				public IUsageReportingService UsageReporting { get; set; }
				#endregion

				public CanvasCutToBlackProvider(IConfigurationService configurationService, IMvxMessenger messenger, IInteractionService interactionService, IUsageReportingService usageReporting)
				{
						ConfigurationService = configurationService;
						Messenger = messenger;
						UsageReporting = usageReporting;
						Initialise();
				}

				#region IInitialise Members
				public void Initialise()
				{
						_configurationLoadCompletedMessageToken = Messenger?.Subscribe<ConfigurationLoadCompletedMessage>(OnConfigurationLoadCompleted);
				}

				public void CleanUp()
				{
						// The property-change token is still null if no configuration has finished
						// loading.
						Messenger?.UnsubscribeGuarded(ref _propertyChangedMessageToken);
						Messenger?.UnsubscribeGuarded(ref _configurationLoadCompletedMessageToken);
				}

				void OnConfigurationLoadCompleted(ConfigurationLoadCompletedMessage message)
				{
						// Maps are aligned with their outputs before the canvas state is derived,
						// so the derivation sees consistent values.
						foreach (var o in message.Configuration.AllVideoOutputs)
								SetOutputMaps(o, o.CutToBlack);

						DeduceCanvasCutToBlack(message.Configuration);

						// Subscribing only after the first pass keeps those initial writes from
						// firing the rules.
						_propertyChangedMessageToken = Messenger?.Subscribe<PropertyChangedMessage>(OnPropertyChangedMessage);
				}

				void OnPropertyChangedMessage(PropertyChangedMessage obj)
				{
						if (_isUpdating) return;
						_isUpdating = true;
						switch (obj.Sender)
						{
								// A viewport whose Layout changes takes on the cut-to-black state
								// of that layout's canvas.
								case IViewport viewport when obj.PropertyName == nameof(Model.Layout):
										RULE_AddingViewportsWillInheritTheCurrentCanvasCutToBlack(viewport);
										break;
								case Canvas canvas when obj.PropertyName == nameof(Model.Canvas.CutToBlack):
										RULE_CanvasCutToBlackChangesWillSetAllTheCurrentCanvasViewports(canvas, (CutToBlack)obj.NewValue);
										break;
								// Output maps whose Layout is a NoLayout are ignored here.
								case OutputMap outputMap when obj.PropertyName == nameof(Model.OutputMap.CutToBlack) && outputMap.Layout is not NoLayout:
										// A map change is written to its connector and then to
										// every sibling map on that connector.
										RULE_OutputMapCutToBlackChangesWillPropagateToParentAndSiblings(outputMap, (CutToBlack)obj.NewValue);
										break;
								case VideoOutputConnector output when obj.PropertyName == nameof(VideoOutputConnector.CutToBlack):
										RULE_OutputCutToBlackChangesWillPropagateToChildren(output, (CutToBlack)obj.NewValue);
										break;
						}
						_isUpdating = false;
				}

				void RULE_AddingViewportsWillInheritTheCurrentCanvasCutToBlack(IViewport viewport)
				{
						viewport.CutToBlack = viewport.Layout.Canvas.CutToBlack;
				}

				void RULE_CanvasCutToBlackChangesWillSetAllTheCurrentCanvasViewports(Canvas canvas, CutToBlack newValue)
				{
						SetCanvasCutToBlack(canvas, newValue);
						// All layouts in the configuration are derived again, so any other layout
						// holding a changed output or map also gets its canvas updated.
						DeduceCanvasCutToBlack(canvas.Configuration);
				}

				void RULE_OutputMapCutToBlackChangesWillPropagateToParentAndSiblings(OutputMap outputMap, CutToBlack newValue)
				{
						var output = outputMap.OutputConnector;
						output.CutToBlack = newValue;
						SetOutputMaps(output, newValue);
						DeduceCanvasCutToBlack(output.Configuration);
				}

				void RULE_OutputCutToBlackChangesWillPropagateToChildren(VideoOutputConnector output, CutToBlack newValue)
				{
						SetOutputMaps(output, newValue);
						DeduceCanvasCutToBlack(output.Configuration);
				}

				static void SetOutputMaps(VideoOutputConnector output, CutToBlack value)
				{
						foreach (var om in output.OutputMaps)
								om.CutToBlack = value;
				}

				void DeduceCanvasCutToBlack(Devices.DeviceConfiguration configuration)
				{
						foreach (var layout in configuration.Layouts)
								DeduceCanvasCutToBlack(layout);
				}

				void DeduceCanvasCutToBlack(Layout layout)
				{
						// A null or empty layout leaves its canvas unchanged. Without this check,
						// All() over an empty list would return true and set On.
						if (layout?.OutputList == null || layout.OutputList.Count <= 0) return;
						// For example, viewports On, On, Off give Off, and all On gives On. If a
						// canvas has several layouts, the one processed last decides the result.
						layout.Canvas.CutToBlack = layout.OutputList.All(o => o.CutToBlack == CutToBlack.On) ? CutToBlack.On : CutToBlack.Off;
				}

				void SetCanvasCutToBlack(Canvas canvas, CutToBlack value)
				{
						foreach (var layout in canvas.LayoutList)
								SetLayoutCutToBlack(layout, value);
				}

				void SetLayoutCutToBlack(Layout layout, CutToBlack value)
				{
						foreach (var viewport in layout.OutputList)
						{
								// A viewport is either an OutputMap, which acts through its
								// connector, or is cast directly to a VideoOutputConnector. Any
								// other IViewport type throws InvalidCastException.
								var output = viewport is OutputMap ? viewport.OutputConnector : (VideoOutputConnector)viewport;
								output.CutToBlack = value;
								SetOutputMaps(output, value);
						}

						layout.Canvas.CutToBlack = value;
				}
				#endregion
		}
}
