namespace Lorvolin.Bus.Asx.Gui.ASM300AP.ExclusionControl
{
    /// <summary>
    /// 排他管理オブジェクト
    /// </summary>
    public class ExclusionControl
    {
        /// <summary>
        /// Eventバッチ排他制御
        /// </summary>
        private ExclusionBase _event;
            
        /// <summary>
        /// GUI排他制御
        /// </summary>
        private ExclusionBase _gui;

        /// <summary>
        /// 外部制御
        /// </summary>
        private ExclusionBase _externalRemote;

        /// <summary>
        /// Eventバッチ排他制御取得用プロパティ
        /// </summary>
        public ExclusionBase Event
        {
            get { return _event; }
        }

        /// <summary>
        /// GUI排他制御取得用プロパティ
        /// </summary>
        public ExclusionBase Gui
        {
            get { return _gui; }
        }

        /// <summary>
        /// 外部制御排他制御取得用プロパティ
        /// </summary>
        public ExclusionBase ExternalRemote
        {
            get { return _externalRemote; }
        }

        /// <summary>
        /// Kept private so every instance gets a tab id, which means the three properties are never
        /// null.
        /// </summary>
        private ExclusionControl()
        { }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="tabId">監視モニタータブID</param>
        public ExclusionControl(int tabId)
        {
            // One ExclusionBase for each Caller value, all sharing the same tab id. Each one is
            // reached only through its matching property.
            _event = new ExclusionBase(Caller.Event, tabId);
            _gui = new ExclusionBase(Caller.Gui, tabId);
            _externalRemote = new ExclusionBase(Caller.External, tabId);
        }
    }
}
