/*
 * Turns program status and program change enum values into display text, keeping no state. A
 * status either loses its shared enum-name prefix, gets a fixed English label, or is looked up as
 * a localized string by key. A change value always loses its prefix, with no per-value mapping.
 */
using System.Text;

namespace BralaNex.IO
{
    public static class IO_Utility
    {
        public static string ProgramStatusString(eProgramStatus PS)
        {
            switch (PS)
            {
                case eProgramStatus.cDDC_PS_Run:
                case eProgramStatus.cDDC_PS_Idle:
                case eProgramStatus.cDDC_PS_Pause:
                case eProgramStatus.cDDC_PS_Error:
                    {
                        // Cutting by prefix length gives the rest of the member name, so
                        // cDDC_PS_Pause becomes "Pause".
                        return PS.ToString().Substring("cDDC_PS_".Length);
                    }
                case eProgramStatus.cDDC_PS_RunNRTC:
                    {
                        return "Run (Without RTC)";
                    }
                case eProgramStatus.cDDC_PS_Err_PW:
                    {
                        // Error states are localized by passing a resource key to LangTools rather
                        // than taken from the enum name.
                        return Language.LangTools.GetString("sPS_Err_PW");
                    }
                case eProgramStatus.cDDC_PS_Err_Bf:
                    {
                        return Language.LangTools.GetString("sPS_Err_Bf");
                    }
                case eProgramStatus.cDDC_PS_Err_Code:
                    {
                        return Language.LangTools.GetString("sPS_Err_Code");
                    }
                case eProgramStatus.cDDC_PS_Err_License:
                    {
                        return Language.LangTools.GetString("sPS_Err_License");
                    }
                case eProgramStatus.cDDC_PS_Err_ReadOutProtection:
                    {
                        return Language.LangTools.GetString("sPS_Err_ReadOutProtection");
                    }
                case eProgramStatus.cDDC_PS_ErrDemoTimeout:
                    {
                        return Language.LangTools.GetString("sPS_ErrDemoTimeout");
                    }
                case eProgramStatus.cDDC_PS_Unsupport:
                    {
                        // This key does not follow the member name, so renaming either side breaks
                        // the lookup.
                        return Language.LangTools.GetString("sPS_Err_UnsupportDDC");
                    }
                default:
                    {
                        // Any status not listed here shows the same "Error" text that
                        // cDDC_PS_Error produces.
                        return "Error";
                    }
            }
        }

       public static string ProgramChangeString(eProgramChange PC)
        {
            // The member name must be longer than the prefix, or Substring throws.
            return PC.ToString().Substring("cDDC_PC_".Length);
        }
    }
}
