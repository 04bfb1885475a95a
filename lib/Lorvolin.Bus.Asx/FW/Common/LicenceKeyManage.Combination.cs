/*
 * Decides whether the licence keys entered in the licence windows may be registered beside those
 * already registered, and returns a RegistKeyErr or RegistOptionKeyErr number. Both checks read
 * the shared RegistKeyInfoMain and RegistKeyInfoOption lists, where existence 0 marks an entered
 * key and 1 a registered one. Each key is verified through TryVerify against this PC and
 * InstallationInfo.DestinationsCode. Neither check changes the lists or the registry; they only
 * decide and fill their ref lists, and the main check may ask the user through a modal dialog. The
 * option check judges each entered option against the entered main licence, or the registered one
 * when none is entered.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using Lorvolin.Bus.Asx.FW.APLogLib;
using Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;

namespace Lorvolin.Bus.Asx.FW.Common
{
    /// <summary>Whether the keys entered can be registered together with the licences already registered.</summary>
    public partial class LicenceKeyManage
    {
        /// <summary>
        /// Model codes a main licence key may carry; a verified key whose Model is not listed here,
        /// say 7, is refused with NG_VERSION.
        /// </summary>
        private static readonly int[] KnownModels =
        {
            RetailModelCodeGlobal.ModelASM200, RetailModelCodeGlobal.ModelASM201, RetailModelCodeGlobal.ModelGXD300,
            RetailModelCodeGlobal.ASM201, RetailModelCodeGlobal.WVASM600_3ML, RetailModelCodeGlobal.WVASM600_3M_GXD300,
            RetailModelCodeChina.ModelASM200, RetailModelCodeChina.ModelASM201, RetailModelCodeChina.ASM201_C, RetailModelCodeChina.WVASM600_3ML_C,
            DemoModelCodeCommon.ModelASM201, DemoModelCodeCommon.ASM607_3ML,
        };

        /// <summary>
        /// Checks the main licence entered (at most one) against this PC and the registered main licence.
        /// </summary>
        /// <param name="refused">the entered main licences that can't be registered</param>
        /// <param name="replaced">the registered main licences the entered one replaces</param>
        /// <param name="registrationDate">the time to register the keys at</param>
        /// <param name="takenBack">with OK_UNREGISTRA: the registered activation option to take back</param>
        /// <param name="equipmentMessage">a warning about registered equipment, shown when a special retail licence is entered</param>
        /// <param name="confirmMessages">first and second lines of the confirmation, and its caption</param>
        /// <returns>a RegistKeyErr number</returns>
        public int CheckRegistKeyCombinationMain(ref List<RegistKeyInfoMain> refused, ref List<RegistKeyInfoMain> replaced,
            ref DateTime registrationDate, ref RegistKeyInfoOption takenBack, string equipmentMessage, List<string> confirmMessages)
        {
            // Every list output is replaced first, so a caller sees empty lists on early returns;
            // takenBack is set only for OK_UNREGISTRA and otherwise keeps what the caller passed.
            refused = new List<RegistKeyInfoMain>();
            replaced = new List<RegistKeyInfoMain>();
            registrationDate = DateTime.Now;

            // Entered main keys are those with existence 0; current is the first registered one,
            // not necessarily the latest by date.
            List<RegistKeyInfoMain> entered = RegistKeyInfoMain.Where(m => m.RegistrationExistence == (int)RegistKeyRegExistence.Unregister).ToList();
            bool optionsEntered = RegistKeyInfoOption.Any(o => o.RegistrationExistence == (int)RegistKeyRegExistence.Unregister);
            RegistKeyInfoMain current = RegistKeyInfoMain.FirstOrDefault(m => m.RegistrationExistence == (int)RegistKeyRegExistence.Register);

            if (entered.Count == 0)
            {
                // With no main key entered, entered options alone make the call succeed so the
                // option check can run; nothing entered at all gives NG_NOTHING.
                return optionsEntered ? (int)RegistKeyErr.OK : (int)RegistKeyErr.NG_NOTHING;
            }
            LicenceKey key = null;
            // Two or more entered main keys, a key not issued for this PC, or one for another
            // destination all refuse every entered main key with the same code.
            if (entered.Count > 1 || !TryVerify(entered[0].RegistKey, out key) || key.Destination != InstallationInfo.DestinationsCode)
            {
                refused.AddRange(entered);
                return (int)RegistKeyErr.NG_ASR900_COMBINATION;
            }
            if (!KnownModels.Contains(key.Model))
            {
                refused.AddRange(entered);
                return (int)RegistKeyErr.NG_VERSION;
            }

            RegistKeyInfoMain main = entered[0];
            // Every registered main licence is listed as replaced, also when the soft category
            // stays the same.
            replaced.AddRange(RegistKeyInfoMain.Where(m => m.RegistrationExistence == (int)RegistKeyRegExistence.Register));

            // The confirmation appears only for a special retail key with a non-empty equipment
            // message and at least three confirm strings; declining returns NG_CANCEL with
            // replaced already filled and refused empty.
            if (main.Category == (int)RegistKeyModelCategory.SpecialRetail && !string.IsNullOrEmpty(equipmentMessage)
                && confirmMessages != null && confirmMessages.Count >= 3
                && !Confirm(confirmMessages[0] + "\r\n" + equipmentMessage + "\r\n" + confirmMessages[1], confirmMessages[2]))
            {
                return (int)RegistKeyErr.NG_CANCEL;
            }

            RegistKeyInfoOption activation = RegistKeyInfoOption.FirstOrDefault(o =>
                o.RegistrationExistence == (int)RegistKeyRegExistence.Register && o.Function == (int)RegistKeyOptionFunctionASR900.Activate);

            // Same soft category, or nothing registered: the database is kept, and a registered
            // activation option is taken back only when a main licence was registered, so a first
            // registration returns plain OK.
            if (current == null || current.SoftCategory == main.SoftCategory)
            {
                if (activation != null && current != null)
                {
                    takenBack = activation;
                    return (int)RegistKeyErr.OK_UNREGISTRA;
                }
                return (int)RegistKeyErr.OK;
            }

            // Different soft category: the result tells how the replaced licence stood. Example: a
            // demo registered 45 days ago has 15 of its 60 days left, so an entered retail key
            // gives OK_REGISTERED_60_D and a demo key OK_UNREGISTRA_60; after 60 days either gives
            // OK_EXPIRY_60.
            int weeks = 0;
            if (!IsDemo(current.Category))
            {
                return (int)RegistKeyErr.OK_REGISTERED_60;
            }
            if (!CheckRegistKeyPeriod(current.RegistrationDate, ref weeks))
            {
                return (int)RegistKeyErr.OK_EXPIRY_60;
            }
            return IsDemo(main.Category) ? (int)RegistKeyErr.OK_UNREGISTRA_60 : (int)RegistKeyErr.OK_REGISTERED_60_D;
        }

        /// <summary>
        /// Checks the option licences entered against this PC and the main licence.
        /// </summary>
        /// <param name="refused">the entered options that can't be registered</param>
        /// <param name="replaced">the registered options the entered ones replace</param>
        /// <param name="writeLog">write the result of each check to the log</param>
        /// <returns>a RegistOptionKeyErr number</returns>
        public int CheckRegistKeyCombinationOption(ref List<RegistKeyInfoOption> refused, ref List<RegistKeyInfoOption> replaced, bool writeLog)
        {
            // Results collect in local lists and reach the ref parameters only at the end.
            var refusedOptions = new List<RegistKeyInfoOption>();
            var replacedOptions = new List<RegistKeyInfoOption>();

            List<RegistKeyInfoOption> entered = RegistKeyInfoOption.Where(o => o.RegistrationExistence == (int)RegistKeyRegExistence.Unregister).ToList();
            // Options are judged against the entered main licence when there is one, so its
            // category decides the ScenarioGenerated check; otherwise against the registered one.
            RegistKeyInfoMain main = RegistKeyInfoMain.FirstOrDefault(m => m.RegistrationExistence == (int)RegistKeyRegExistence.Unregister)
                ?? RegistKeyInfoMain.FirstOrDefault(m => m.RegistrationExistence == (int)RegistKeyRegExistence.Register);

            RegistOptionKeyErr result = RegistOptionKeyErr.OK;
            foreach (RegistKeyInfoOption option in entered)
            {
                RegistOptionKeyErr check = CheckOption(option, main, entered);
                if (writeLog)
                {
                    APLog.Print("LicenceKeyManage", APLog.LogLevel.INFO, string.Format("option {0} function {1}: {2}", option.RegistrationNo, option.Function, check));
                }
                if (check != RegistOptionKeyErr.OK)
                {
                    refusedOptions.Add(option);
                    // Every failing option is refused, but the result keeps the first failure code
                    // met in list order.
                    if (result == RegistOptionKeyErr.OK)
                    {
                        result = check;
                    }
                    continue;
                }
                // A passing option replaces each registered option of the same function; the
                // Contains check keeps any one from being listed twice.
                replacedOptions.AddRange(RegistKeyInfoOption.Where(o => o.RegistrationExistence == (int)RegistKeyRegExistence.Register
                    && o.Function == option.Function && !replacedOptions.Contains(o)));
            }
            refused = refusedOptions;
            replaced = replacedOptions;
            return (int)result;
        }

        /// <summary>Asks the user to go on (OK) or not.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool Confirm(string text, string caption)
        {
            // Blocks until answered; only OK returns true, so Cancel or closing the dialog counts
            // as declining.
            return MessageBox.Show(text, caption, MessageBoxButton.OKCancel, MessageBoxImage.Question) == MessageBoxResult.OK;
        }

        private RegistOptionKeyErr CheckOption(RegistKeyInfoOption option, RegistKeyInfoMain main, List<RegistKeyInfoOption> entered)
        {
            LicenceKey key;
            // Checks run in this order and the first failure wins: a key that fails TryVerify or
            // is a main key (Kind 0) gives NG_OPTION_CHECK_1 before a missing main licence is
            // noticed.
            if (!TryVerify(option.RegistKey, out key) || key.Kind != 1)
            {
                return RegistOptionKeyErr.NG_OPTION_CHECK_1;
            }
            if (main == null)
            {
                return RegistOptionKeyErr.NG_OPTION_CHECK_2;
            }
            if (key.Destination != InstallationInfo.DestinationsCode)
            {
                // A wrong destination on the activation option (code 10) gets its own result code.
                return option.Function == (int)RegistKeyOptionFunctionASR900.Activate
                    ? RegistOptionKeyErr.NG_OPTION_ACTIVATE_3
                    : RegistOptionKeyErr.NG_OPTION_CHECK_7;
            }
            // The entered list includes this option, so a count above one means another entered
            // option has the same function; each such copy is refused.
            if (entered.Count(o => o.Function == option.Function) > 1)
            {
                return RegistOptionKeyErr.NG_OPTION_CHECK_4;
            }
            // The ScenarioGenerated option (code 8) needs a special retail main licence.
            if (option.Function == (int)RegistKeyOptionFunctionASR500.ScenarioGenerated && main.Category != (int)RegistKeyModelCategory.SpecialRetail)
            {
                return RegistOptionKeyErr.NG_OPTION_CHECK_6;
            }
            return RegistOptionKeyErr.OK;
        }
    }
}
