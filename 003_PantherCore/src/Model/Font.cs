namespace Panther.Core.Model
{
    public class Font : DeviceModel
    {
        public override string FullName
        {
            get
            {
                // Null name maps to an empty full name.
                return Name ?? "";
            }
        }

        public string Name
        {
            get { return (string)GetValue("Name"); }
            set { SetValueNoTrackUndo(value, "Name"); }
        }
    }
}
