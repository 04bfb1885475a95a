using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Lorvolin.Bus.Asx.FW.APLogLib;
using Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;
using Microsoft.Win32;

namespace Lorvolin.Bus.Asx.FW.Common
{
    /// <summary>
    /// The licence keys of this PC: keys entered in the licence windows, their checks, and the keys
    /// registered in the registry (HKLM\SOFTWARE\Lorvolin\ASM300\Licence).
    /// </summary>
    /// <remarks>
    /// A key is 16 characters of 0-9 and A-Z. The first 6 are the licence number: what the licence is
    /// (main or option, category, soft category or option function, model code, destination, quantity).
    /// The last 10 bind the licence number to this PC: they must equal the keyed hash (HMAC-SHA256) of the
    /// PC's MPRID and the licence number, under the verification key the installation writes to the
    /// registry (Installation\VerificationKey). Without that verification key no key is valid; a
    /// registered key is checked again each time the registry is read.
    /// </remarks>
    public partial class LicenceKeyManage
    {
        /// <summary>Where the licences are kept, under HKEY_LOCAL_MACHINE.</summary>
        public const string REGISTRY_PATH = @"SOFTWARE\Lorvolin\ASM300\Licence";

        /// <summary>Days a demo licence can be used after its registration.</summary>
        public const int DEMO_PERIOD_DAYS = 60;

        private const string INSTALLATION_KEY = "Installation";
        private const string REGISTERED_KEY = "Registered";
        private const string VERIFICATION_VALUE = "VerificationKey";
        private const string DESTINATION_VALUE = "DestinationsCode";
        private const string DIGITS = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ";
        private const int KEY_LENGTH = 16;
        private const int NUMBER_LENGTH = 6;

        /// <summary>Option function codes that add devices to the numbers the settings allow.</summary>
        private const int FUNCTION_ADD_RECORDER = 1;
        private const int FUNCTION_ADD_CAMERA = 2;
        private const int FUNCTION_ADD_ENCODER = 3;
        private const int FUNCTION_ADD_NETWORK_MIC = 4;

        private static readonly Lazy<LicenceKeyManage> _instance =
            new Lazy<LicenceKeyManage>(() => new LicenceKeyManage(Registry.LocalMachine, REGISTRY_PATH, ReadMachineId()));

        private readonly RegistryKey _hive;
        private readonly string _path;
        private byte[] _verificationKey;

        internal LicenceKeyManage(RegistryKey hive, string path, string machineId)
        {
            _hive = hive;
            _path = path;
            MPRIDInfo = MakeMprid(machineId);
            GetRegistry();
        }

        public static LicenceKeyManage Instance
        {
            get { return _instance.Value; }
        }

        /// <summary>False when the licence registry could not be read or written by the last access.</summary>
        public bool RegistryAccessReady { get; private set; }

        /// <summary>The 16-character ID of this PC that a licence key is issued for.</summary>
        public string MPRIDInfo { get; }

        /// <summary>What the installation wrote: the destination the product is sold to.</summary>
        public InstallationData InstallationInfo { get; private set; } = new InstallationData();

        /// <summary>Main licences: registered ones and ones entered but not registered yet.</summary>
        public List<RegistKeyInfoMain> RegistKeyInfoMain { get; } = new List<RegistKeyInfoMain>();

        /// <summary>Option licences: registered ones and ones entered but not registered yet.</summary>
        public List<RegistKeyInfoOption> RegistKeyInfoOption { get; } = new List<RegistKeyInfoOption>();

        /// <summary>The registered main licence (the latest one); an empty one of category 0 when there is none.</summary>
        public RegistKeyInfoMain RegistKeyInfoMainRegisted
        {
            get
            {
                return RegistKeyInfoMain
                    .Where(m => m.RegistrationExistence == (int)RegistKeyRegExistence.Register)
                    .OrderByDescending(m => m.RegistrationDate)
                    .FirstOrDefault()
                    ?? new RegistKeyInfoMain { RegistrationNo = string.Empty, RegistKey = string.Empty, ProductNo = string.Empty };
            }
        }

