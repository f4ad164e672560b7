using System.Configuration;
using System.IO;

namespace Panther.WPF.Helpers
{
    /// <summary>
    /// A damaged per-user configuration file (user.config) makes every read of the configuration throw, the
    /// launcher's appSettings included. CheckSettings opens it once and deletes it if it cannot be read, so the
    /// defaults apply again.
    /// </summary>
    public class UserSettingsFileFixer
    {
        private const string UserConfigFileName = "user.config";

        public void CheckSettings()
        {
            try
            {
                ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.PerUserRoamingAndLocal);
            }
            catch (ConfigurationErrorsException ex)
            {
                var fileName = ex.Filename ?? (ex.InnerException as ConfigurationErrorsException)?.Filename;
                try
                {
                    // Only the per-user file is removed: the program's own configuration beside it stays.
                    if (string.Equals(Path.GetFileName(fileName), UserConfigFileName, StringComparison.OrdinalIgnoreCase) && File.Exists(fileName))
                    {
                        File.Delete(fileName);
                    }
                }
                catch (Exception)
                {
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
