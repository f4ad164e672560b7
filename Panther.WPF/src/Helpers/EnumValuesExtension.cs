using System.Windows.Markup;

namespace Panther.WPF.Helpers
{
    /// <summary>
    /// The values of an enum named by its full type name, as the choices of a ComboBox bound to a property of
    /// that enum: {helpers:EnumValues Panther.Core.Model.ColourScale}. The type is looked up in the loaded
    /// Panther assemblies when the view loads.
    /// </summary>
    [MarkupExtensionReturnType(typeof(Array))]
    public class EnumValuesExtension : MarkupExtension
    {
        public EnumValuesExtension()
        {
        }

        public EnumValuesExtension(string typeName)
        {
            TypeName = typeName;
        }

        [ConstructorArgument("typeName")]
        public string TypeName { get; set; }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            var type = AppDomain.CurrentDomain.GetAssemblies()
                .Where(a => !a.IsDynamic)
                .Select(a => a.GetType(TypeName))
                .FirstOrDefault(t => t != null);
            if (type == null || !type.IsEnum)
            {
                throw new ArgumentException($"{TypeName} is not an enum type.");
            }
            return Enum.GetValues(type);
        }
    }
}
