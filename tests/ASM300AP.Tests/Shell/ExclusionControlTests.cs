using Lorvolin.Bus.Asx.Gui.ASM300AP.ExclusionControl;
using Xunit;

namespace ASM300AP.Tests.Shell
{
    /// <summary>
    /// Exclusive control between the callers of a monitor tab (events, GUI, external control): holds, the end
    /// of the control, and one control a tab. (Releasing, and the timed release, reach System.Windows.MessageBox
    /// in the same methods, so they run only on Windows: followed from App there.)
    /// </summary>
    public sealed class ExclusionControlTests
    {
        /// <summary>Takes the exclusive control as the operation content does, one hold a live monitor process.</summary>
        private sealed class Holder : ExclusionBase
        {
            public Holder(Caller caller, int tabId)
                : base(caller, tabId)
            {
            }

            public void Take(int processes)
            {
                ExclusionControlCount += processes;
            }

            public int Count
            {
                get { return ExclusionControlCount; }
            }
        }

        [Fact]
        public void AHoldIsKeptUntilTheControlEnds()
        {
            Holder gui = new Holder(Caller.Gui, 1);
            Assert.False(gui.IsExclusion());

            gui.Take(2);
            Assert.True(gui.IsExclusion());
            Assert.Equal(2, gui.Count);
            gui.Take(1);
            Assert.Equal(3, gui.Count);

            gui.Close();
            Assert.False(gui.IsExclusion());
        }

        [Fact]
        public void EachMonitorTabHasItsOwnControlUntilRemoved()
        {
            ExclusionControlManage manage = ExclusionControlManage.Instance;
            manage.CreateExclusionControl(91);
            manage.CreateExclusionControl(92);
            ExclusionControl tab91 = manage.ExclusionControlDic[91];

            manage.CreateExclusionControl(91);
            Assert.NotSame(tab91, manage.ExclusionControlDic[91]);

            manage.RemoveExclusionControl(91);
            manage.RemoveExclusionControl(92);
            Assert.False(manage.ExclusionControlDic.ContainsKey(91));
            Assert.False(manage.ExclusionControlDic.ContainsKey(92));
            manage.RemoveExclusionControl(93);
        }
    }
}
