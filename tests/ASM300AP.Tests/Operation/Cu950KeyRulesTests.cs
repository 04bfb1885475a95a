using Lorvolin.Bus.Asx.FW.ControllerLib.Cu950;
using Lorvolin.Bus.Asx.Gui.ASM300AP.TabItems.ItemContents;
using Xunit;

namespace ASM300AP.Tests.Operation
{
    /// <summary>What the CU950 keys do, and when the controller's input is carried out.</summary>
    public class Cu950KeyRulesTests
    {
        [Fact]
        public void NumberEntriesSelectCamerasGroupsSequencesAndPresets()
        {
            Assert.Equal(Cu950KeyRules.KeyAction.CameraSelect, Cu950KeyRules.GetKeyAction(Cu950Function.CAM_SEL_STATE));
            Assert.Equal(Cu950KeyRules.KeyAction.GroupSelect, Cu950KeyRules.GetKeyAction(Cu950Function.GP_SEL_2DIGIT_STATE));
            Assert.Equal(Cu950KeyRules.KeyAction.SequenceSelect, Cu950KeyRules.GetKeyAction(Cu950Function.SEQ_SEL_STATE));
            Assert.Equal(Cu950KeyRules.KeyAction.SetPreset, Cu950KeyRules.GetKeyAction(Cu950Function.PRESET_SEL_STATE));
            Assert.Equal(Cu950KeyRules.KeyAction.RegistrationPreset, Cu950KeyRules.GetKeyAction(Cu950Function.PRESET_REG_STATE));
        }

        [Fact]
        public void BothAudioKeysSwitchCamerasAndEveryScreenKeyChangesTheSplit()
        {
            Assert.Equal(Cu950KeyRules.KeyAction.CameraSwitching, Cu950KeyRules.GetKeyAction(Cu950Function.FCT_Key_AudioUp));
            Assert.Equal(Cu950KeyRules.KeyAction.CameraSwitching, Cu950KeyRules.GetKeyAction(Cu950Function.FCT_Key_AudioDown));
            foreach (Cu950Function key in new[] { Cu950Function.FCT_Key_Screen1, Cu950Function.FCT_Key_Screen4, Cu950Function.FCT_Key_Screen9, Cu950Function.FCT_Key_Screen16, Cu950Function.FCT_Key_BackLight1 })
            {
                Assert.Equal(Cu950KeyRules.KeyAction.DisplayScreenChange, Cu950KeyRules.GetKeyAction(key));
            }
            Assert.Equal(Cu950KeyRules.KeyAction.None, Cu950KeyRules.GetKeyAction((Cu950Function)999));
        }

        [Fact]
        public void InputIsCarriedOutOnlyWhenNothingRunsNothingIsRebuiltAndNoCroppingIsJudged()
        {
            Assert.True(Cu950KeyRules.IsAccepting(true, false, -1));
            Assert.False(Cu950KeyRules.IsAccepting(false, false, -1));
            Assert.False(Cu950KeyRules.IsAccepting(true, true, -1));
            Assert.False(Cu950KeyRules.IsAccepting(true, false, 1));
        }
    }
}