        /// <summary>The option functions of the registered option licences that are still in force.</summary>
        internal List<OptionFunction> OptionList
        {
            get
            {
                var list = new List<OptionFunction>();
                foreach (RegistKeyInfoOption option in RegisteredOptionsInForce())
                {
                    if (Enum.IsDefined(typeof(OptionFunction), option.Function) && !list.Contains((OptionFunction)option.Function))
                    {
                        list.Add((OptionFunction)option.Function);
                    }
                }
                return list;
            }
        }

        /// <summary>
        /// Reads the installation data and the registered licences from the registry. A registered key
        /// that is not valid for this PC is left out. Without the licence key the installation creates,
        /// RegistryAccessReady is false and no licence is registered.
        /// </summary>
        public void GetRegistry()
        {
            RegistKeyInfoMain.RemoveAll(m => m.RegistrationExistence == (int)RegistKeyRegExistence.Register);
            RegistKeyInfoOption.RemoveAll(o => o.RegistrationExistence == (int)RegistKeyRegExistence.Register);
            InstallationInfo = new InstallationData();
            _verificationKey = null;
            try
            {
                using (RegistryKey root = _hive.OpenSubKey(_path))
                {
                    if (root == null)
                    {
                        RegistryAccessReady = false;
                        return;
                    }
                    using (RegistryKey installation = root.OpenSubKey(INSTALLATION_KEY))
                    {
                        if (installation != null)
                        {
                            InstallationInfo.DestinationsCode = Convert.ToInt32(installation.GetValue(DESTINATION_VALUE, 0), CultureInfo.InvariantCulture);
                            _verificationKey = ReadVerificationKey(installation.GetValue(VERIFICATION_VALUE) as string);
                        }
                    }
                    using (RegistryKey registered = root.OpenSubKey(REGISTERED_KEY))
                    {
                        foreach (string name in registered == null ? new string[0] : registered.GetSubKeyNames())
                        {
                            using (RegistryKey entry = registered.OpenSubKey(name))
                            {
                                LoadRegistered(entry);
                            }
                        }
                    }
                }
                RegistryAccessReady = true;
            }
            catch (Exception ex) when (ex is UnauthorizedAccessException || ex is System.Security.SecurityException
                || ex is System.IO.IOException || ex is FormatException || ex is InvalidCastException)
            {
                APLog.Print("LicenceKeyManage", APLog.LogLevel.ERROR, "GetRegistry: " + ex.Message);
                RegistryAccessReady = false;
            }
        }

        /// <summary>
        /// Checks a key against this PC and reads what it licenses.
        /// </summary>
        /// <param name="registKey">the 16-character key</param>
        /// <param name="registrationNo">the licence number (the key's first 6 characters)</param>
        /// <param name="usageCode">kind, category and soft category or function, as CheckRegistKeyIntegrity reads them</param>
        /// <param name="destinationCode">the destination the licence is for</param>
        /// <param name="termCode">the quantity the licence grants</param>
        /// <returns>false when the key is not a valid key for this PC</returns>
        public bool GetCheckRegistKeyInfo(string registKey, ref string registrationNo, ref string usageCode, ref string destinationCode, ref string termCode)
        {
            LicenceKey key;
            if (!TryVerify(registKey, out key))
            {
                return false;
            }
            registrationNo = key.Number;
            usageCode = string.Format(CultureInfo.InvariantCulture, "{0}{1}{2:D3}", key.Kind, key.Category, key.Code);
            destinationCode = key.Destination.ToString(CultureInfo.InvariantCulture);
            termCode = key.Quantity.ToString(CultureInfo.InvariantCulture);
            return true;
        }

