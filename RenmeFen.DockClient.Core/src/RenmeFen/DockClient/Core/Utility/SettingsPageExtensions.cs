/*
 * Ties a control property to a property on a SettingsPage through WinForms data binding, either as
 * is or with bool values inverted, and removes such bindings again. Each bind method returns null
 * when the component or either property name is missing. Otherwise it returns the Binding, which
 * can be passed to the second UnbindSetting overload; the first overload finds a binding by its
 * names instead.
 */
using Common.Settings;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace RenmeFen.DockClient.Core.Utility
{
    public static class SettingsPageExtensions
    {
        /// <summary>
        /// DataBindings.Add creates the Binding from these arguments and attaches it in one step.
        /// </summary>
        public static Binding BindSetting(this SettingsPage settingsPage, IBindableComponent component, string componentProperty, string settingsProperty, bool formattingEnabled = false)
        {
            if (component == null
                || string.IsNullOrWhiteSpace(componentProperty)
                || string.IsNullOrWhiteSpace(settingsProperty))
                return null;

            // Binding writes to the settings page as soon as the control property changes, not on
            // validation.
            return component.DataBindings.Add(componentProperty, settingsPage, settingsProperty, formattingEnabled, DataSourceUpdateMode.OnPropertyChanged);
        }

        public static Binding BindInvertedSetting(this SettingsPage settingsPage, IBindableComponent component, string componentProperty, string settingsProperty, bool formattingEnabled = false)
        {
            if (component == null
                || string.IsNullOrWhiteSpace(componentProperty)
                || string.IsNullOrWhiteSpace(settingsProperty))
                return null;

            // The same handler serves Format and Parse because inverting a bool twice gives the
            // original value.
            var Bind = new Binding(componentProperty, settingsPage, settingsProperty, formattingEnabled, DataSourceUpdateMode.OnPropertyChanged);
            Bind.Format += Binding_InvertBool;
            Bind.Parse += Binding_InvertBool;

            // The handlers are attached before the binding is added, so the first value pushed to
            // the control is already inverted; a true setting shows as false.
            component.DataBindings.Add(Bind);
            return Bind;
        }

        private static void Binding_InvertBool(object sender, ConvertEventArgs e)
        {
            // Non-bool values pass through unchanged.
            if (e.Value is bool Val)
                e.Value = !Val;
        }

        public static void UnbindSetting(this SettingsPage settingsPage, IBindableComponent component, string componentProperty, string settingsProperty)
        {
            if (component == null
                || string.IsNullOrWhiteSpace(componentProperty)
                || string.IsNullOrWhiteSpace(settingsProperty))
                return;

            //Find instances that match the bind and remove them
            foreach(var Bind in component.DataBindings.OfType<Binding>())
            {
                //Match
                if (component != Bind.BindableComponent)
                    continue;
                // The data source is compared by reference, so a binding with the same names on
                // another settings page is left alone.
                if (Bind.DataSource != settingsPage)
                    continue;
                // Only bindings whose control update mode is OnPropertyChanged are matched.
                if (Bind.ControlUpdateMode != ControlUpdateMode.OnPropertyChanged)
                    continue;
                // The names are compared with string equality, which is case-sensitive, so they
                // must be given exactly as they were bound.
                if (Bind.BindingMemberInfo.BindingMember != settingsProperty)
                    continue;
                if (Bind.PropertyName != componentProperty)
                    continue;

                //found it!
                component.DataBindings.Remove(Bind);
                // Returns at the first match, so enumeration does not continue after Remove has
                // changed the collection; a second identical binding stays.
                return;
            }
        }

        /// <summary>
        /// Removes the exact Binding object, such as one returned by BindSetting or
        /// BindInvertedSetting, without matching names.
        /// </summary>
        public static void UnbindSetting(this SettingsPage settingsPage, IBindableComponent component, Binding binding)
        {
            if (component == null
                || binding == null)
                return;


            //found it!
            component.DataBindings.Remove(binding);
            return;
        }
    }
}
