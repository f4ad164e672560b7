/*
 * Keeps each canvas's audio choice and the IsAudioFollowed flags on windows consistent, and builds
 * the list of audio choices offered for a canvas. The constructor stores the services and
 * subscribes to three messenger messages. A request to listen to a source or to follow a window
 * first clears the flag on the window the canvas currently follows, then applies the new choice
 * and sets the canvas's AudioMode. Property-change messages from windows and canvases recompute or
 * clear that flag, and CleanUp drops all three subscriptions.
 */
using MvvmCross.IoC;
using MvvmCross.Plugin.Messenger;
using Panther.Core.Model;
using Panther.Core.MVVM;
using Panther.Core.Providers;
using Panther.Core.ViewModels.Audio;
using System.Collections.Generic;
using System.Linq;

namespace Panther.Core.Services
{
		public class CanvasAudioProvider : ObservableObject, IAudioProvider
		{
				/// <summary>
				/// The three tokens are kept in fields so CleanUp can unsubscribe each one; an
				/// MvvmCross subscription normally lasts only while its token is still referenced.
				/// </summary>
				MvxSubscriptionToken _selectListenToSourceMessageToken;
				MvxSubscriptionToken _selectWindowToFollowMessageToken;
				MvxSubscriptionToken _propertyChangedMessageToken;


				#region Services
				[MvxInject]
				public IDeviceManagerService DeviceManagerService { get; set; }

				[MvxInject]
				public IConfigurationService ConfigurationService { get; set; }

				[MvxInject]
				public IMvxMessenger Messenger { get; set; }

				[MvxInject]
				public IUsageReportingService UsageReporting { get; set; }
				#endregion

				public CanvasAudioProvider(IDeviceManagerService deviceManagerService, IConfigurationService configurationService, IMvxMessenger messenger, IInteractionService interactionService, IUsageReportingService usageReporting)
				{
						DeviceManagerService = deviceManagerService;
						ConfigurationService = configurationService;
						Messenger = messenger;
						UsageReporting = usageReporting;
						// Subscribing from the constructor means the provider reacts to messages
						// as soon as it is built.
						Initialise();
				}

				#region IInitialise Members
				public void Initialise()
				{
						// With a null Messenger the tokens stay null and no messages are received.
						_selectListenToSourceMessageToken = Messenger?.Subscribe<RequestSelectListenToSourceMessage>(OnRequestSelectListenToSourceMessage);
						_selectWindowToFollowMessageToken = Messenger?.Subscribe<RequestSelectWindowToFollowMessage>(OnRequestSelectWindowToFollowMessage);
						_propertyChangedMessageToken = Messenger?.Subscribe<PropertyChangedMessage>(OnPropertyChangedMessage);
				}

				void OnRequestSelectListenToSourceMessage(RequestSelectListenToSourceMessage obj)
				{
						var canvas = obj.Canvas;
						// The old window's flag must be cleared before the source is set, or it
						// would still show as followed; AudioFollowWindow itself keeps its old
						// number.
						ClearSelectedFollowedWindow(canvas);
						canvas.AudioSource = obj.Channel;
						canvas.AudioMode = CanvasAudioMode.FromSource;
				}

				void ClearSelectedFollowedWindow(Canvas canvas)
				{
						// Windows are matched by number across the whole configuration. After
						// SetSelectedFollowedWindow stores 0 for no window, a match happens only
						// if some window has number 0.
						var selectedFollowedWindow = ConfigurationService.Configuration.Windows.FirstOrDefault(w => w.Number == canvas.AudioFollowWindow);
						if (selectedFollowedWindow != null)
								selectedFollowedWindow.IsAudioFollowed = false;
				}

				void OnRequestSelectWindowToFollowMessage(RequestSelectWindowToFollowMessage obj)
				{
						var canvas = obj.Canvas;
						ClearSelectedFollowedWindow(canvas);
						// A null window sets no flag and stores 0 as the followed window number,
						// but the mode still becomes FollowWindow.
						SetSelectedFollowedWindow(canvas, obj.Window);
						canvas.AudioMode = CanvasAudioMode.FollowWindow;
				}

				static void SetSelectedFollowedWindow(Canvas canvas, Window window)
				{
						if (window != null)
								window.IsAudioFollowed = true;
						canvas.AudioFollowWindow = window?.Number ?? 0;
				}

				public void CleanUp()
				{
						Messenger?.UnsubscribeGuarded(ref _selectListenToSourceMessageToken);
						Messenger?.UnsubscribeGuarded(ref _selectWindowToFollowMessageToken);
						Messenger?.UnsubscribeGuarded(ref _propertyChangedMessageToken);
				}

				void OnConfiguartionChanged(ConfigurationChangedMesssage obj)
				{
						Initialise();
				}

				void OnPropertyChangedMessage(PropertyChangedMessage obj)
				{
						if (obj.Sender is Window w)
						{
								if (obj.PropertyName == nameof(Canvas))
								{
										var canvas = w.Canvas;
										// This is recomputed when a window's Canvas changes. For
										// example, if window 3 moves to a canvas whose mode is
										// FollowWindow and whose AudioFollowWindow is 3, the flag
										// becomes true; in every other case it becomes false.
										w.IsAudioFollowed = canvas.AudioMode == CanvasAudioMode.FollowWindow && canvas.AudioFollowWindow == w.Number;
								}
						}
						else if (obj.Sender is Canvas canvas)
						{
								// A change of AudioSource on a canvas clears the followed window's
								// flag. AudioMode and AudioFollowWindow are left as they are.
								if (obj.PropertyName == nameof(Model.Canvas.AudioSource))
										ClearSelectedFollowedWindow(canvas);
						}
				}

				/// <summary>
				/// This is a lazy iterator, so each enumeration creates new view models. Items come
				/// in this order: none, the source header, one per audio-capable input, a blank
				/// entry, the window header, then one per window on this canvas. For a canvas with
				/// two audio inputs and no windows it yields seven items, the last being the
				/// placeholder text.
				/// </summary>
				public IEnumerable<AudioInputViewModel> GetAudioInputViewModelSourcesFor(Canvas canvas)
				{
						yield return ObjectCreator.CreateAndStart<NoneAudioInputViewModel>(new { canvas });

						yield return ObjectCreator.CreateAndStart<SeparatorAudioInputViewModel>(new { GroupName = "Listen to a source", CavnasAudioMode = CanvasAudioMode.FromSource });

						foreach (var output in canvas.Configuration.AllInputsAudioSupport)
						{
								yield return ObjectCreator.CreateAndStart<FromSourceAudioInputViewModel>(new { canvas, Channel = output });
						}

						yield return ObjectCreator.CreateAndStart<BlankFollowWindowAudioInputViewModel>(null);
						yield return ObjectCreator.CreateAndStart<SeparatorAudioInputViewModel>(new { GroupName = "Listen to a window", CavnasAudioMode = CanvasAudioMode.FollowWindow });

						// The query is deferred, so the Any() check below filters the windows
						// again.
						var windows = canvas.Configuration.Windows.Where(w => w.Canvas.Number == canvas.Number);
						foreach (var window in windows)
						{
								yield return ObjectCreator.CreateAndStart<FollowWindowAudioInputViewModel>(new { canvas, window });
						}

						if (!windows.Any())
								yield return ObjectCreator.CreateAndStart<SeparatorAudioInputViewModel>(new { GroupName = "          No windows added to this canvas." });
				}
				#endregion
		}
}
