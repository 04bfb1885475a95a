using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Lorvolin.Bus.Asx.FW.Common;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Properties;
using MahApps.Metro.Controls;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Dialogs
{
    /// <summary>
    /// Enters a licence key of this PC (its MPRID is shown) into the licence list, or replaces an
    /// entered one. The key is checked by LicenceKeyManage; a key that is not valid for this PC is refused.
    /// The key is only entered here: the licence page registers the entered keys.
    /// </summary>
    public partial class ReleaseKeyDialog : MetroWindow
    {
        private const int PART_LENGTH = 4;

        /// <summary>The entered key replaced by the new one; empty for a new key.</summary>
        private readonly string _registKey;

        /// <summary>The date of the replaced key, as the licence list shows it.</summary>
        private readonly string _registDate;

        /// <summary>
        /// Creates the dialog.
        /// </summary>
        /// <param name="registKey">the entered key to replace (without hyphens); empty for a new key</param>
        /// <param name="registDate">the date of that key as the licence list shows it</param>
        public ReleaseKeyDialog(string registKey, string registDate)
        {
            InitializeComponent();
            _registKey = registKey ?? string.Empty;
            _registDate = registDate;

            string mprid = LicenceKeyManage.Instance.MPRIDInfo;
            txtMPRID.Text = mprid.Length == 16
                ? string.Join("-", Enumerable.Range(0, 4).Select(i => mprid.Substring(i * PART_LENGTH, PART_LENGTH)))
                : string.Empty;

            if (_registKey.Length == PART_LENGTH * 4)
            {
                KeyBox1.Text = _registKey.Substring(0, PART_LENGTH);
                KeyBox2.Text = _registKey.Substring(PART_LENGTH, PART_LENGTH);
                KeyBox3.Text = _registKey.Substring(PART_LENGTH * 2, PART_LENGTH);
                KeyBox4.Text = _registKey.Substring(PART_LENGTH * 3, PART_LENGTH);
            }
            KeyBox1.Focus();
        }

        /// <summary>Moves to the next box when one is full; OK needs four full boxes.</summary>
        private void KeyBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            TextBox box = (TextBox)sender;
            if (box.Text.Length >= PART_LENGTH && box.IsKeyboardFocused)
            {
                box.MoveFocus(new System.Windows.Input.TraversalRequest(System.Windows.Input.FocusNavigationDirection.Next));
            }
            OkButton.IsEnabled = new[] { KeyBox1, KeyBox2, KeyBox3, KeyBox4 }.All(b => b.Text.Length == PART_LENGTH);
        }

        private void OkButton_Click(object sender, RoutedEventArgs e)
        {
            string key = KeyBox1.Text + KeyBox2.Text + KeyBox3.Text + KeyBox4.Text;
            string registrationNo = string.Empty;
            string usageCode = string.Empty;
            string destinationCode = string.Empty;
            string termCode = string.Empty;
            bool keyIsValid = false;
            int keyKind = 0;

            // the key must be one of this PC, and what it licenses must be known
            if (!LicenceKeyManage.Instance.GetCheckRegistKeyInfo(key, ref registrationNo, ref usageCode, ref destinationCode, ref termCode)
                || !LicenceKeyManage.Instance.CheckRegistKeyIntegrity(usageCode, termCode, ref keyIsValid, ref keyKind)
                || !keyIsValid)
            {
                MessageBox.Show(SettingMessageResource.COM_MSG_TEXT_REGISTKEY_INPUT_ERROR1 + "\r\n" + SettingMessageResource.COM_MSG_TEXT_REGISTKEY_INPUT_ERROR2,
                    SettingMessageResource.COM_MSG_CAPTION_INPUTERR, MessageBoxButton.OK, MessageBoxImage.Warning, MessageBoxResult.OK);
                KeyBox1.Focus();
                return;
            }

            // a key is in the list once
            if (key != _registKey
                && (LicenceKeyManage.Instance.RegistKeyInfoMain.Any(m => m.RegistKey == key)
                    || LicenceKeyManage.Instance.RegistKeyInfoOption.Any(o => o.RegistKey == key)))
            {
                MessageBox.Show(SettingMessageResource.COM_MSG_TEXT_DUPLICATION, SettingMessageResource.COM_MSG_CAPTION_DUPLICATION,
                    MessageBoxButton.OK, MessageBoxImage.Warning, MessageBoxResult.OK);
                return;
            }

            if (_registKey.Length > 0)
            {
                LicenceKeyManage.Instance.DeleteRegistKeyInfo(_registKey, _registDate, (int)LicenceKeyManage.RegistKeyRegExistence.Unregister);
            }

            int registryCategory;
            switch (keyKind)
            {
                case 2:
                    registryCategory = (int)LicenceKeyManage.RegistKeyMenuFunction.Demo;
                    break;
                case 4:
                    registryCategory = (int)LicenceKeyManage.RegistKeyOptionFunction.Retail;
                    break;
                default:
                    registryCategory = (int)LicenceKeyManage.RegistKeyMenuFunction.Retail;
                    break;
            }
            if (!LicenceKeyManage.Instance.AddRegistKeyInfo(registrationNo, usageCode, key, (int)LicenceKeyManage.RegistKeyRegExistence.Unregister,
                registryCategory, new DateTime(0)))
            {
                MessageBox.Show(SettingMessageResource.COM_MSG_TEXT_REGISTKEY_INPUT_ADDERROR, SettingMessageResource.COM_MSG_CAPTION_REGISTKEY_INPUT_ADDERROR,
                    MessageBoxButton.OK, MessageBoxImage.Warning, MessageBoxResult.OK);
                return;
            }
            DialogResult = true;
        }
    }
}
