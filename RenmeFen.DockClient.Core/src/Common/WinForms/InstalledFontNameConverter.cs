namespace Common.WinForms
{
    using System.ComponentModel;
    using System.Drawing.Text;
    using System.Linq;

    /// <summary>
    /// Property-grid converter that offers the installed font family names as a fixed drop-down
    /// list.
    /// </summary>
    public class InstalledFontNameConverter : StringConverter
    {
        static readonly InstalledFontCollection _Fonts = new InstalledFontCollection();

        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            // Exclusive means the grid accepts only listed names, not free text.
            return true;
        }

        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            // Blank names are dropped and the names are sorted, with duplicates removed.
            return new StandardValuesCollection(
                _Fonts.Families
                .Select(x => x.Name)
                .Where(x => !string.IsNullOrWhiteSpace(x))
                .OrderBy(x => x)
                .Distinct()
                .ToArray()
            );
        }
    }
}
