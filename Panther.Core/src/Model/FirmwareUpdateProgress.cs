/*
 * Carries one status string, set at construction and changeable later.
 */
namespace Panther.Core.Model
{
    public class FirmwareUpdateProgress
    {
        public string Status { get; set; }

        public FirmwareUpdateProgress(string status)
        {
            Status = status;
        }
    }
}