        /// <summary>
        /// Checks that what a key licenses fits together.
        /// </summary>
        /// <param name="usageCode">as GetCheckRegistKeyInfo gives it</param>
        /// <param name="termCode">as GetCheckRegistKeyInfo gives it</param>
        /// <param name="keyIsValid">true when the licence is one this product knows</param>
        /// <param name="keyKind">1 main retail licence, 2 main demo licence, 3 other main licence, 4 option licence</param>
        /// <returns>false when the codes can't be read</returns>
        public bool CheckRegistKeyIntegrity(string usageCode, string termCode, ref bool keyIsValid, ref int keyKind)
        {
            int quantity;
            if (usageCode == null || usageCode.Length != 5 || !usageCode.All(char.IsDigit)
                || !int.TryParse(termCode, NumberStyles.None, CultureInfo.InvariantCulture, out quantity))
            {
                return false;
            }
            int kind = usageCode[0] - '0';
            int category = usageCode[1] - '0';
            int code = int.Parse(usageCode.Substring(2), CultureInfo.InvariantCulture);
            keyIsValid = kind <= 1 && Enum.IsDefined(typeof(RegistKeyModelCategory), category) && IsKnownCode(kind, code);
            if (kind == 1)
            {
                keyKind = 4;
            }
            else if (category == (int)RegistKeyModelCategory.Retail)
            {
                keyKind = 1;
            }
            else if (category == (int)RegistKeyModelCategory.Demo || category == (int)RegistKeyModelCategory.Demo_30)
            {
                keyKind = 2;
            }
            else
            {
                keyKind = 3;
            }
            return true;
        }

        /// <summary>
        /// Keeps a valid key in the main or option list (entered, existence 0), or marks an entered one
        /// registered (existence 1) at the given time.
        /// </summary>
        /// <param name="registrationNo">the licence number</param>
        /// <param name="usageCode">the usage code (read again from the key)</param>
        /// <param name="registKey">the key</param>
        /// <param name="existence">0 entered, 1 registered</param>
        /// <param name="registryCategory">the registry category it will be kept under (RegistryMenuCategory / RegistryOptionCategory)</param>
        /// <param name="registrationDate">when it is registered; DateTime(0) for now</param>
        /// <returns>false when the key is not valid for this PC</returns>
        public bool AddRegistKeyInfo(string registrationNo, string usageCode, string registKey, int existence, int registryCategory, DateTime registrationDate)
        {
            LicenceKey key;
            if (!TryVerify(registKey, out key))
            {
                return false;
            }
            DateTime date = registrationDate.Ticks == 0 ? DateTime.Now : registrationDate;
            if (key.Kind == 0)
            {
                RegistKeyInfoMain main = RegistKeyInfoMain.FirstOrDefault(m => m.RegistKey == key.Text && m.RegistrationExistence == (int)RegistKeyRegExistence.Unregister);
                if (main == null)
                {
                    if (existence == (int)RegistKeyRegExistence.Register && RegistKeyInfoMain.Any(m => m.RegistKey == key.Text))
                    {
                        return true;
                    }
                    main = new RegistKeyInfoMain
                    {
                        RegistrationNo = key.Number,
                        RegistKey = key.Text,
                        ProductNo = key.Model.ToString(CultureInfo.InvariantCulture),
                        Category = key.Category,
                        SoftCategory = key.Code,
                    };
                    RegistKeyInfoMain.Add(main);
                }
                main.RegistrationExistence = existence;
                main.RegistrationDate = date;
            }
            else
            {
                RegistKeyInfoOption option = RegistKeyInfoOption.FirstOrDefault(o => o.RegistKey == key.Text && o.RegistrationExistence == (int)RegistKeyRegExistence.Unregister);
                if (option == null)
                {
                    if (existence == (int)RegistKeyRegExistence.Register && RegistKeyInfoOption.Any(o => o.RegistKey == key.Text))
                    {
                        return true;
                    }
                    option = new RegistKeyInfoOption
                    {
                        RegistrationNo = key.Number,
                        RegistKey = key.Text,
                        ProductNo = key.Model.ToString(CultureInfo.InvariantCulture),
                        Category = key.Category,
                        Function = key.Code,
                    };
                    RegistKeyInfoOption.Add(option);
                }
                option.RegistrationExistence = existence;
                option.RegistrationDate = date;
            }
            return true;
        }

