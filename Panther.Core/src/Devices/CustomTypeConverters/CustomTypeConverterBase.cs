using Panther.Core.Model;

namespace Panther.Core.Devices.CustomTypeConverters
{
    /// <summary>
    /// Base of the property converters. DeviceModel creates one per conversion through
    /// ObjectCreator with a Permutation of the configuration and the model, the arguments of
    /// Create.
    /// </summary>
    public abstract class CustomTypeConverterBase : ICustomTypeConverter
    {
        public DeviceConfiguration Configuration { get; set; }

        /// <summary>
        /// The model whose property is converted.
        /// </summary>
        public DeviceModel Model { get; set; }

        public void Create(DeviceConfiguration configuration, DeviceModel model)
        {
            Configuration = configuration;
            Model = model;
        }

        public abstract string ConvertFrom(object value);

        public abstract object ConvertTo(string value);

        /// <summary>
        /// The unit's and the file's marks for "nothing": NULL, an empty text and the special tokens.
        /// </summary>
        protected static bool IsNoValue(string value)
            => string.IsNullOrWhiteSpace(value) || value == DeviceModel.NULL || value == DeviceModel.NoValue ||
               value == DeviceModel.Unassigned || value == DeviceModel.EmptyList;
    }
}
