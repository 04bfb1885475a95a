using Xunit;

namespace ASM300AP.Tests.Database
{
    /// <summary>Tests that share the stand-in (and the program's logged-on user) run one after another.</summary>
    [CollectionDefinition(Name)]
    public sealed class AsdbServerCollection : ICollectionFixture<AsdbServerFixture>
    {
        public const string Name = "AsdbServer";
    }
}
