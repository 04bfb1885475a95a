/*
 * Checks the settings' input-check classes, each built from the entered text and a minimum and
 * maximum length, by calling CheckInputData or eliminateZero.
 */
using Lorvolin.Bus.Asx.Gui.GuiLib;
using Xunit;

namespace ASM300AP.Tests.Framework
{
    /// <summary>The checks of texts entered in the settings.</summary>
    public class InputCheckTests
    {
        [Theory]
        [InlineData("192.168.0.10", true)]
        [InlineData("0.1.2.3", false)]
        [InlineData("192.168.0.256", false)]
        [InlineData("192.168.0", false)]
        [InlineData("192.168..1", false)]
        [InlineData("camera01", false)]
        public void DeviceAddressMustBeAnIPv4Address(string address, bool valid)
        {
            Assert.Equal(valid, new CheckAddress(address, 1, 255).CheckInputData());
        }

        [Fact]
        public void LeadingZerosAreDroppedFromAnAddress()
        {
            var check = new CheckAddress("192.168.000.010");
            string address = null;

            // Zero-padded parts are shortened and the result is written both to the ref argument
            // and back into Text.
            Assert.True(check.eliminateZero(ref address));
            Assert.Equal("192.168.0.10", address);
            Assert.Equal("192.168.0.10", check.Text);
            // Text no longer holds any padding, so the call reports false but still hands back the
            // address.
            Assert.False(check.eliminateZero(out address));
            Assert.Equal("192.168.0.10", address);
            // A host name is not an address, so there is nothing to shorten and false is returned.
            Assert.False(new CheckAddress("host.example").eliminateZero(ref address));
        }

        [Fact]
        public void ProxyMayBeAHostNameOrLeftEmpty()
        {
            Assert.True(new CheckProxyAddress("proxy-01.example.local", 0, 255).CheckInputData());
            // Empty text passes only because the minimum length is 0; the last line refuses it
            // once the minimum is 1.
            Assert.True(new CheckProxyAddress("", 0, 255).CheckInputData());
            Assert.False(new CheckProxyAddress("-proxy.example", 0, 255).CheckInputData());
            Assert.False(new CheckProxyAddress("proxy_01", 0, 255).CheckInputData());
            Assert.False(new CheckProxyAddress("", 1, 255).CheckInputData());
        }

        [Theory]
        [InlineData("80", true)]
        [InlineData("0", false)]
        [InlineData("8O", false)]
        public void PortNumbersAreDigitsFromOneTo65535(string port, bool valid)
        {
            // "8O" ends in a letter O, not a zero, so it fails as not all digits.
            Assert.Equal(valid, new CheckEquipmentHttpPortNo(port, 1, 5).CheckInputData());
        }

        [Theory]
        [InlineData("Entrance camera", true)]
        [InlineData("Gate A/B", false)]
        public void NamesHoldNoCharactersReservedForFilesAndLists(string name, bool valid)
        {
            Assert.Equal(valid, new CheckStringName(name, 1, 16).CheckInputData());
        }

        [Fact]
        public void LengthIsCheckedBeforeCharacters()
        {
            // The text is 17 characters against a maximum of 16 and holds only allowed characters,
            // so the length alone makes it fail.
            Assert.False(new CheckStringName("seventeen letters", 1, 16).CheckInputData());
        }

        [Theory]
        [InlineData("abc12345", true)]
        [InlineData("abcdefgh", false)]
        [InlineData("abc 12345", false)]
        public void PasswordOfPolicyAHasLettersAndDigits(string password, bool valid)
        {
            Assert.Equal(valid, new CheckASMUserPassword(password, 8, 32, CheckASMUserPassword.PolicyType.TypeA).CheckInputData());
        }

        [Fact]
        public void UserIdsAndKeysTakeOnlyTheirCharacters()
        {
            Assert.True(new CheckUserId("operator_01@site", 4, 32).CheckInputData());
            Assert.False(new CheckUserId("oper ator", 4, 32).CheckInputData());
            Assert.True(new CheckEncryptionKey("K3y!#$%&", 8, 32).CheckInputData());
            // Eight characters, within the length limits, so the refusal comes from the characters
            // themselves.
            Assert.False(new CheckEncryptionKey("キーキーキーキー", 8, 32).CheckInputData());
        }
    }
}
