/*
 * Fills a ComboBox with key/text pairs and reads back the selected key. SetItems takes
 * caller-supplied pairs, while SetItemsFromEnum builds one pair per enum value, with the value's
 * description as its text. Both then bind the box to its own Items, so each pair's Key is the
 * value and its Value is the text shown. GetSelectedItem reads the chosen key.
 */
namespace Common.WinForms
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using TheBlackRoom.Core.Utility;

    using TheBlackRoom.Core.Extensions;


    // https://code.msdn.microsoft.com/windowsdesktop/ValueMember-and-DisplayMemeber-9a89c89c/sourcecode?fileId=151739&pathId=983186684

    public static class ComboBoxExtensions
    {
        static public void SetItems<T>(
            this ComboBox comboBox,
            IEnumerable<KeyValuePair<T, string>> items)
        {
            // Clearing DataSource first is needed because WinForms refuses changes to Items while
            // a data source is bound.
            comboBox.DataSource = null;
            foreach(var item in items)
                comboBox.Items.Add(item);

            comboBox.ValueMember = nameof(KeyValuePair<T, string>.Key);
            comboBox.DisplayMember = nameof(KeyValuePair<T, string>.Value);
            // Binding the box to its own Items is what makes ValueMember and DisplayMember take
            // effect for the added pairs.
            comboBox.DataSource = comboBox.Items;
        }

        static public void SetItemsFromEnum<T>(
            this ComboBox comboBox,
            bool useDeclarationOrder = false) where T: struct, Enum
        {
            comboBox.DataSource = null;
            // Without the flag, Enum.GetValues returns the values sorted by their underlying
            // number rather than by their order in the declaration.
            foreach(var item in useDeclarationOrder ? EnumOrder.GetOrderedValues(typeof(T)): Enum.GetValues(typeof(T)))
                comboBox.Items.Add(new KeyValuePair<T, string>((T)item, ((Enum)item).GetDescription()));

            comboBox.ValueMember = nameof(KeyValuePair<T, string>.Key);
            comboBox.DisplayMember = nameof(KeyValuePair<T, string>.Value);
            comboBox.DataSource = comboBox.Items;
        }

        static public T GetSelectedItem<T>(this ComboBox comboBox)
        {
            // With nothing selected, the result is default(T), for example 0 for int or null for a
            // reference type.
            if (comboBox.SelectedIndex == -1)
                return default(T);

            return (T)comboBox.SelectedValue;
        }
    }
}
