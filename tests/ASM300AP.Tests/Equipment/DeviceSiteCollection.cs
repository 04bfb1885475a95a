using Xunit;

namespace ASM300AP.Tests.Equipment
{
    /// <summary>The tests that share the device site (and the program's one EquipmentManager) run one after the other.</summary>
    [CollectionDefinition(Name)]
    public class DeviceSiteCollection : ICollectionFixture<DeviceSite>
    {
        /// <summary>
        /// Must equal the name in the Collection attributes of the sharing test classes.
        /// </summary>
        public const string Name = "Device site";
    }
}
