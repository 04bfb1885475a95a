/*
 * Names the three request sources used by exclusion control and gives each a display text for
 * logs. Name indexes the array by the enum's integer value, so the array order must follow the
 * enum values 0 to 2.
 */
using System.Timers;
using Lorvolin.Bus.Asx.FW.APLogLib;
using Lorvolin.Bus.Asx.FW.Common;
using System.Windows;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.ExclusionControl
{
    /// <summary>
    /// Call元
    /// </summary>
    public enum Caller
    {
        Event = 0,  //イベント
        Gui = 1,    //GUI
        External = 2,  // 外部制御
    }

    public static class CallerExt
    {
        static string[] _Caller = { "イベント", "GUI     ", "外部制御" };

        public static string Name(this Caller value)
        {
            return _Caller[(int)value];
        }
    }
}
