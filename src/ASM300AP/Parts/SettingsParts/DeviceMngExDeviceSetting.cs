using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Lorvolin.Bus.Asx.FW.Common;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Parts.SettingsParts.SettingsInnerParts;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Properties;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Parts.SettingsParts
{
    /// <summary>
    /// The device manager's external devices: the devices of other systems (decoders, POS
    /// terminals) added, updated and deleted in ExDeviceInnerAnotherSystem, shown only with a licence
    /// for one of them and released when the tab lets the part go.
    /// </summary>
    public class DeviceMngExDeviceSetting : Grid
    {
        private readonly ExDeviceInnerAnotherSystem _inner;

        static DeviceMngExDeviceSetting()
        {
            // the tabs and lists selected inside the part stay inside it
            EventManager.RegisterClassHandler(typeof(DeviceMngExDeviceSetting), Selector.SelectedEvent,
                new RoutedEventHandler((sender, e) => e.Handled = true));
        }

        /// <summary>Creates the part in its window.</summary>
        /// <param name="window">The window holding the settings.</param>
        public DeviceMngExDeviceSetting(Window window)
        {
            if (ConstantManager.OptionList.Contains(LicenceKeyManage.OptionFunction.MultiVideoInfo) ||
                ConstantManager.OptionList.Contains(LicenceKeyManage.OptionFunction.RegisterFromRCSInfo) ||
                ConstantManager.OptionList.Contains(LicenceKeyManage.OptionFunction.MultiCameraPOSLink))
            {
                this._inner = new ExDeviceInnerAnotherSystem();
                this.Children.Add(this._inner);
            }
            else
            {
                this.Children.Add(new TextBlock { Text = MainAPResource.COM_MSG_TEXT_LICENCE_OUTOFUSE, Margin = new Thickness(10) });
            }
            this.Unloaded += this.OnUnloaded;
        }

        private void OnUnloaded(object sender, RoutedEventArgs e)
        {
            // a main-tab switch unloads the part inside its window: it is closed for good once it no longer reaches one
            DependencyObject top = this;
            while (LogicalTreeHelper.GetParent(top) != null) top = LogicalTreeHelper.GetParent(top);
            if (top is Window) return;
            ((IDisposable)this._inner)?.Dispose();
        }
    }
}
