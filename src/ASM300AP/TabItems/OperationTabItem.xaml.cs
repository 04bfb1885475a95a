/*
 * Operation monitor tab that may always move to its own window. Its constructor builds the XAML
 * content and connects every AsmTabItem delegate and both selection events to
 * OperationTabItemContent. It then creates the live view as the OPE tab and starts the content's
 * status and log timers. It reacts to the widest list of settings kinds among these tabs, and for
 * one lineup its header text is replaced from resources.
 */
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Lorvolin.Bus.Asx.Gui.ASM300AP.TabItems.ItemContents;
using Lorvolin.Bus.Asx.FW.Common;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.TabItems
{
    /// <summary>
    /// OperationTabItem.xaml の相互作用ロジック
    /// </summary>
    public partial class OperationTabItem : AsmTabItem
    {
        private const int TAB_GRPID = 0;

        private const string TAB_NAME = "操作モニター";//fail safe用

        /// <summary>
        /// Shared by every instance and passed to the base with isWindowable fixed to true.
        /// </summary>
        private static readonly List<SettingsType> SETTINGS_LIST =
            new List<SettingsType> { SettingsType.System,
                                     SettingsType.Device,
                                     SettingsType.Group,
                                     SettingsType.Sequence,
                                     SettingsType.Folder,
                                     SettingsType.User,
                                     SettingsType.RebootChild,
                                     SettingsType.Controller,
                                     SettingsType.Pos,
                                     SettingsType.TerminateChild,
                                     SettingsType.Decoder,
                                     SettingsType.FaceSearch
        };
        public OperationTabItem() :
            base(SETTINGS_LIST, true)
        {
            InitializeComponent();

            this.TabDragStarted += OperationTabItemContent.ItemTabDragStarted;
            this.TabDragCompleted += OperationTabItemContent.ItemTabDragCompleted;
            this.ParentMoving += OperationTabItemContent.ItemParentMoving;
            this.ParentSizing += OperationTabItemContent.ItemParentSizing;
            this.ParentScaling += OperationTabItemContent.ItemParentScaling;
            this.ParentClosing += OperationTabItemContent.ItemParentClosing;
            this.TabClosing += OperationTabItemContent.ItemTabClosing;
            this.SettingsChanged += OperationTabItemContent.ItemSettingsChanged;

            Selector.AddSelectedHandler(this, OperationTabItemContent.ItemTabSelectedChange);
            Selector.AddUnselectedHandler(this, OperationTabItemContent.ItemTabSelectedChange);
            // The timers start only after the live view is created and every handler is attached.
            this.OperationTabItemContent.CreateLiveIP(OperationContent.TabNameType.OPE, false);
            //状態通知タイマー開始
            this.OperationTabItemContent.StatusTimer.Start();

            //B13R以降：エラーログ用学タイマー開始
            this.OperationTabItemContent.LogTimer.Start();

            // Only for this lineup is the header text overwritten; other lineups keep whatever
            // InitializeComponent set.
            if (ConstantManager.Lineup == ConstantManager.LineUp.FC3R20CVI)
            {
                this.TabHeaderText.Text = Properties.Resources.TAB_LIVE_0001; //for Fail Safe
            }
        }  
    }
}
