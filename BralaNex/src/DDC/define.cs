/*
 * Numeric codes for the DDC side: the three DDC modes, the function codes with every value from 0
 * to 65 set explicitly, and the IF, ELIF, ELSE, ENDIF and NONE markers, numbered 0 to 4.
 */
namespace BralaNex.DDC
{
    public enum DDC_Mode
    {
        DDC8 = 0,
        DDC32=1,
        Virtual_DDC=2
    }

    /// <summary>
    /// Each name carries an explicit number, so a name's value stays the same even if entries are
    /// moved.
    /// </summary>
    public enum DDC_FuncCode:int
    {
        cNone = 0,
        cAnd = 1,
        cOr = 2,
        cXor = 3,
        cPut = 4,
        cGn = 5,
        cLn = 6,
        cGe = 7,
        cLe = 8,
        cEqu = 9,
        cComp = 10,
        cShiftR = 11,
        cShiftL = 12,
        cToBCD = 13,
        cFromBCD = 14,
        cSwap = 15,
        cMultiStep = 16,
        cHold = 17,
        cGate = 18,
        cCOV = 19,
        cWetBulb = 20,
        cDewPoint = 21,
        cEnthalpy = 22,
        cAdd = 23,
        cSub = 24,
        cMulti = 25,
        cDiv = 26,
        cMod = 27,
        cWithin = 28,
        cSwitch = 29,
        cOndelay = 30,
        cOffdelay = 31,
        cOneshot = 32,
        cCycle = 33,
        cMinonoff = 34,
        cPid = 35,
        cLinear = 36,
        cLinear2 = 37,
        cLimit = 38,
        cMax = 39,
        cMin = 40,
        cAvg = 41,
        cAi010 = 42,
        cAi420 = 43,
        cAiNTC = 44,
        cAo010 = 45,
        cAo420 = 46,
        cFilter = 47,
        cRuntime = 48,
        cCountup = 49,
        cCountdown = 50,
        cTime = 51,
        cLatching = 52,
        cCurve = 53,
        cDate = 54,
        cWeek = 55,
        cFMC = 56,
        cFMCT = 57,
        /// <summary>
        /// cElse and cEndif exist here as function codes, apart from the ELSE and ENDIF values of
        /// EnumIF.
        /// </summary>
        cElse=58,
        cEndif=59,
        cRegister=60,
        cPreset=61,
    cInt =62,
        cRecord=63,
        cIrget=64,
        cIrsend=65,
    };
    public enum EnumIF : int
    {
        IF = 0,
        ELIF = 1,
        ELSE = 2,
        ENDIF = 3,
        NONE = 4
    }
}
