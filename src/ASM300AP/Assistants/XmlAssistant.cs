/*
 * Checks whether a ConstantManager constant exists and holds a whole number.
 */
using Lorvolin.Bus.Asx.FW.Common;
using System;
using System.Xml.Serialization;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Assistants
{
    public static class XmlAssistant
    {
        public static bool CheckXMLIntDataExist(string xmlKeyName)
        {
            bool ret = true;

            ret = ConstantManager.Instance.CheckKey(xmlKeyName);
            if (ret)
            {
                string value = ConstantManager.Instance.GetAsString(xmlKeyName);
                int resNum = 0;
                // True only when the stored string parses as Int32: "42" or "-7" pass, while
                // "4.2", an empty value or "3000000000" (beyond Int32 range) fail, and a missing
                // key fails before parsing.
                if (Int32.TryParse(value, out resNum))
                {
                    ret = true;
                }
                else
                {
                    ret = false;
                }
            }
            else
            {
                ret = false;
            }

            return ret;
        }
    }
}