        /// <summary>Forgets entered keys (main and option) with this key and existence.</summary>
        /// <param name="registKey">the key</param>
        /// <param name="registrationDate">the registration date as text; null or empty for any</param>
        /// <param name="existence">0 entered, 1 registered</param>
        public void DeleteRegistKeyInfo(string registKey, string registrationDate, int existence)
        {
            string key = Normalize(registKey);
            Predicate<DateTime> dateMatches = d => string.IsNullOrEmpty(registrationDate) || d.ToString() == registrationDate;
            RegistKeyInfoMain.RemoveAll(m => m.RegistKey == key && m.RegistrationExistence == existence && dateMatches(m.RegistrationDate));
            RegistKeyInfoOption.RemoveAll(o => o.RegistKey == key && o.RegistrationExistence == existence && dateMatches(o.RegistrationDate));
        }

        /// <summary>Forgets a main licence; a registered one (1) is also taken out of the registry.</summary>
        public void DeleteRegistKeyInfoMain(RegistKeyInfoMain info, int existence)
        {
            if (info == null)
            {
                return;
            }
            RegistKeyInfoMain.Remove(info);
            if (existence == (int)RegistKeyRegExistence.Register)
            {
                DeleteRegistry(info.RegistKey, null, (int)RegistryMenuCategory.Retail);
            }
        }

        /// <summary>Forgets an option licence; a registered one (1) is also taken out of the registry.</summary>
        public void DeleteRegistKeyInfoOption(RegistKeyInfoOption info, int existence)
        {
            if (info == null)
            {
                return;
            }
            RegistKeyInfoOption.Remove(info);
            if (existence == (int)RegistKeyRegExistence.Register)
            {
                DeleteRegistry(info.RegistKey, null, (int)RegistryOptionCategory.Retail);
            }
        }

        /// <summary>Writes a registered main licence to the registry.</summary>
        /// <param name="registrationNo">its licence number</param>
        /// <param name="registryCategory">RegistryMenuCategory</param>
        /// <param name="softCategory">its soft category</param>
        /// <param name="registrationDate">when it was registered</param>
        public void CreateRegistry(string registrationNo, int registryCategory, int softCategory, DateTime registrationDate)
        {
            RegistKeyInfoMain main = RegistKeyInfoMain.FirstOrDefault(m => m.RegistrationNo == registrationNo && m.RegistrationExistence == (int)RegistKeyRegExistence.Register);
            if (main == null)
            {
                RegistryAccessReady = false;
                return;
            }
            WriteRegistered(main.RegistrationNo, main.RegistKey, registryCategory, main.RegistrationDate);
        }

        /// <summary>Writes a registered option licence to the registry.</summary>
        /// <param name="registrationNo">its licence number</param>
        /// <param name="registryCategory">RegistryOptionCategory</param>
        /// <param name="registrationDate">when it was registered</param>
        public void CreateRegistry(string registrationNo, int registryCategory, DateTime registrationDate)
        {
            RegistKeyInfoOption option = RegistKeyInfoOption.FirstOrDefault(o => o.RegistrationNo == registrationNo && o.RegistrationExistence == (int)RegistKeyRegExistence.Register);
            if (option == null)
            {
                RegistryAccessReady = false;
                return;
            }
            WriteRegistered(option.RegistrationNo, option.RegistKey, registryCategory, option.RegistrationDate);
        }

        /// <summary>Takes a licence out of the registry.</summary>
        /// <param name="registKey">its key</param>
        /// <param name="registrationDate">its registration date as text; null or empty for any</param>
        /// <param name="registryCategory">the registry category it was kept under</param>
        public void DeleteRegistry(string registKey, string registrationDate, int registryCategory)
        {
            string key = Normalize(registKey);
            try
            {
                using (RegistryKey registered = _hive.CreateSubKey(_path + "\\" + REGISTERED_KEY))
                {
                    foreach (string name in registered.GetSubKeyNames())
                    {
                        bool match;
                        using (RegistryKey entry = registered.OpenSubKey(name))
                        {
                            match = (entry.GetValue("RegistKey") as string) == key
                                && (string.IsNullOrEmpty(registrationDate) || ReadDate(entry).ToString() == registrationDate);
                        }
                        if (match)
                        {
                            registered.DeleteSubKeyTree(name, false);
                        }
                    }
                }
                RegistryAccessReady = true;
            }
            catch (Exception ex) when (ex is UnauthorizedAccessException || ex is System.Security.SecurityException || ex is System.IO.IOException)
            {
                APLog.Print("LicenceKeyManage", APLog.LogLevel.ERROR, "DeleteRegistry: " + ex.Message);
                RegistryAccessReady = false;
            }
        }

