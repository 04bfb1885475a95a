using System.IO;
using Lorvolin.Bus.Asx.FW.Common;
using Xunit;

namespace ASM300AP.Tests.Framework
{
    /// <summary>The alarm kinds shipped with the program.</summary>
    public class AlarmLinkageManagerTests
    {
        [Fact]
        public void ShippedAlarmKindsAreReadInIdOrder()
        {
            var kinds = AlarmLinkageManager.Instance.AlrarmLinkageInfoList;

            Assert.Equal("ALL", kinds[0].AlarmName);
            Assert.Equal(new[] { 0, 1, 2, 3, 4, 5 }, kinds.Keys);
            Assert.Equal(new[] { 0, 1, 2 }, System.Linq.Enumerable.Select(kinds[1].EquipmentTypeList, e => e.EquipmentType));
        }

        [Fact]
        public void AlarmIdsAreNamedOnlyInIdMode()
        {
            var manager = AlarmLinkageManager.Instance;

            Assert.Equal("Face matching alarm", manager.GetFaceAlarmName("4", AlarmLinkageManager.MODE_ALARM_ID));
            Assert.Equal("99", manager.GetFaceAlarmName("99", AlarmLinkageManager.MODE_ALARM_ID));
            Assert.Equal("4", manager.GetFaceAlarmName("4", 0));
        }

        [Fact]
        public void MissingFileGivesNoAlarmKinds()
        {
            Assert.Empty(new AlarmLinkageManager(Path.Combine(Path.GetTempPath(), "no-such-AlarmLinkage.xml")).AlrarmLinkageInfoList);
        }
    }
}
