using FluentFTP;
using Panther.Core.MVVM;

namespace Panther.Core.Model
{
    /// <summary>
    /// Used to show an named item with Succeded and Skipped state's...
    /// </summary>
    public class FtpFileItem : MvxModel
    {
        public FtpFileItem(string filename)
        {
            Name = filename;
            Result = new FtpResult();
        }

        public FtpResult Result
        {
            get { return (FtpResult)GetValue("Result"); }
            set
            {
                // StatusMessage depends on Result, so it is raised as well.
                SetValueNoTrackUndo(value, "Result");
                RaisePropertyChanged("StatusMessage");
            }
        }

        /// <summary>
        /// Gets or sets a flag indicating if the file is selected for deleting
        /// </summary>
        public bool IsSelected
        {
            get { return (bool)GetValue("IsSelected"); }
            set { SetValueNoTrackUndo(value, "IsSelected"); }
        }

        public bool IsSuccess
        {
            get { return (bool)GetValue("IsSuccess"); }
            set { SetValueNoTrackUndo(value, "IsSuccess"); }
        }

        public string Name { get; private set; }

        /// <summary>
        /// Checked in order Failed, Skipped, Success; an empty result gives "".
        /// </summary>
        public string StatusMessage
        {
            get
            {
                if (Result.IsFailed)
                    return "Failed";
                if (Result.IsSkipped)
                    return "Skipped";
                if (Result.IsSuccess)
                    return "Success";
                return "";
            }
        }
    }
}