        /// <summary>Reads the soft category of an entered or registered main licence.</summary>
        /// <returns>false when no main licence has this licence number</returns>
        public bool CheckRegistKeyAsmType(string registrationNo, ref SoftCategory category)
        {
            RegistKeyInfoMain main = RegistKeyInfoMain.FirstOrDefault(m => m.RegistrationNo == registrationNo);
            if (main == null)
            {
                return false;
            }
            category = (SoftCategory)main.SoftCategory;
            return true;
        }

        /// <summary>The key of the licence with this licence number.</summary>
        /// <returns>false when there is none</returns>
        public bool GetRegistKeyFromRegistrationNo(string registrationNo, ref string registKey)
        {
            string key = RegistKeyInfoMain.Where(m => m.RegistrationNo == registrationNo).Select(m => m.RegistKey)
                .Concat(RegistKeyInfoOption.Where(o => o.RegistrationNo == registrationNo).Select(o => o.RegistKey))
                .FirstOrDefault();
            if (key == null)
            {
                return false;
            }
            registKey = key;
            return true;
        }

        /// <summary>
        /// Whether a demo licence registered at this time can still be used, and for how many more weeks.
        /// </summary>
        /// <param name="registrationDate">when the demo licence was registered</param>
        /// <param name="period">weeks left (a started week counts); 0 when it has run out</param>
        public bool CheckRegistKeyPeriod(DateTime registrationDate, ref int period)
        {
            return CheckRegistKeyPeriod(registrationDate, DateTime.Now, ref period);
        }

        internal static bool CheckRegistKeyPeriod(DateTime registrationDate, DateTime now, ref int period)
        {
            TimeSpan left = registrationDate.AddDays(DEMO_PERIOD_DAYS) - now;
            if (left <= TimeSpan.Zero || registrationDate > now)
            {
                period = 0;
                return false;
            }
            period = (int)Math.Ceiling(left.TotalDays / 7);
            return true;
        }

        /// <summary>
        /// Adds the devices that registered option licences in force allow to the numbers the settings allow.
        /// </summary>
        public void GetOptionInfoCountFromRegistKeyInfoOptionList(ref int recorderMax, ref int cameraMax, ref int encoderMax, ref int networkMicMax)
        {
            foreach (RegistKeyInfoOption option in RegisteredOptionsInForce())
            {
                LicenceKey key;
                if (!TryVerify(option.RegistKey, out key))
                {
                    continue;
                }
                switch (option.Function)
                {
                    case FUNCTION_ADD_RECORDER:
                        recorderMax += key.Quantity;
                        break;
                    case FUNCTION_ADD_CAMERA:
                        cameraMax += key.Quantity;
                        break;
                    case FUNCTION_ADD_ENCODER:
                        encoderMax += key.Quantity;
                        break;
                    case FUNCTION_ADD_NETWORK_MIC:
                        networkMicMax += key.Quantity;
                        break;
                }
            }
        }

        private IEnumerable<RegistKeyInfoOption> RegisteredOptionsInForce()
        {
            int weeks = 0;
            return RegistKeyInfoOption.Where(o => o.RegistrationExistence == (int)RegistKeyRegExistence.Register
                && (!IsDemo(o.Category) || CheckRegistKeyPeriod(o.RegistrationDate, ref weeks)));
        }

        private static bool IsDemo(int category)
        {
            return category == (int)RegistKeyModelCategory.Demo || category == (int)RegistKeyModelCategory.Demo_30;
        }

