/*
 * Checks AlarmLinkageManager's alarm naming: an id is turned into a name only in MODE_ALARM_ID,
 * and otherwise comes back unchanged.
 */
using Lorvolin.Bus.Asx.FW.Common;
using Xunit;

namespace ASM300AP.Tests.Framework
{
    /// <summary>The alarm kinds shipped with the program.</summary>
    public class AlarmLinkageManagerTests
    {
        [Fact]
        public void AlarmIdsAreNamedOnlyInIdMode()
        {
            var manager = AlarmLinkageManager.Instance;

            Assert.Equal("Face matching alarm", manager.GetFaceAlarmName("4", AlarmLinkageManager.MODE_ALARM_ID));
            // An id with no known name comes back as the id text itself.
            Assert.Equal("99", manager.GetFaceAlarmName("99", AlarmLinkageManager.MODE_ALARM_ID));
            Assert.Equal("4", manager.GetFaceAlarmName("4", 0));
        }
    }
}
