using System;
using System.Windows;
using System.Windows.Controls;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Parts.SettingsParts.SettingsInnerParts;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Parts.SettingsParts
{
    /// <summary>
    /// The device manager's external devices: the devices of other systems (decoders, POS
    /// terminals) added, updated and deleted in ExDeviceInnerAnotherSystem, released when the tab
    /// lets the part go.
    /// </summary>
    public class DeviceMngExDeviceSetting : Grid
    {
        private readonly ExDeviceInnerAnotherSystem _inner = new ExDeviceInnerAnotherSystem();

        /// <summary>Creates the part in its window.</summary>
        /// <param name="window">The window holding the settings.</param>
        public DeviceMngExDeviceSetting(Window window)
        {
            this.Children.Add(this._inner);
            this.Unloaded += this.OnUnloaded;
        }

        private void OnUnloaded(object sender, RoutedEventArgs e)
        {
            ((IDisposable)this._inner).Dispose();
        }
    }
}