        private static bool IsKnownCode(int kind, int code)
        {
            if (kind == 0)
            {
                return Enum.IsDefined(typeof(SoftCategory), code) && code != (int)SoftCategory.None;
            }
            return Enum.IsDefined(typeof(OptionFunction), code)
                || code == FUNCTION_ADD_RECORDER || code == FUNCTION_ADD_CAMERA || code == FUNCTION_ADD_ENCODER || code == FUNCTION_ADD_NETWORK_MIC
                || code == (int)RegistKeyOptionFunctionASR500.ScenarioGenerated
                || code == (int)RegistKeyOptionFunctionASR900.Activate
                || code == (int)RegistKeyOptionFunctionGXD300.LockFunction;
        }

        private void LoadRegistered(RegistryKey entry)
        {
            LicenceKey key;
            if (entry == null || !TryVerify(entry.GetValue("RegistKey") as string, out key))
            {
                return;
            }
            DateTime date = ReadDate(entry);
            if (key.Kind == 0)
            {
                RegistKeyInfoMain.Add(new RegistKeyInfoMain
                {
                    RegistrationNo = key.Number,
                    RegistKey = key.Text,
                    ProductNo = key.Model.ToString(CultureInfo.InvariantCulture),
                    Category = key.Category,
                    SoftCategory = key.Code,
                    RegistrationExistence = (int)RegistKeyRegExistence.Register,
                    RegistrationDate = date,
                });
            }
            else
            {
                RegistKeyInfoOption.Add(new RegistKeyInfoOption
                {
                    RegistrationNo = key.Number,
                    RegistKey = key.Text,
                    ProductNo = key.Model.ToString(CultureInfo.InvariantCulture),
                    Category = key.Category,
                    Function = key.Code,
                    RegistrationExistence = (int)RegistKeyRegExistence.Register,
                    RegistrationDate = date,
                });
            }
        }

        private void WriteRegistered(string registrationNo, string registKey, int registryCategory, DateTime registrationDate)
        {
            try
            {
                using (RegistryKey entry = _hive.CreateSubKey(_path + "\\" + REGISTERED_KEY + "\\" + registrationNo))
                {
                    entry.SetValue("RegistKey", registKey, RegistryValueKind.String);
                    entry.SetValue("RegistryCategory", registryCategory, RegistryValueKind.DWord);
                    entry.SetValue("RegistrationDate", registrationDate.Ticks.ToString(CultureInfo.InvariantCulture), RegistryValueKind.String);
                }
                RegistryAccessReady = true;
            }
            catch (Exception ex) when (ex is UnauthorizedAccessException || ex is System.Security.SecurityException || ex is System.IO.IOException)
            {
                APLog.Print("LicenceKeyManage", APLog.LogLevel.ERROR, "CreateRegistry: " + ex.Message);
                RegistryAccessReady = false;
            }
        }

        private static DateTime ReadDate(RegistryKey entry)
        {
            long ticks;
            return long.TryParse(entry.GetValue("RegistrationDate") as string, NumberStyles.Integer, CultureInfo.InvariantCulture, out ticks)
                && ticks >= DateTime.MinValue.Ticks && ticks <= DateTime.MaxValue.Ticks
                ? new DateTime(ticks)
                : DateTime.MinValue;
        }

        private static byte[] ReadVerificationKey(string text)
        {
            if (string.IsNullOrWhiteSpace(text))
            {
                return null;
            }
            try
            {
                byte[] key = Convert.FromBase64String(text.Trim());
                return key.Length >= 16 ? key : null;
            }
            catch (FormatException)
            {
                return null;
            }
        }

        /// <summary>Reads a key and checks it was issued for this PC; false for anything else.</summary>
        internal bool TryVerify(string registKey, out LicenceKey key)
        {
            key = null;
            string text = Normalize(registKey);
            if (text.Length != KEY_LENGTH || text.Any(c => DIGITS.IndexOf(c) < 0) || _verificationKey == null)
            {
                return false;
            }
            string number = text.Substring(0, NUMBER_LENGTH);
            string expected = CheckDigits(number);
            int difference = 0;
            for (int i = 0; i < expected.Length; i++)
            {
                difference |= expected[i] ^ text[NUMBER_LENGTH + i];
            }
            if (difference != 0)
            {
                return false;
            }
            key = LicenceKey.FromNumber(text, number, (long)FromBase36(number));
            return true;
        }

