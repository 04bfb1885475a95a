/*
 * Base tab item that lets a host forward window and tab events to the content inside each tab.
 * Subclasses attach their content's handlers to the protected delegates in their constructors. The
 * host calls the public Exec methods, each of which writes a trace log with the runtime tab type
 * and then invokes its delegate if one is attached. The constructor fixes the list of
 * settings-change kinds the tab reacts to and whether it may move to its own window; both are
 * read-only afterwards.
 */
using Lorvolin.Bus.Asx.FW.APLogLib;
using System.Collections.Generic;
using System.Windows.Controls;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.TabItems
{
    /// <summary>
    /// DragablzTabItemHeaderに登録する各態のTabItem
    /// </summary>
    public class AsmTabItem : TabItem
    {

        /// <summary>
        /// The list reference given to the constructor is stored as is and cannot be replaced
        /// afterwards.
        /// </summary>
        public List<SettingsType> SettingsTypeList { get; private set; }
        public bool IsWindowable { get; private set; }

        /// <summary>
        /// Each delegate below is multicast: subclasses attach handlers with +=, so every attached
        /// handler runs in the order it was attached.
        /// </summary>
        protected delegate void DelegateDragStarted(bool isSelected);
        protected DelegateDragStarted TabDragStarted;
        protected delegate void DelegateDragCompleted(bool isSelected);
        protected DelegateDragCompleted TabDragCompleted;
        protected delegate void DelegateParentMoving();
        protected DelegateParentMoving ParentMoving;
        protected delegate void DelegateParentSizing();
        protected DelegateParentSizing ParentSizing;
        protected delegate void DelegateParentScaling(double scale);
        protected DelegateParentScaling ParentScaling;
        protected delegate void DelegateParentClosing();
        protected DelegateParentClosing ParentClosing;
        protected delegate bool DelegateTabClosing(bool bMessageCheck);
        protected DelegateTabClosing TabClosing;

        protected delegate void DelegateSettingsChanged(SettingsType type);
        protected DelegateSettingsChanged SettingsChanged;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="settingsTypeList">反応する設定変更種別の一覧</param>
        /// <param name="isWindowable">別ウィンドウ化可能か</param>
        public AsmTabItem(
            List<SettingsType> settingsTypeList,
            bool isWindowable)
        {
            SettingsTypeList = settingsTypeList;
            IsWindowable = isWindowable;
        }


        public void ExecDragStarted()
        {
            APLog.PrintEx("ASM300", APLog.LogLevel.TRACE, this.GetType().ToString() );
            // Passes the tab's current selection state so the content can act differently when it
            // is the selected tab.
            this.TabDragStarted?.Invoke(this.IsSelected);
        }

        public void ExecDragCompleted()
        {
            APLog.PrintEx("ASM300", APLog.LogLevel.TRACE, this.GetType().ToString());
            this.TabDragCompleted?.Invoke(this.IsSelected);
        }

        public void ExecParentMoving()
        {
            APLog.PrintEx("ASM300", APLog.LogLevel.TRACE, this.GetType().ToString());
            this.ParentMoving?.Invoke();
        }

        public void ExecParentSizing()
        {
            APLog.PrintEx("ASM300", APLog.LogLevel.TRACE, this.GetType().ToString());
            this.ParentSizing?.Invoke();
        }

        public void ExecParentScaling(double scale)
        {
            APLog.PrintEx("ASM300", APLog.LogLevel.TRACE, this.GetType().ToString());
            this.ParentScaling?.Invoke(scale);
        }

        public void ExecParentClosing()
        {
            APLog.PrintEx("ASM300", APLog.LogLevel.TRACE, this.GetType().ToString());
            this.ParentClosing?.Invoke();
        }

        public bool ExecTabClosing(bool bMessageCheck = false)
        {
            APLog.PrintEx("ASM300", APLog.LogLevel.TRACE, this.GetType().ToString());
            // Starts at false, so a tab with no closing handler reports false. When several
            // handlers are attached, only the last one's result is returned.
            bool? ret = false;
            if(this.TabClosing != null)
            {
                ret = this.TabClosing?.Invoke(bMessageCheck);
            }
            
            return (bool)ret;
        }

        public void ExecSettingsChaged(SettingsType type)
        {
            APLog.PrintEx("ASM300", APLog.LogLevel.TRACE, this.GetType().ToString());
            this.SettingsChanged?.Invoke(type);
        }
    }
}
