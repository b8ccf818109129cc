using System.ComponentModel;

namespace SiedlerSim.Controls;

/// <summary>
/// Mono's combo box drops its selection whenever its bound list changes (a removed buff, a deleted
/// or re-sorted general); like on .NET, it shows the binding's current position again.
/// </summary>
public static class ComboBoxBinding
{
    public static void KeepSelectionOnListChanges(this ComboBox comboBox, IBindingList list)
    {
        ArgumentNullException.ThrowIfNull(list);

        list.ListChanged += (sender, e) => comboBox.SelectedIndex = comboBox.BindingContext[list].Position;
    }
}