        private string CheckDigits(string number)
        {
            using (var hmac = new HMACSHA256(_verificationKey))
            {
                byte[] hash = hmac.ComputeHash(Encoding.ASCII.GetBytes(MPRIDInfo + ":" + number));
                ulong value = BitConverter.ToUInt64(hash, 0) % Pow36(KEY_LENGTH - NUMBER_LENGTH);
                return ToBase36(value, KEY_LENGTH - NUMBER_LENGTH);
            }
        }

        private static string Normalize(string registKey)
        {
            return (registKey ?? string.Empty).Replace("-", string.Empty).Trim().ToUpperInvariant();
        }

        /// <summary>The PC's ID: 16 base-36 digits of the hash of the machine's identity.</summary>
        private static string MakeMprid(string machineId)
        {
            using (var sha = SHA256.Create())
            {
                byte[] hash = sha.ComputeHash(Encoding.UTF8.GetBytes(machineId ?? string.Empty));
                ulong high = BitConverter.ToUInt64(hash, 0) % Pow36(8);
                ulong low = BitConverter.ToUInt64(hash, 8) % Pow36(8);
                return ToBase36(high, 8) + ToBase36(low, 8);
            }
        }

        private static string ReadMachineId()
        {
            try
            {
                using (RegistryKey key = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64).OpenSubKey(@"SOFTWARE\Microsoft\Cryptography"))
                {
                    string guid = key?.GetValue("MachineGuid") as string;
                    if (!string.IsNullOrEmpty(guid))
                    {
                        return guid;
                    }
                }
            }
            catch (Exception)
            {
                // no machine GUID to read: the machine name stands for the PC
            }
            return Environment.MachineName;
        }

        private static ulong Pow36(int digits)
        {
            ulong value = 1;
            for (int i = 0; i < digits; i++)
            {
                value *= 36;
            }
            return value;
        }

        private static string ToBase36(ulong value, int digits)
        {
            var text = new char[digits];
            for (int i = digits - 1; i >= 0; i--)
            {
                text[i] = DIGITS[(int)(value % 36)];
                value /= 36;
            }
            return new string(text);
        }

        private static ulong FromBase36(string text)
        {
            ulong value = 0;
            foreach (char c in text)
            {
                value = value * 36 + (ulong)DIGITS.IndexOf(c);
            }
            return value;
        }

        /// <summary>What the installation wrote to the registry.</summary>
        public class InstallationData
        {
            /// <summary>The destination the product is sold to (an OperatingCode).</summary>
            public int DestinationsCode { get; internal set; }
        }

        /// <summary>What a key's licence number says.</summary>
        internal sealed class LicenceKey
        {
            /// <summary>The whole key.</summary>
            public string Text { get; private set; }

            /// <summary>The licence number (the first 6 characters).</summary>
            public string Number { get; private set; }

            /// <summary>0 main licence, 1 option licence.</summary>
            public int Kind { get; private set; }

            /// <summary>A RegistKeyModelCategory.</summary>
            public int Category { get; private set; }

            /// <summary>Soft category of a main licence, function of an option licence.</summary>
            public int Code { get; private set; }

            public int Model { get; private set; }

            /// <summary>An OperatingCode.</summary>
            public int Destination { get; private set; }

            /// <summary>Devices an option adds.</summary>
            public int Quantity { get; private set; }

            /// <summary>
            /// Bits of the licence number, lowest first: quantity 8, destination 2, model 8, code 7, category 3, kind 1.
            /// </summary>
            public static LicenceKey FromNumber(string text, string number, long value)
            {
                return new LicenceKey
                {
                    Text = text,
                    Number = number,
                    Quantity = (int)(value & 0xFF),
                    Destination = (int)((value >> 8) & 0x3),
                    Model = (int)((value >> 10) & 0xFF),
                    Code = (int)((value >> 18) & 0x7F),
                    Category = (int)((value >> 25) & 0x7),
                    Kind = (int)((value >> 28) & 0x1),
                };
            }
        }
    }
}
