/*
 * Base for output connectors, with type "Out" and aliases such as "s3o2". Each instance subscribes
 * weakly to ResolutionPropertyChangedMessage when constructed and re-raises change notification
 * for Resolutions, so bindings re-read the list. OnClosing unsubscribes before the base closes.
 * The list contains configuration resources that the owning output card supports for this
 * connector, sorted by size and rate.
 */
using MvvmCross;
using MvvmCross.IoC;
using MvvmCross.Plugin.Messenger;
using Panther.Core.Services;
using System.Collections.Generic;
using System.Linq;

namespace Panther.Core.Model
{
    public abstract class OutputConnector : Connector
    {
        public OutputConnector()
        {
            // Resolves the messenger from the IoC container directly; the token is kept so
            // OnClosing can unsubscribe.
            _resolutionPropertyChangedMessageMessageToken = Mvx.IoCProvider.Resolve<IMvxMessenger>().Subscribe<ResolutionPropertyChangedMessage>(OnResolutionPropertyChanged, MvxReference.Weak);
        }
        MvxSubscriptionToken _resolutionPropertyChangedMessageMessageToken;
        protected override void OnClosing()
        {
            Messenger?.UnsubscribeGuarded(ref _resolutionPropertyChangedMessageMessageToken);

            base.OnClosing();
        }
        [MvxInject] public IEquipmentManagerService EquipmentManagerService { get; set; }

        public override string ConnectorType { get { return "Out"; } }
        public override string AliasFormat { get { return "s{0}o{1}"; } }

        /// <summary>
        /// Alias form for a cloned output pair; for example, slot 3 with outputs 1 and 2 gives
        /// "s3o1/o2".
        /// </summary>
        public string ClonedOutputAliasFormat { get { return "s{0}o{1}/o{2}"; } }

        void OnResolutionPropertyChanged(ResolutionPropertyChangedMessage obj)
        {
            RaisePropertyChanged(nameof(Resolutions));
        }

        public virtual IEnumerable<Resolution> Resolutions
        {
            get
            {
                var outputCard = Card as OutputCard;

                // Only entries that the card supports with a positive pixel clock are kept. Tuple
                // ordering sorts by HActive, then VActive, so 3840x2160 comes before 1920x1080,
                // and equal sizes put higher VFrequency first. The filter calls
                // IsSupportedResolution on Card cast to OutputCard, so the card must be an
                // OutputCard when the list is enumerated.
                return Configuration.Resources.VideoOutputResolutions
                                .Where(r => outputCard.IsSupportedResolution(r, this) && r.PixelClock > 0)
                                .OrderByDescending(r => (r.HActive, r.VActive))
                                .ThenByDescending(r => r.VFrequency)
                                // allows getting progressive as first preference but still able to see and choose interlaced
                                .ThenBy(r => r.ScanType);
            }
        }
    }
}
