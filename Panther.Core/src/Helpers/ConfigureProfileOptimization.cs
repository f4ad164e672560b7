using System;
using System.IO;
using System.Runtime;

namespace Panther.Core.Helpers
{
    /// <summary>
    /// Turns on multi-core JIT: the methods compiled at start are recorded in a profile in a folder under the
    /// user's documents, and on the next start they are compiled ahead on other cores. Where the runtime or the
    /// folder does not allow it, the program starts without.
    /// </summary>
    public class ConfigureProfileOptimization
    {
        private const string ProfileFileName = "Startup.profile";

        public void Apply(string folder)
        {
            try
            {
                var profileRoot = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), folder);
                Directory.CreateDirectory(profileRoot);
                ProfileOptimization.SetProfileRoot(profileRoot);
                ProfileOptimization.StartProfile(ProfileFileName);
            }
            catch (Exception)
            {
            }
        }
    }
}
