/*
 * Base for media item dialogs that take an encryption mode and a key, keeping the key's validation
 * error current. Setting either ItemKey or ItemMode runs ValidateKey, which adds or removes the
 * ItemKey error and so drives HasErrors and CanExecuteAccept. The key must be colon-separated hex
 * byte pairs, and when the mode's name starts with "aes" and three digits, the key length must
 * match that number of bits.
 */
using Panther.Core.Model;
using Panther.Core.Resources;
using System.Text.RegularExpressions;

namespace Panther.Core.ViewModels.Dialogs.Playlists
{
    public abstract class MediaItemDialogViewModelBase<TResult> : MessageDialogViewModel where TResult : struct
    {
        private string _itemKey = "";
        private EncryptionMode _itemMode;

        protected MediaItemDialogViewModelBase()
        {
        }

        /// <summary>
        /// Validates before raising, so that bindings see the updated error state.
        /// </summary>
        public string ItemKey
        {
            get
            {
                return _itemKey;
            }
            set
            {
                _itemKey = value;
                ValidateKey();
                RaisePropertyChanged(nameof(ItemKey));
                RaisePropertyChanged(nameof(CanExecuteAffirmative));
            }
        }

        public EncryptionMode ItemMode
        {
            get
            {
                return _itemMode;
            }
            set
            {
                _itemMode = value;
                RaisePropertyChanged(nameof(ItemMode));
                ValidateKey();
                RaisePropertyChanged(nameof(CanExecuteAffirmative));
            }
        }

        protected void ValidateKey()
        {
            // A null key or an EncryptionMode of None clears any error, so no key is needed when
            // there is no encryption.
            if (_itemKey == null || ItemMode == EncryptionMode.None)

            {
                RemoveError(nameof(ItemKey));
                return;
            }

            // This pattern is anchored only at the end, so a later check compares the match with
            // the whole string. It needs at least two pairs: "AB" fails, while "AB:CD" passes.
            Match itemKeyFormatMatch = Regex.Match(_itemKey, @"([0-9A-Fa-f]{2}[:])+([0-9A-Fa-f]{2})$");
            // Reads the bit count from the enum name. A mode named aes256... yields the group
            // "256".
            Match itemModeFormatMatch = Regex.Match(ItemMode.ToString(), @"^aes(\d{3}).*$");
            if (_itemKey.Length == 0)
            {
                AddError("Key cannot be empty", nameof(ItemKey));
            }
            else if (!itemKeyFormatMatch.Success)
            {
                AddError(string.Format(LocalStrings.Error_InvalidKeyFormat, nameof(ItemKey)), nameof(ItemKey));
            }
            else if (itemKeyFormatMatch.Value != _itemKey)
            {
                AddError(string.Format(LocalStrings.Error_InvalidKeyFormat, nameof(ItemKey)), nameof(ItemKey));
            }
            else if (itemModeFormatMatch.Success)
            {
                RemoveError(nameof(ItemKey));
                int keyLength = int.Parse(itemModeFormatMatch.Groups[1].Value);
                var cleanKeyString = _itemKey.Replace(":", "");
                // The bit count divided by 4 gives the number of hex digits. For example, 256
                // needs exactly 64 digits, which is 32 pairs once the colons are removed.
                if (cleanKeyString.Length > keyLength / 4)
                {
                    AddError("Key is too long for selected encryption mode", nameof(ItemKey));
                }
                else if (cleanKeyString.Length < keyLength / 4)
                {
                    AddError("Key is too short for selected encryption mode", nameof(ItemKey));
                }
            }
            else
            {
                RemoveError(nameof(ItemKey));
            }
        }

        public bool CanExecuteAccept
        {
            get
            {
                return !HasErrors;
            }
        }

        public virtual bool CanEditEncryption { get; }
    }
}
