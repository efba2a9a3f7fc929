/*
 * Settings of the 快速过关 job. No setting of it is known, so like ConfigChibi it holds none: any
 * non-blank text counts as parseable, and it writes itself as empty text.
 */
using System;

namespace DraneTro.rConfigs
{
    internal class ConfigFastFight
    {
        public static bool TryParse(object jsonStr, out ConfigFastFight cwg)
        {
            try
            {
                cwg = new ConfigFastFight((string)jsonStr);
                return true;
            }
            catch
            {
                cwg = null;
                return false;
            }
        }

        public static FormatState OkFormat(object jsonStr)
        {
            if (((string)jsonStr).Trim() == "")
                return FormatState.未知;
            ConfigFastFight cwg;
            return TryParse(jsonStr, out cwg) ? FormatState.正常 : FormatState.异常;
        }

        public ConfigFastFight(string jsonStr)
        {
        }

        public ConfigFastFight()
        {
        }

        public override string ToString()
        {
            return "快速过关";
        }

        public string ToJsonString()
        {
            return "";
        }
    }
}
