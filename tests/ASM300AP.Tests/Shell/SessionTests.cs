using System.Collections.Generic;
using System.Reflection;
using ASM300AP.Tests.Database;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Assistants;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Controllers;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Properties;
using Lorvolin.Bus.Asx.Logic.Setting.Common;
using Xunit;

namespace ASM300AP.Tests.Shell
{
    /// <summary>
    /// What a session of the main window leaves behind: the log texts of what the user did.
    /// </summary>
    [Collection(AsdbServerCollection.Name)]
    public sealed class SessionTests
    {
        [Fact]
        public void EveryLogNameTheLogClassAsksForHasAText()
        {
            foreach (PropertyInfo property in typeof(LogResource).GetProperties(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
            {
                if (property.PropertyType == typeof(string))
                {
                    Assert.False(string.IsNullOrEmpty((string)property.GetValue(null)), property.Name);
                }
            }
        }
    }
}
