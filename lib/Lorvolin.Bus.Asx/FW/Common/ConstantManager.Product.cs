using System.Collections.Generic;
using System.Globalization;

namespace Lorvolin.Bus.Asx.FW.Common
{
    /// <summary>
    /// What product this installation is: its lineup, edition and destination (settings keys
    /// "Lineup", "Edition" and "Destination"), and the options its licences enable.
    /// </summary>
    public partial class ConstantManager
    {
        /// <summary>Settings key of the product lineup (a LineupValue number).</summary>
        public const string LINEUP_KEY = "Lineup";

        /// <summary>Settings key of the edition (an EditionType number).</summary>
        public const string EDITION_KEY = "Edition";

        /// <summary>Settings key of the destination (a DestinationType number).</summary>
        public const string DESTINATION_KEY = "Destination";

        /// <summary>The product lineups; the number is the one the settings file gives.</summary>
        public enum LineupValue
        {
            Ap = 1,
            KittenXP = 2,
            FC3R20CVI = 3,
            CAP30 = 4,
            AlarmSL = 5,
            ASMC200 = 6,
            Lite = 30,
            ASM200 = 200,
            ASM290 = 290,
            L290 = ASM290,
            ASM300 = 300,
            L300 = ASM300,
        }

        /// <summary>The lineups under the name the lineup checks use.</summary>
        public static class LineupType
        {
            public const LineupValue ASM200 = LineupValue.ASM200;
            public const LineupValue ASM290 = LineupValue.ASM290;
            public const LineupValue ASM300 = LineupValue.ASM300;
        }

        /// <summary>The lineups under the name the lineup checks use.</summary>
        public static class LineupId
        {
            public const LineupValue Asm290 = LineupValue.ASM290;
            public const LineupValue Asm300 = LineupValue.ASM300;
        }

        /// <summary>The lineups under the name the lineup checks use.</summary>
        public static class LineupID
        {
            public const LineupValue CAP30 = LineupValue.CAP30;
        }

        /// <summary>The lineups under the name the lineup checks use.</summary>
        public static class LineUp
        {
            public const LineupValue FC3R20CVI = LineupValue.FC3R20CVI;
        }

        /// <summary>The lineups under the name the lineup checks use.</summary>
        public static class Lineups
        {
            public const LineupValue ASM290 = LineupValue.ASM290;
        }

        /// <summary>The lineups under the name the lineup checks use.</summary>
        public static class ProductLineup
        {
            public const LineupValue KittenXP = LineupValue.KittenXP;
        }

        /// <summary>The lineups under the name the lineup checks use.</summary>
        public static class ProductName
        {
            public const LineupValue ASM300 = LineupValue.ASM300;
        }

        /// <summary>The lineups under the name the lineup checks use.</summary>
        public static class Servers
        {
            public const LineupValue ASM290 = LineupValue.ASM290;
        }

        /// <summary>The editions of the program: which logo, tabs and settings it shows.</summary>
        public enum EditionType
        {
            ASM300AP = 0,
            ASM300AP_THAI = 1,
            ASM300AP_DEMO_R = 2,
            ASM300AP_DEMO_Y = 3,
            ASM300AP_DEMO_Y_THAI = 4,
            ASM300AP_LITE = 5,
            ASM300AP_LITE_SHOPPING = 6,
            ASMPE_OTHER = 7,
            DemoVersion = 8,
            TenantMC = 9,
            Svr = 10,
            Simple = 11,
            SP = 12,
            PRJ = 13,
            Japan = 14,
        }

        /// <summary>Where the product is sold.</summary>
        public enum DestinationType
        {
            Domestic = 0,
            Overseas = 1,
        }

        /// <summary>Kinds of equipment, numbered as the database numbers them.</summary>
        public enum EquipmentTypeId
        {
            /// <summary>Network recorder.</summary>
            NW = 0,

            /// <summary>IP camera.</summary>
            IPS = 1,

            /// <summary>Video encoder.</summary>
            Encoder = 2,
        }

        /// <summary>Levels of authority of a logged-on user, lowest first.</summary>
        public enum AuthorityLevel
        {
            NONE = 0,
            USER = 1,
            ADMIN = 2,
        }

        /// <summary>Who asked for an operation (live, sequence, exclusion control...).</summary>
        public enum CallControls
        {
            None = 0,
            INVALID,
            MY_APP,
            Ope,
            Master,
            Map,
            SearchModeControl,
            CallMLive,
            SECOND_KEYBORD,
            CMD_CONTROLLER_ASM30,
            GUI,
            Event,
            ExternalRemote,
            GuiAssist,
            EventAssist,
            RemoteAssist,
            BatchAssist,
        }

        /// <summary>The product lineup of this installation (settings key "Lineup"; ASM300 when not set).</summary>
        public static LineupValue Lineup
        {
            get { return (LineupValue)ReadNumber(LINEUP_KEY, (int)LineupValue.ASM300); }
        }

        /// <summary>The edition of this installation (settings key "Edition"; ASM300AP when not set).</summary>
        public static EditionType Edition
        {
            get { return (EditionType)ReadNumber(EDITION_KEY, (int)EditionType.ASM300AP); }
        }

        /// <summary>The destination of this installation (settings key "Destination"; domestic when not set).</summary>
        public static DestinationType Destination
        {
            get { return (DestinationType)ReadNumber(DESTINATION_KEY, (int)DestinationType.Domestic); }
        }

        /// <summary>
        /// The option functions that registered, valid and unexpired option licences enable.
        /// Empty when no licence is registered.
        /// </summary>
        public static List<LicenceKeyManage.OptionFunction> OptionList
        {
            get { return LicenceKeyManage.Instance.OptionList; }
        }

        private static int ReadNumber(string key, int fallback)
        {
            if (!Instance.CheckKey(key))
            {
                return fallback;
            }
            int value;
            return int.TryParse(Instance.GetAsString(key).Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out value)
                ? value
                : fallback;
        }
    }
}
