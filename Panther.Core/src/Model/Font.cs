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

        /// <summary>
        /// A font resource is one name at one size; a name comes in several sizes.
        /// </summary>
        public int FontSize
        {
            get { return GetValue<int>("FontSize"); }
            set { SetValueNoTrackUndo(value, "FontSize"); }
        }
    }
}
