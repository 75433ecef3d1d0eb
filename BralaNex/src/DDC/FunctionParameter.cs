/*
 * Converts one operand of a DDC instruction between three forms: the editor's colored token list,
 * a compact byte encoding and display text. One constructor takes only a type, one decodes bytes
 * starting at an offset, and one parses tokens starting at an index. The last two record in Offset
 * where the next operand begins, so a caller can walk a whole instruction. Every path fills the
 * shared fields type, intValue or floatValue, reverse and error, and ToByte writes the head-byte
 * layouts the byte constructor reads. Text rebuilds the source spelling, and MinValue and MaxValue
 * give the range used for checks.
 */
using System;
using System.Text;
using System.Collections.Generic;
using ICSharpCode.TextEditor.Document;

namespace BralaNex.DDC
{
    /// <summary>
    /// Holds one decoded or parsed operand. Check Error first after construction, because a failed
    /// parse can leave type and intValue partly set.
    /// </summary>
    public class FunctionParameter
    {
        /// <summary>
        /// Set for system parameter ids 200 and 201, which the text parser produces from the if and
        /// elif keywords; IsReadonly uses it to let those two through.
        /// </summary>
        private bool isIf = false;
        /// <summary>
        /// Builds an operand of a given type with no input read. intValue and floatValue stay zero,
        /// reverse keeps its default and Offset stays -1, since nothing was consumed.
        /// </summary>
        public FunctionParameter(FunctionEnum.ParameterType fpType)
        {
            type = fpType;
        }
        /// <summary>
        /// Holds the $name$ key that the text constructor could not find in the defined list, so a
        /// caller can report which definition is missing; null otherwise.
        /// </summary>
        private string errDef;
        public string ErrDef
        {
            get { return errDef; }
        }
        public bool IsIf
        {
            get { return isIf; }
        }

        /// <summary>
        /// Localized message for some failures: an unknown name or suffix, or a reverse operator on
        /// a type that cannot take it. Several error paths set error without a message, so test
        /// Error rather than checking this for null.
        /// </summary>
        private string errMessage;
        public string ErrMessage
        {
            get { return errMessage; }
        }
        /// <summary>
        /// Bit 3 of an extended head byte. For a system parameter, ToByte sets it to mark a
        /// reversed operand; cHd3MoreInst below uses the same bit with a different meaning.
        /// </summary>
        private const byte cHd3Rev = 0x08;
        /// <summary>
        /// Low six bits: the index held in a packed head byte, or in the first index byte of an
        /// extended operand whose top two bits carry the reverse mode.
        /// </summary>
        private const byte cInstMask = 0x3f;
        /// <summary>
        /// Set in the head of a register, coil or branch operand whose index is above 63, telling
        /// the decoder to read at least one more index byte.
        /// </summary>
        private const byte cHd3MoreInst = 0x08;

        /// <summary>
        /// Top two bits of the head byte select the form: 0x00 packed coil, 0x40 packed coil with
        /// Not, 0x80 packed register, 0xc0 extended.
        /// </summary>
        private const byte cHdMask = 0xc0;
        /// <summary>
        /// Bits 4 and 5 of an extended head choose its group: 0x00 registers, 0x10 coils, typed
        /// branches and system parameters, 0x20 one-byte branch, 0x30 constants.
        /// </summary>
        private const byte cHd2Mask = 0x30;

        /// <summary>
        /// Operator written before the operand (!, ~ or @ in text). It is encoded in the top two
        /// bits of the first index byte, or as cHd3Rev for system parameters.
        /// </summary>
        private FunctionEnum.RevType reverse;

        /// <summary>
        /// Reads the reverse mode from the top two bits of a byte, the inverse of the (int)reverse
        /// &lt;&lt; 6 step in toByteN; for example 0x85 &gt;&gt; 6 gives 2.
        /// </summary>
        private FunctionEnum.RevType getReverse(byte data)
        {
            return (FunctionEnum.RevType)(data >> 6);
        }
        /// <summary>
        /// Decodes one operand from data starting at offset_ and leaves Offset at the byte after
        /// it. The head byte decides how many more bytes are read: none for packed forms, one to
        /// three index bytes for extended registers and coils, and zero to four value bytes for
        /// constants. An unknown type code sets error but still advances past the bytes already
        /// read. A buffer that ends inside an operand makes the indexer throw
        /// IndexOutOfRangeException.
        /// </summary>
        public FunctionParameter(byte[] data, int offset_)
        {
            byte bHead = data[offset_++];
            // The selector keeps only the top two bits, so a head of 0x85 selects 0x80, a packed
            // register, with index 0x05.
            byte bHeadSelector = (byte)(bHead & cHdMask);
            byte bData = (byte)(bHead & ~cHdMask);
            // These values are used only when the selector is 0xc0. They split the remaining six
            // bits: b2Head is the group, isMore the extra-index flag, bType the low three bits and
            // bConstType the low four bits, which overlap isMore for constants.
            byte b2Head = (byte)(bData & cHd2Mask);
            bool isMore = (bData & cHd3MoreInst) > 0;
            byte bType = (byte)(bData & 0x7);
            byte bConstType = (byte)(bData & 0xf);
            switch (bHeadSelector)
            {
                // A packed coil fits its index in the low six bits of the single head byte, so
                // this form only covers indices 0 to 63. The 0x40 and 0x80 cases below do the
                // same.
                case 0x00:// Pack Coil
                    type = FunctionEnum.ParameterType.cNorCoil;
                    this.intValue = bHead & ~cHdMask;
                    break;
                case 0x40:// Pack Complement Coil
                    type = FunctionEnum.ParameterType.cRevCoil;
                    reverse = FunctionEnum.RevType.Not;
                    this.intValue = bHead & ~cHdMask;
                    break;
                case 0x80:// Pack Register
                    type = FunctionEnum.ParameterType.cNorReg;
                    this.intValue = bHead & ~cHdMask;
                    break;
                case 0xc0:
                    byte data1;
                    byte data3;
                    // Extended form: the group bits pick registers, coils and typed branches, a
                    // one-byte branch, or a constant. Because b2Head is masked to two bits, these
                    // four cases cover every value.
                    switch (b2Head)
                    {
                        case 0x00:
                            // Index bytes: the first holds the reverse mode in its top two bits
                            // and the index's low six bits. With isMore set, a second byte adds
                            // seven more bits at bit 6, and if that byte's top bit is set, a third
                            // byte adds bits from 13 up. For example, 0x24 then 0x01 decodes to 36
                            // + (1 << 6) = 100.
                            data1 = data[offset_++];
                            this.reverse = getReverse(data1);
                            this.intValue = data1 & cInstMask;
                            if (isMore)
                            {
                                byte data2 = data[offset_++];
                                this.intValue += (data2 & 0x7f) << 6;
                                if ((data2 & 0x80) > 0)
                                {
                                    this.intValue += data[offset_++] << 13;
                                }
                            }
                            // Bits 0 to 2 of the head give the register width and signedness. The
                            // value 7 has no register type and marks the operand as an error.
                            switch (bType)
                            {
                                case 0:
                                    this.type = FunctionEnum.ParameterType.cRegisterU16;
                                    break;
                                case 1:
                                    this.type = FunctionEnum.ParameterType.cRegisterS16;
                                    break;
                                case 2:
                                    this.type = FunctionEnum.ParameterType.cRegisterD1;
                                    break;
                                case 3:
                                    this.type = FunctionEnum.ParameterType.cRegisterD2;
                                    break;
                                case 4:
                                    this.type = FunctionEnum.ParameterType.cRegisterS32;
                                    break;
                                case 5:
                                    this.type = FunctionEnum.ParameterType.cRegisterU32;
                                    break;
                                case 6:
                                    this.type = FunctionEnum.ParameterType.cRegisterFloat;
                                    break;
                                default:
                                    error = true;
                                    break;
                            }
                            break;
                        // Same index layout as the register group above, but here bType selects
                        // among typed coils, typed branches and a system parameter.
                        case 0x10:
                            data1 = data[offset_++];
                            reverse = getReverse(data1);
                            this.intValue = data1 & cInstMask;
                            if (isMore)
                            {
                                data3 = data[offset_++];
                                this.intValue += (data3 & 0x7f) << 6;
                                if ((data3 & 0x80) > 0)
                                {
                                    this.intValue += data[offset_++] << 13;
                                }
                            }
                            switch (bType)
                            {
                                case 6:
                                    type = FunctionEnum.ParameterType.cCoil;
                                    break;
                                case 0:
                                    type = FunctionEnum.ParameterType.cBranchDef;
                                    break;
                                case 2:
                                    type = FunctionEnum.ParameterType.cBranchS32;
                                    break;
                                case 1:
                                    type = FunctionEnum.ParameterType.cBranchU32;
                                    break;
                                case 3:
                                    type = FunctionEnum.ParameterType.cBranchFloat;
                                    break;
                                case 4:
                                    type = FunctionEnum.ParameterType.cCoilU16;
                                    break;
                                case 5:
                                    type = FunctionEnum.ParameterType.cCoilU8;
                                    break;
                                case 7:
                                    type = FunctionEnum.ParameterType.cSystemParameter;
                                    // A system parameter id takes the whole first byte, replacing
                                    // the six-bit index and its reverse bits read above. Ids 200
                                    // and 201 mark if and elif, and ids 14, 15 and 48 or more are
                                    // rejected as errors.
                                    this.intValue = data1;
                                    if (intValue == 200 || intValue == 201)
                                    {
                                        isIf = true;
                                    }
                                    else if (intValue == 14 || intValue == 15 || intValue >= 48)
                                    {
                                        error = true;
                                    }
                                    break;
                                default:
                                    error = true;
                                    break;
                            }
                            break;
                        case 0x20:
                            type = FunctionEnum.ParameterType.cBranch;
                            // A one-byte branch keeps its index in the low four bits of the head,
                            // so decoding this form yields branch indices 0 to 15.
                            this.intValue = bHead & 0x0f;
                            break;
                        // Constants: the low four bits name the type and decide how many
                        // big-endian value bytes follow. That ranges from none for 0, 1, Null and
                        // End up to four for 32-bit values and floats.
                        case 0x30:
                            switch (bConstType)
                            {
                                case 2:
                                    type = FunctionEnum.ParameterType.const_u8;
                                    this.intValue = data[offset_++];
                                    break;
                                case 3:
                                    type = FunctionEnum.ParameterType.const_s8;
                                    // The sbyte cast sign-extends, so a byte 0xFE becomes -2.
                                    this.intValue = (sbyte)data[offset_++];
                                    break;
                                case 4:
                                    type = FunctionEnum.ParameterType.const_u16;
                                    // Two bytes, high byte first: 0x12 then 0x34 give 0x1234 =
                                    // 4660. C# evaluates the operands left to right, and that is
                                    // what keeps the two post-increments in byte order.
                                    this.intValue = data[offset_++] << 8 | data[offset_++];
                                    break;
                                case 5:
                                    type = FunctionEnum.ParameterType.const_s16;
                                    // The short cast makes the 16-bit value signed: 0xFF, 0xFE
                                    // give -2.
                                    this.intValue = (short)(data[offset_++] << 8 | data[offset_++]);
                                    break;
                                case 6:
                                    type = FunctionEnum.ParameterType.const_u32;
                                    // Four bytes, most significant first, combined into an int
                                    // before being stored in the long field.
                                    this.intValue = (int)(
                                        data[offset_++] << 24 | data[offset_++] << 16 |
                                        data[offset_++] << 8 | data[offset_++]);
                                    break;
                                case 7:
                                    type = FunctionEnum.ParameterType.const_s32;
                                    this.intValue = (int)(
                                        data[offset_++] << 24 | data[offset_++] << 16 |
                                        data[offset_++] << 8 | data[offset_++]);
                                    break;
                                case 8:
                                    type = FunctionEnum.ParameterType.const_float;
                                    // offset_ is passed to DDC_Utility.getDDC_Float by value, so
                                    // the four bytes the float occupies are skipped on the next
                                    // line.
                                    this.floatValue = DDC_Utility.getDDC_Float(data, offset_);
                                    offset_ += 4;
                                    break;
                                case 0://N false
                                    type = FunctionEnum.ParameterType.const_0;
                                    intValue = 0;
                                    break;
                                case 1://Y true
                                    type = FunctionEnum.ParameterType.const_1;
                                    intValue = 1;
                                    break;
                                // Null and End carry no value bytes and leave intValue at zero.
                                case 14:
                                    type = FunctionEnum.ParameterType.const_Null;
                                    break;
                                case 15:
                                    type = FunctionEnum.ParameterType.const_End;
                                    break;
                                default:
                                    error = true;
                                    break;
                            }
                            break;
                    }
                    break;
            }
            // Offset now points at the first byte after this operand, which is where the caller
            // reads the next one.
            offset = offset_;
        }

        /// <summary>
        /// Maps a parameter name and its suffix (the text after a dot) to a type and index. It sets
        /// error when the name is unknown or the suffix does not fit it. It reads this.reverse,
        /// which the caller must set first, because a reversed operand cannot use some packed
        /// one-byte forms. Names are tested in a fixed order: register, slave register, coil, slave
        /// coil, branch, pulse, system parameter.
        /// </summary>
        private void getParameterByString(string name, string suffix)
        {
            if (DDC_Utility.isRegister(name))
            {
                // 시스템 Register (R1~DDC_Const.MaxOutputs)
                intValue = DDC_Utility.RegisterId(name);
                switch (suffix)
                {
                    case "":
                    case "u":
                        // The packed register form has six index bits and no room for a reverse
                        // mode, so only an unreversed register up to 63 uses it. R64, or any
                        // reversed register, becomes cRegisterU16. "u" is accepted as an explicit
                        // spelling of the same unsigned 16-bit register.
                        if (this.reverse == FunctionEnum.RevType.None &&
                            intValue <= 63)
                        {
                            type = FunctionEnum.ParameterType.cNorReg;
                        }
                        else
                        {
                            type = FunctionEnum.ParameterType.cRegisterU16;
                        }
                        break;
                    case "s":
                        type = FunctionEnum.ParameterType.cRegisterS16;
                        break;
                    case "d1":/* display only */
                        type = FunctionEnum.ParameterType.cRegisterD1;
                        break;
                    case "d2":/* display only */
                        type = FunctionEnum.ParameterType.cRegisterD2;
                        break;
                    case "U":
                        type = FunctionEnum.ParameterType.cRegisterU32;
                        break;
                    case "S":
                        type = FunctionEnum.ParameterType.cRegisterS32;
                        break;
                    case "F":
                        type = FunctionEnum.ParameterType.cRegisterFloat;
                        break;
                    default:
                        error = true;
                        break;
                }
            }
            else if (DDC_Utility.isSlaveRegister(name))
            {
                // U1~DDC_Const.MaxSlave
                intValue = DDC_Utility.SlaveRegisterId(name);
                // Slave registers never use the packed form, so an empty or "u" suffix gives
                // cRegisterU16.
                switch (suffix)
                {
                    case "":
                    case "u":
                        type = FunctionEnum.ParameterType.cRegisterU16;
                        break;
                    case "s":
                        type = FunctionEnum.ParameterType.cRegisterS16;
                        break;
                    case "d1":/* display only */
                        type = FunctionEnum.ParameterType.cRegisterD1;
                        break;
                    case "d2":/* display only */
                        type = FunctionEnum.ParameterType.cRegisterD2;
                        break;
                    case "U":
                        type = FunctionEnum.ParameterType.cRegisterU32;
                        break;
                    case "S":
                        type = FunctionEnum.ParameterType.cRegisterS32;
                        break;
                    case "F":
                        type = FunctionEnum.ParameterType.cRegisterFloat;
                        break;
                    default:
                        error = true;
                        break;
                }
            }
            else if (DDC_Utility.isCoil(name))
            {
                // 시스템 Coil (C1~DDC_Const.MaxCoils)
                // Virtual Coil은 Register U16을 제어하는 명령

                intValue = DDC_Utility.CoilsId(name);
                switch (suffix)
                {
                    case "":
                        // Coils up to 63 fit the packed head. Any reverse mode gives cRevCoil
                        // here, and the caller then rejects ~ and @ on packed coils, so only ! is
                        // kept. Higher coils use cCoil, which carries the reverse mode in its
                        // index byte.
                        if (intValue <= 63)
                        {
                            if (this.reverse == FunctionEnum.RevType.None)
                            {
                                type = FunctionEnum.ParameterType.cNorCoil;
                            }
                            else
                            {
                                type = FunctionEnum.ParameterType.cRevCoil;
                            }
                        }
                        else
                        {
                            type = FunctionEnum.ParameterType.cCoil;
                        }
                        break;
                    case "h"://u16
                        type = FunctionEnum.ParameterType.cCoilU16;
                        break;
                    case "o"://u8
                        type = FunctionEnum.ParameterType.cCoilU8;
                        break;
                    default:
                        error = true;
                        break;

                }
            }
            else if (DDC_Utility.isSlaveCoil(name))
            {
                // U1~DDC_Const.MaxSlave
                intValue = DDC_Utility.SlaveCoilId(name);
                // Slave coils use the extended cCoil form and its typed variants, never a packed
                // form.
                switch (suffix)
                {
                    case "":
                        type = FunctionEnum.ParameterType.cCoil;
                        break;
                    case "h"://u16
                        type = FunctionEnum.ParameterType.cCoilU16;
                        break;
                    case "o"://u8
                        type = FunctionEnum.ParameterType.cCoilU8;
                        break;
                    default:
                        error = true;
                        break;
                }
            }
            else if (DDC_Utility.isBranch(name))
            {
                // B1~DDC_Const.MaxBranch
                intValue = DDC_Utility.BranchId(name);
                switch (suffix)
                {
                    case "":
                        // An unreversed plain branch uses the one-byte cBranch form. A reversed
                        // one takes cBranchDef, whose index byte has room for the reverse mode.
                        if (this.reverse == FunctionEnum.RevType.None)
                        {
                            type = FunctionEnum.ParameterType.cBranch;
                        }
                        else
                        {
                            type = FunctionEnum.ParameterType.cBranchDef;
                        }
                        break;
                    case "U":
                        type = FunctionEnum.ParameterType.cBranchU32;
                        break;
                    case "S":
                        type = FunctionEnum.ParameterType.cBranchS32;
                        break;
                    case "F":
                        type = FunctionEnum.ParameterType.cBranchFloat;
                        break;
                    default:
                        error = true;
                        break;
                }
            }
            else if (DDC_Utility.isPulse(name))
            {
                // Pulses are stored as system parameters offset by 16, so a PulseId of 0 becomes
                // id 16. Text and MaxValue read ids 16 to 47 back as pulses. Any suffix is an
                // error.
                this.intValue = DDC_Utility.PulseId(name);
                type = FunctionEnum.ParameterType.cSystemParameter;
                this.intValue += 16;
                if (!suffix.Equals(""))
                {
                    error = true;
                    errMessage = Language.LangTools.GetString("sUnknownType") + name;
                    if (suffix != "")
                    {
                        errMessage += "." + suffix;
                    }
                }
            }
            else if (DDC_Utility.isSystemParameter(name))
            {
                type = FunctionEnum.ParameterType.cSystemParameter;
                // Only "p" or no suffix is allowed. The ".p" forms give ids 0 to 4 (INIT.p, SEC.p,
                // MIN.p, HOUR.p, DAY.p) and the bare names give 5 to 13. INIT has only the ".p"
                // form, and MON, YEAR, ADDR, DOW and DMIN have only the bare form. Text, MinValue
                // and MaxValue use the same numbering.
                if (suffix.Equals("p") || suffix.Equals(""))
                {
                    switch (name)
                    {
                        case "INIT":
                            if (!suffix.Equals("p")) { error = true; }
                            else { intValue = 0; }
                            break;
                        case "SEC":
                            if (suffix.Equals("p")) { intValue = 1; }
                            else { intValue = 5; }
                            break;
                        case "MIN":
                            if (suffix.Equals("p")) { intValue = 2; }
                            else { intValue = 6; }
                            break;
                        case "HOUR":
                            if (suffix.Equals("p")) { intValue = 3; }
                            else { intValue = 7; }
                            break;
                        case "DAY":
                            if (suffix.Equals("p")) { intValue = 4; }
                            else { intValue = 8; }
                            break;
                        case "MON":
                            if (suffix.Equals("p")) { error = true; }
                            else { intValue = 9; }
                            break;
                        case "YEAR":
                            if (suffix.Equals("p")) { error = true; }
                            else { intValue = 10; }
                            break;
                        case "ADDR":
                            if (suffix.Equals("p")) { error = true; }
                            else { intValue = 13; }
                            break;
                        case "DOW":
                            if (suffix.Equals("p")) { error = true; }
                            else { intValue = 11; }
                            break;
                        case "DMIN":
                            if (suffix.Equals("p")) { error = true; }
                            else { intValue = 12; }
                            break;
                    }
                }
                else
                {
                    error = true;
                }
            }
            else
            {
                // A name that matches none of the known families is an error; the text constructor
                // then sets the unknown-type message.
                error = true;
            }
        }
        //Edit
        public FunctionParameter(List<TextWord> TextWords, int offset_,
            SortedList<string, FunctionParameter> defined)
        {
            // Parses one operand from the editor's tokens starting at index offset_, skipping
            // leading whitespace, and stops at the first non-whitespace token. That token may be
            // if or elif, a $name$ definition, a number, or an optional !, ~ or @ followed by a
            // parameter name or definition. Offset is preset to the token after offset_ and moved
            // past whatever was consumed. defined maps $name$ keys to operands parsed earlier, and
            // the matching operand's type and values are copied into this one. If offset_ is out
            // of range or only whitespace follows it, the operand is an error.
            errDef = null;
            this.offset = offset_ + 1;
            // TextWords의 데이터가 FunctionParameter인 플경우만 인식한다.
            // 즉 TextWords.Word가 toByte()에서 이 FunctionParameter로 바뀐다.
            for (int i = offset_; i >= 0 && i < TextWords.Count; i++)
            {
                // Each pass starts with no reverse mode. Only the operator step below sets one,
                // and every pass over a non-whitespace token ends in a return.
                this.reverse = FunctionEnum.RevType.None;
                string name = "";
                string suffix = "";
                if (!TextWords[i].IsWhiteSpace)
                {
                    //0. $a$
                    string definedKey = "";
                    //Defined Name이 있을 경우 FunctionParameter를 새로 읽는다.
                    if (TextWords[i].Word.Equals("if") || TextWords[i].Word.Equals("elif"))
                    {
                        // if and elif become system parameters 200 and 201 and are marked isIf, so
                        // IsReadonly treats them as writable. Offset is left at the token after
                        // offset_.
                        isIf = true;
                        type = FunctionEnum.ParameterType.cSystemParameter;
                        if (TextWords[i].Word.Equals("if"))
                        {
                            this.intValue = 200;
                        }
                        else
                        {
                            this.intValue = 201;
                        }
                        return;
                    }
                    else if (TextWords[i].Word.Equals("$") && i < TextWords.Count - 2 &&
                             TextWords[i + 2].Word.Equals("$"))
                    {
                        // A definition may arrive as three tokens, "$", a name and "$", or as one
                        // token such as "$a$". Both give the key "$a$", and Offset moves past the
                        // tokens used.
                        definedKey = TextWords[i].Word + TextWords[i + 1].Word + TextWords[i + 2].Word;
                        offset = i + 3;
                    }
                    else if (TextWords[i].Word.StartsWith("$") && TextWords[i].Word.EndsWith("$"))
                    {
                        definedKey = TextWords[i].Word;
                        offset = i + 1;
                    }

                    if (!definedKey.Equals(""))
                    {
                        if (defined.ContainsKey(definedKey))
                        {
                            // Only type, intValue and floatValue are copied from the definition;
                            // its reverse mode is not.
                            FunctionParameter definedFp = defined.Values[defined.IndexOfKey(definedKey)];
                            this.type = definedFp.type;
                            this.intValue = definedFp.intValue;
                            this.floatValue = definedFp.floatValue;
                            return;
                        }
                        else
                        {
                            // An undefined key is reported through ErrDef rather than ErrMessage,
                            // so the caller can name the missing definition.
                            errDef = definedKey;
                            error = true;
                            return;
                        }
                    }
                    //1. Number
                    bool isNegativeNumber = false;
                    // The whitespace skip after "-" stops at the first non-whitespace token, or at
                    // the last token if everything after the sign is whitespace.
                    if (i < TextWords.Count - 1)
                    {
                        // A leading "-" is accepted only before a number. If a non-number follows,
                        // the sign is silently dropped, because isNegativeNumber is not used after
                        // this point.
                        if (TextWords[i].Word.Equals("-"))
                        {
                            isNegativeNumber = true;
                            ++i;
                            for (; i < TextWords.Count - 1 && TextWords[i].IsWhiteSpace; i++) ;
                        }
                    }
                    if (!TextWords[i].IsWhiteSpace)
                    {
                        // Numbers are recognized by the editor's highlight color rather than by
                        // their characters. A token the highlighter did not color as digits falls
                        // through to the later steps.
                        if (TextWords[i].Color.Equals(DDC_Const.ColorDigits))
                        {
                            long parsedLong;
                            bool parsedBool;

                            // A "0x" or "0X" prefix is parsed as hex, so "0x1F" gives 31; other
                            // tokens parse as decimal. A token that is not a whole number, such as
                            // "2.5", fails here and goes to the float branch below.
                            if (TextWords[i].Word.ToLower().StartsWith("0x"))
                            {
                                parsedBool = long.TryParse(TextWords[i].Word.Substring(2),
                                    System.Globalization.NumberStyles.HexNumber, null, out parsedLong);
                            }
                            else
                            {
                                parsedBool = long.TryParse(TextWords[i].Word, out parsedLong);
                            }
                            if (parsedBool)
                            {
                                intValue = parsedLong;
                                if (isNegativeNumber)
                                {
                                    intValue *= -1;
                                }
                                // The type is the smallest constant form that holds the value.
                                // Zero is const_0 whether or not it was negated, and 1 is const_1
                                // only without a sign, so "-1" becomes const_s8 with intValue -1.
                                if (parsedLong == 0)
                                {
                                    type = FunctionEnum.ParameterType.const_0;
                                }
                                else if (!isNegativeNumber && parsedLong == 1)
                                {
                                    type = FunctionEnum.ParameterType.const_1;
                                }
                                else if (!isNegativeNumber)
                                {
                                    // Unsigned examples: 200 is const_u8, 300 is const_u16 and
                                    // 70000 is const_u32. A value above 0xffffffff fits no integer
                                    // form and is stored as a float.
                                    if (parsedLong < 0x100)
                                    {
                                        type = FunctionEnum.ParameterType.const_u8;
                                    }
                                    else if (parsedLong < 0x10000)
                                    {
                                        type = FunctionEnum.ParameterType.const_u16;
                                    }
                                    else if (parsedLong <= 0xffffffff)
                                    {
                                        type = FunctionEnum.ParameterType.const_u32;
                                    }
                                    else
                                    {
                                        type = FunctionEnum.ParameterType.const_float;
                                        floatValue = intValue;
                                    }
                                }
                                else if (parsedLong <= 0x80)
                                {
                                    // parsedLong is still the unsigned magnitude, so the signed
                                    // ranges compare it against 0x80, 0x8000 and 0x80000000. That
                                    // makes -128 const_s8, while -129 needs const_s16 and -200 is
                                    // also const_s16.
                                    type = FunctionEnum.ParameterType.const_s8;
                                }
                                else if (parsedLong <= 0x8000)
                                {
                                    type = FunctionEnum.ParameterType.const_s16;
                                }
                                else if (parsedLong <= 0x80000000)
                                {
                                    type = FunctionEnum.ParameterType.const_s32;
                                }
                                else
                                {
                                    type = FunctionEnum.ParameterType.const_float;
                                    floatValue = intValue;
                                }
                            }
                            else
                            {
                                // A digit-colored token that is not an integer is tried as a
                                // float. "2.5f" loses its suffix and gives 2.5, and a preceding
                                // "-" negates it. If that also fails, the operand is an error with
                                // no message.
                                string toParse = TextWords[i].Word;
                                // A trailing "f" or "F" suffix is removed before parsing. The
                                // decimal separator is '.', whatever the machine's culture.
                                if (TextWords[i].Word.ToLower().EndsWith("f"))
                                {
                                    toParse = toParse.Substring(0, toParse.Length - 1);
                                }
                                float parsedFloat;
                                parsedBool = float.TryParse(toParse, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out parsedFloat);
                                if (parsedBool)
                                {
                                    type = FunctionEnum.ParameterType.const_float;
                                    floatValue = parsedFloat;
                                    if (isNegativeNumber)
                                    {
                                        floatValue *= -1;
                                    }
                                }
                                else
                                {
                                    error = true;
                                }
                            }
                            // A number consumes exactly one token after the optional sign.
                            offset = i + 1;
                            if (this.reverse != FunctionEnum.RevType.None)
                            {
                                error = true;
                                errMessage = Language.LangTools.GetString("sCantBeRev");
                            }
                            return;
                        }
                    }

                    //2. Reverse : !, ~, @
                    if (TextWords[i].Word.Equals("!"))
                    {
                        reverse = FunctionEnum.RevType.Not;
                    }
                    else if (TextWords[i].Word.Equals("~"))
                    {
                        reverse = FunctionEnum.RevType.Reverse;
                    }
                    else if (TextWords[i].Word.Equals("@"))
                    {
                        reverse = FunctionEnum.RevType.Complement;
                    }
                    // Any other token clears the mode. After an operator, whitespace is skipped to
                    // reach the operand it applies to, so "! C3" is read like "!C3".
                    if (!TextWords[i].Word.Equals("!") && !TextWords[i].Word.Equals("~") && !TextWords[i].Word.Equals("@"))
                    {
                        reverse = FunctionEnum.RevType.None;
                    }
                    else
                    {
                        if (i < TextWords.Count - 1)
                        {
                            ++i;
                            for (; i < TextWords.Count - 1 && TextWords[i].IsWhiteSpace; i++) ;
                        }
                        else
                        {
                            // An operator that is the last token has nothing to apply to.
                            offset = i + 1;
                            error = true;
                            return;
                        }
                    }
                    //3. Parameters
                    if (!TextWords[i].IsWhiteSpace)
                    {
                        // Parameter names are recognized by the highlighter's color. A suffix is
                        // taken only when the next two tokens are "." and another
                        // parameter-colored word, as in "R5.F". If the dot is followed by anything
                        // else, only the name is consumed and the dot is left for the caller.
                        if (TextWords[i].Color.Equals(DDC_Const.ColorParameter))
                        {
                            name = TextWords[i].Word;
                            if (i < TextWords.Count - 2
                                && !TextWords[i + 1].IsWhiteSpace
                                && !TextWords[i + 2].IsWhiteSpace
                                && TextWords[i + 1].Word.Equals("."))
                            {
                                if (TextWords[i + 2].Color.Equals(DDC_Const.ColorParameter))
                                {
                                    suffix = TextWords[i + 2].Word;
                                    offset = i + 3;
                                }
                                else
                                {
                                    offset = i + 1;
                                }
                            }
                            else
                            {
                                offset = i + 1;
                            }
                            // getParameterByString sees the reverse mode set above and picks an
                            // extended form where the packed one cannot carry it.
                            this.getParameterByString(name, suffix);
                            if (error)
                            {
                                errMessage = Language.LangTools.GetString("sUnknownType") + name;
                                if (suffix != "")
                                {
                                    errMessage += "." + suffix;
                                }
                            }
                            // Each operator has types it cannot apply to: ~ is refused on packed
                            // coils, D1 and D2 registers and system parameters; @ on packed coils
                            // and system parameters; and ! on system parameters. The message is
                            // replaced whenever error is set at this point, including an
                            // unknown-name error from above.
                            if (this.reverse != FunctionEnum.RevType.None)
                            {
                                if (reverse == FunctionEnum.RevType.Reverse)
                                {
                                    if (type == FunctionEnum.ParameterType.cRevCoil ||
                                        type == FunctionEnum.ParameterType.cNorCoil ||
                                        type == FunctionEnum.ParameterType.cRegisterD1 ||
                                        type == FunctionEnum.ParameterType.cRegisterD2 ||
                                        type == FunctionEnum.ParameterType.cSystemParameter)
                                    {
                                        error = true;
                                    }

                                }
                                else if (reverse == FunctionEnum.RevType.Complement)
                                {
                                    if (type == FunctionEnum.ParameterType.cRevCoil ||
                                        type == FunctionEnum.ParameterType.cNorCoil ||
                                        type == FunctionEnum.ParameterType.cSystemParameter)
                                    {
                                        error = true;
                                    }
                                }
                                else
                                {
                                    if (type == FunctionEnum.ParameterType.cSystemParameter)
                                    {
                                        error = true;
                                    }
                                }
                                if (error)
                                {
                                    errMessage = Language.LangTools.GetString("sCantBeRev");
                                }
                            }
                            return;
                        }
                    }

                    //4. !$$, ~$$, @$$
                    if (this.reverse != FunctionEnum.RevType.None)
                    {
                        // Step 4 handles an operator followed by a $name$ definition, in the same
                        // one- or three-token spellings as step 0.
                        if (TextWords[i].Word.Equals("$") && i < TextWords.Count - 2 &&
                            TextWords[i + 2].Word.Equals("$"))
                        {
                            definedKey = TextWords[i].Word + TextWords[i + 1].Word + TextWords[i + 2].Word;
                            offset = i + 3;
                        }
                        else if (TextWords[i].Word.StartsWith("$") && TextWords[i].Word.EndsWith("$"))
                        {
                            definedKey = TextWords[i].Word;
                            offset = i + 1;
                        }
                        if (!definedKey.Equals(""))
                        {
                            if (defined.ContainsKey(definedKey))
                            {
                                FunctionParameter definedFp = defined.Values[defined.IndexOfKey(definedKey)];
                                this.type = definedFp.type;
                                this.intValue = definedFp.intValue;
                                this.floatValue = definedFp.floatValue;
                                // The same operator rules as for names apply to the definition's
                                // type.
                                if (reverse == FunctionEnum.RevType.Reverse)
                                {
                                    if (this.type == FunctionEnum.ParameterType.cRevCoil ||
                                        this.type == FunctionEnum.ParameterType.cNorCoil ||
                                        this.type == FunctionEnum.ParameterType.cRegisterD1 ||
                                        this.type == FunctionEnum.ParameterType.cRegisterD2 ||
                                        this.type == FunctionEnum.ParameterType.cSystemParameter)
                                    {
                                        error = true;
                                    }

                                }
                                else if (reverse == FunctionEnum.RevType.Complement)
                                {
                                    if (this.type == FunctionEnum.ParameterType.cRevCoil ||
                                        this.type == FunctionEnum.ParameterType.cNorCoil ||
                                        this.type == FunctionEnum.ParameterType.cSystemParameter)
                                    {
                                        error = true;
                                    }
                                }
                                else
                                {
                                    if (this.type == FunctionEnum.ParameterType.cSystemParameter)
                                    {
                                        error = true;
                                    }
                                }
                                if (error)
                                {
                                    errMessage = Language.LangTools.GetString("sCantBeRev");
                                    return;
                                }
                                else
                                {
                                    // A definition stored in a packed form is widened to a form
                                    // that carries the reverse mode. A packed coil under ! becomes
                                    // cRevCoil, and a packed register becomes cRegisterU16 so that
                                    // its index byte can hold the mode.
                                    if (this.type == FunctionEnum.ParameterType.cNorCoil && reverse == FunctionEnum.RevType.Not)
                                    {
                                        type = FunctionEnum.ParameterType.cRevCoil;
                                    }
                                    else if (this.type == FunctionEnum.ParameterType.cNorReg)
                                    {
                                        type = FunctionEnum.ParameterType.cRegisterU16;
                                    }
                                    return;
                                }
                            }
                            else
                            {
                                // The missing key is reported through ErrDef, as in step 0, and no
                                // reverse message is set.
                                errDef = definedKey;
                                error = true;
                            }
                            return;
                        }
                        else
                        {
                            // An operator followed by anything other than a parameter name or a
                            // definition, such as "!5", is refused with the reverse message.
                            // Numbers are only recognized in step 1, before any operator.
                            error = true;
                            errMessage = Language.LangTools.GetString("sCantBeRev");
                            return;
                        }
                    }
                    // A non-whitespace token that matches none of the accepted forms ends the
                    // parse as an error without a message. Offset still points at the token after
                    // offset_.
                    error = true;
                    return;
                }
            }
            // Reached only when offset_ is outside the list or every token from it onward is
            // whitespace.
            error = true;
        }

        /// <summary>
        /// Encodes an extended register, coil or branch. The head byte is the type code, followed
        /// by one to three index bytes laid out as the byte constructor reads them. The first index
        /// byte holds the low six bits and the reverse mode in its top two bits. ToByte passes
        /// this.intValue as value, so both name the same number.
        /// </summary>
        private byte[] toByteN(byte type, long value, FunctionEnum.RevType reverse)
        {
            // Indices 0 to 63 need one index byte; index 5 gives [type, 0x05 | reverse << 6].
            if (value <= cInstMask)
            {
                return this.toByte2(type, (byte)(((byte)this.intValue & cInstMask) | ((int)reverse << 6)));
            }
            else if (this.intValue <= 0x1fff)
            {
                // Up to 0x1fff (8191), the head gets cHd3MoreInst and a second byte carries bits 6
                // to 12, with its top bit clear. For index 100: 100 & 0x3f = 36 = 0x24 and 100 >>
                // 6 = 1, giving [type | 0x08, 0x24 | reverse << 6, 0x01].
                return this.toByte3((byte)(type | cHd3MoreInst),
                    (byte)(((byte)this.intValue & cInstMask) | ((int)reverse << 6)),
                    (byte)(this.intValue >> 6));
            }
            else
            {
                // Larger indices are cut to 16 bits and written back into this.intValue. They use
                // three index bytes, and the second has its top bit set to announce the third. For
                // index 10000: the low six bits are 16, the next seven are 156 & 0x7f = 28 (0x9c
                // with the flag), and 10000 >> 13 = 1. The decoder adds 16 + (28 << 6) + (1 << 13)
                // = 10000.
                this.intValue &= 0xffff;
                return this.toByte4((byte)(type | cHd3MoreInst),
                    (byte)(((byte)this.intValue & cInstMask) | ((int)reverse << 6)),
                    (byte)((this.intValue >> 6 & 0x7f) | 0x80),
                    (byte)(this.intValue >> 13));
            }
        }
        private byte[] toByte2(byte data0, byte data1)
        {
            return new byte[] { data0, data1 };
        }
        private byte[] toByte3(byte data0, byte data1, byte data2)
        {
            return new byte[] { data0, data1, data2 };
        }
        private byte[] toByte4(byte data0, byte data1, byte data2, byte data3)
        {
            return new byte[] { data0, data1, data2, data3 };
        }
        private byte[] toByte5(byte data0, byte data1, byte data2, byte data3, byte data4)
        {
            return new byte[] { data0, data1, data2, data3, data4 };
        }
        /// <summary>
        /// Writes a float constant as a code byte and four value bytes. BitConverter returns the
        /// machine's byte order, low byte first on little-endian machines. The bytes are copied in
        /// reverse, so there the most significant byte comes first, as with the integer constants.
        /// </summary>
        private byte[] toByte5(byte code, float value)
        {
            byte[] temp = new byte[5];
            byte[] ieee754 = BitConverter.GetBytes(value);
            temp[0] = code;
            temp[1] = ieee754[3];
            temp[2] = ieee754[2];
            temp[3] = ieee754[1];
            temp[4] = ieee754[0];
            return temp;
        }

        /// <summary>
        /// Largest value the operand can hold, used for range checks together with MinValue.
        /// Constants return their own value, so their range is that single number.
        /// </summary>
        public float MaxValue
        {
            get
            {
                switch (this.type)
                {
                    case FunctionEnum.ParameterType.const_0:
                    case FunctionEnum.ParameterType.const_Null:
                    case FunctionEnum.ParameterType.const_End:
                        return 0.0f;
                    case FunctionEnum.ParameterType.cNorCoil:
                    case FunctionEnum.ParameterType.cRevCoil:
                    case FunctionEnum.ParameterType.cCoil:
                    case FunctionEnum.ParameterType.const_1:
                        return 1.0f;
                    case FunctionEnum.ParameterType.cCoilU8:
                        return 0xFF;
                    case FunctionEnum.ParameterType.cNorReg:
                    case FunctionEnum.ParameterType.cRegisterU16:
                    case FunctionEnum.ParameterType.cCoilU16:
                        return 0xFFFF;
                    // These are the signed 16-bit maximum, 0x7fff = 32767, divided by 10 and by
                    // 100.
                    case FunctionEnum.ParameterType.cRegisterD1:
                        return 3276.7f;
                    case FunctionEnum.ParameterType.cRegisterD2:
                        return 327.67f;
                    case FunctionEnum.ParameterType.cRegisterS16:
                        return 0x7fff;
                    case FunctionEnum.ParameterType.cRegisterS32:
                    case FunctionEnum.ParameterType.cRegisterU32:
                    case FunctionEnum.ParameterType.cRegisterFloat:
                    case FunctionEnum.ParameterType.cBranchDef:
                    case FunctionEnum.ParameterType.cBranchU32:
                    case FunctionEnum.ParameterType.cBranchS32:
                    case FunctionEnum.ParameterType.cBranchFloat:
                    case FunctionEnum.ParameterType.cBranch:
                        // The 32-bit register and branch types share one bound; as a float,
                        // 0xffffffff rounds to 4294967296.
                        return 0xffffffff;
                    case FunctionEnum.ParameterType.const_u8:
                    case FunctionEnum.ParameterType.const_s8:
                    case FunctionEnum.ParameterType.const_u16:
                    case FunctionEnum.ParameterType.const_s16:
                    case FunctionEnum.ParameterType.const_u32:
                    case FunctionEnum.ParameterType.const_s32:
                        return this.intValue;
                    case FunctionEnum.ParameterType.const_float:
                        return this.floatValue;
                    // System parameters use clock and calendar bounds keyed by the ids from
                    // getParameterByString. The .p forms and INIT range over 0 or 1, seconds and
                    // minutes go to 59, hours to 23, DOW to 7 and DMIN to 1439. Pulses, ids 16 to
                    // 47, go to 255. Any other id, including if and elif, gives 0.
                    case FunctionEnum.ParameterType.cSystemParameter:
                        switch (intValue)
                        {
                            case 0:// INIT
                            case 1:// Sec p
                            case 2:// Min p
                            case 3:// Hour p
                            case 4:// Day p
                                return 1.0f;
                            case 5:// Sec
                            case 6:// Min
                                return 59.0f;
                            case 7:// Hour
                                return 23.0f;
                            case 8:// Day
                                return 31.0f;
                            case 9:// Mon
                                return 12.0f;
                            case 10:// Year
                                return 2055.0f;
                            case 13:// Addr
                                return 255.0f;
                            case 11:
                                return 7.0f;
                            case 12:
                                return 1439.0f;
                        }
                        if (intValue >= 16 && intValue <= 47)
                        {
                            return 255.0f;
                        }
                        return 0.0f;
                    default:
                        return 0.0f;
                }
            }
        }
        /// <summary>
        /// The smallest value the operand can hold, used for range checks: 0 for the unsigned and
        /// boolean types.
        /// </summary>
        public float MinValue
        {
            get
            {
                // Mirrors MaxValue type by type; const_1 returns 1, so its range is exactly one
                // value.
                switch (this.type)
                {
                    case FunctionEnum.ParameterType.const_1:
                        return 1;
                    case FunctionEnum.ParameterType.cNorCoil:
                    case FunctionEnum.ParameterType.cRevCoil:
                    case FunctionEnum.ParameterType.cNorReg:
                    case FunctionEnum.ParameterType.cRegisterU16:
                    case FunctionEnum.ParameterType.cRegisterU32:
                    case FunctionEnum.ParameterType.cBranchU32:
                    case FunctionEnum.ParameterType.cCoilU16:
                    case FunctionEnum.ParameterType.cCoilU8:
                    case FunctionEnum.ParameterType.const_0:
                    case FunctionEnum.ParameterType.const_Null:
                    case FunctionEnum.ParameterType.const_End:
                        return 0.0f;
                    // The signed 16-bit minimum, -32768, divided by 10 and by 100.
                    case FunctionEnum.ParameterType.cRegisterD1:
                        return -3276.8f;
                    case FunctionEnum.ParameterType.cRegisterD2:
                        return -327.68f;
                    case FunctionEnum.ParameterType.cRegisterS16:
                        return -0x8000;
                    case FunctionEnum.ParameterType.cRegisterFloat:
                    case FunctionEnum.ParameterType.cRegisterS32:
                    case FunctionEnum.ParameterType.cBranchDef:
                    case FunctionEnum.ParameterType.cBranchS32:
                    case FunctionEnum.ParameterType.cBranchFloat:
                    case FunctionEnum.ParameterType.cBranch:
                        // -0x80000000 is evaluated as a long, -2147483648, and then converted to
                        // float.
                        return -0x80000000;
                    case FunctionEnum.ParameterType.const_u8:
                    case FunctionEnum.ParameterType.const_s8:
                    case FunctionEnum.ParameterType.const_u16:
                    case FunctionEnum.ParameterType.const_s16:
                    case FunctionEnum.ParameterType.const_u32:
                    case FunctionEnum.ParameterType.const_s32:
                        return this.intValue;
                    case FunctionEnum.ParameterType.const_float:
                        return this.floatValue;
                    // Day, month and day of week start at 1 and the year at 2000. Every other
                    // system parameter, pulses included, starts at 0.
                    case FunctionEnum.ParameterType.cSystemParameter:
                        switch (intValue)
                        {
                            case 8:// Day
                            case 9:// Mon
                            case 11:// Dow
                                return 1.0f;
                            case 10:// Year
                                return 2000.0f;
                            case 13:// Addr
                                return 0.0f;
                        }
                        return 0.0f;
                    default:
                        return 0.0f;
                }
            }
        }
        /// <summary>
        /// Encodes the operand with its type code in the head byte, choosing the length by type.
        /// Valueless constants and packed forms take one byte, extended forms two to four, system
        /// parameters two, and constants two, three or five. A type not listed returns null.
        /// </summary>
        public byte[] ToByte()
        {
            switch (type)
            {
                case FunctionEnum.ParameterType.const_1:
                case FunctionEnum.ParameterType.const_0:
                case FunctionEnum.ParameterType.const_End:
                case FunctionEnum.ParameterType.const_Null:
                    // Valueless constants are the type code alone.
                    return DDC_Utility.toByte1((byte)type);
                case FunctionEnum.ParameterType.cNorCoil:
                case FunctionEnum.ParameterType.cRevCoil:
                case FunctionEnum.ParameterType.cNorReg:
                case FunctionEnum.ParameterType.cBranch:
                    // Packed forms OR the index into the type code's low bits. For coils and
                    // registers, getParameterByString picks these forms only up to index 63, so R5
                    // becomes the register type code | 5.
                    return DDC_Utility.toByte1((byte)((int)type | (byte)this.intValue & 0xff));
                case FunctionEnum.ParameterType.cRegisterU16:
                case FunctionEnum.ParameterType.cRegisterS16:
                case FunctionEnum.ParameterType.cRegisterD1:
                case FunctionEnum.ParameterType.cRegisterD2:
                case FunctionEnum.ParameterType.cRegisterS32:
                case FunctionEnum.ParameterType.cRegisterU32:
                case FunctionEnum.ParameterType.cRegisterFloat:
                case FunctionEnum.ParameterType.cBranchDef:
                case FunctionEnum.ParameterType.cBranchU32:
                case FunctionEnum.ParameterType.cBranchS32:
                case FunctionEnum.ParameterType.cBranchFloat:
                case FunctionEnum.ParameterType.cCoilU16:
                case FunctionEnum.ParameterType.cCoilU8:
                case FunctionEnum.ParameterType.cCoil:
                    // The extended forms differ only in the type code, and toByteN lays out the
                    // index bytes.
                    return this.toByteN((byte)type, this.intValue, this.reverse);
                case FunctionEnum.ParameterType.cSystemParameter:
                    // A system parameter takes two bytes. The first is the type code, with cHd3Rev
                    // set when a reverse mode is present. The second is the id's low byte, so if
                    // and elif are written as 200 and 201.
                    byte data1 = (byte)type;
                    if (reverse != FunctionEnum.RevType.None)
                    {
                        data1 |= cHd3Rev;
                    }
                    return this.toByte2(data1, (byte)(this.intValue & 0xff));
                case FunctionEnum.ParameterType.const_u8:
                case FunctionEnum.ParameterType.const_s8:
                    return this.toByte2((byte)type, (byte)(this.intValue & 0xff));
                case FunctionEnum.ParameterType.const_u16:
                case FunctionEnum.ParameterType.const_s16:
                    // 16-bit constants are written high byte first; -2 is masked to 0xFFFE and
                    // written as 0xFF, 0xFE.
                    return this.toByte3((byte)type, (byte)((this.intValue & 0xff00) >> 8), (byte)(this.intValue & 0xff));
                case FunctionEnum.ParameterType.const_u32:
                case FunctionEnum.ParameterType.const_s32:
                    // 32-bit constants use the same order over four bytes: 70000 = 0x00011170
                    // gives 0x00, 0x01, 0x11, 0x70.
                    return this.toByte5((byte)type
                    , (byte)((this.intValue & 0xff000000) >> 24)
                    , (byte)((this.intValue & 0xff0000) >> 16)
                    , (byte)((this.intValue & 0xff00) >> 8)
                    , (byte)(this.intValue & 0xff));

                case FunctionEnum.ParameterType.const_float:
                    return this.toByte5((byte)type, this.floatValue);
            }
            return null;
        }
        /// <summary>
        /// Prefixes the operator character that the text parser turned into this mode: ! for Not, ~
        /// for Reverse, @ for Complement.
        /// </summary>
        private string addReverse(string data)
        {
            switch (this.reverse)
            {
                case FunctionEnum.RevType.None:
                    return data;
                case FunctionEnum.RevType.Not:
                    return "!" + data;
                case FunctionEnum.RevType.Reverse:
                    return "~" + data;
                case FunctionEnum.RevType.Complement:
                    return "@" + data;
            }
            return data;
        }
        /// <summary>
        /// Formats an extended coil or register index. Ids in the 4096-wide block starting at
        /// DDC_Const.SlaveCoilRegId are split into a slave number and a local index by
        /// DDC_Utility.gwSlaveMax. For "C", an offset of 0 gives "U1C0" and an offset of gwSlaveMax
        /// + 3 gives "U2C3". Any other id is printed after regCode, as in "C70".
        /// </summary>
        private string checkSlaveId(string regCode, long id)
        {
            if (id < DDC_Const.SlaveCoilRegId || id >= DDC_Const.SlaveCoilRegId + 4096)
            {
                return regCode + id.ToString();
            }
            else
            {
                id -= DDC_Const.SlaveCoilRegId;
                return "U" + ((int)(id / DDC_Utility.gwSlaveMax + 1)).ToString() + regCode + ((int)(id % DDC_Utility.gwSlaveMax)).ToString();
            }
        }
        /// <summary>
        /// Rebuilds the source spelling of the operand, suffix and operator included, in the forms
        /// getParameterByString accepts. Packed coils, packed registers and plain branches are
        /// printed without addReverse, because those forms carry no reverse mode. cRevCoil is
        /// always printed with "!".
        /// </summary>
        public string Text
        {
            get
            {
                string result = "";
                switch (this.type)
                {
                    case FunctionEnum.ParameterType.const_0:
                        return "0";
                    case FunctionEnum.ParameterType.const_1:
                        return "1";
                    case FunctionEnum.ParameterType.const_Null:
                    case FunctionEnum.ParameterType.const_End:
                        return "";
                    case FunctionEnum.ParameterType.cBranch:
                        return "B" + this.intValue.ToString();
                    case FunctionEnum.ParameterType.cNorCoil:
                        return "C" + this.intValue.ToString();
                    case FunctionEnum.ParameterType.cCoil:
                        // cCoil is the extended coil form used above index 63 and for slave coils,
                        // so it goes through checkSlaveId and addReverse.
                        result = checkSlaveId("C", intValue);
                        return addReverse(result);
                    case FunctionEnum.ParameterType.cRevCoil:
                        return "!C" + this.intValue.ToString();
                    case FunctionEnum.ParameterType.cNorReg:
                        return "R" + this.intValue.ToString();
                    case FunctionEnum.ParameterType.cBranchDef:
                        result = "B" + this.intValue.ToString();
                        return addReverse(result);
                    case FunctionEnum.ParameterType.cBranchFloat:
                        result = "B" + this.intValue.ToString() + ".F";
                        return addReverse(result);
                    case FunctionEnum.ParameterType.cBranchS32:
                        result = "B" + this.intValue.ToString() + ".S";
                        return addReverse(result);
                    case FunctionEnum.ParameterType.cBranchU32:
                        result = "B" + this.intValue.ToString() + ".U";
                        return addReverse(result);
                    case FunctionEnum.ParameterType.cCoilU16:
                        result = checkSlaveId("C", intValue) + ".h";
                        return addReverse(result);
                    case FunctionEnum.ParameterType.cCoilU8:
                        result = checkSlaveId("C", intValue) + ".o";
                        return addReverse(result);
                    case FunctionEnum.ParameterType.cRegisterFloat:
                        result = checkSlaveId("R", intValue) + ".F";
                        return addReverse(result);
                    case FunctionEnum.ParameterType.cRegisterS16:
                        result = checkSlaveId("R", intValue) + ".s";
                        return addReverse(result);
                    case FunctionEnum.ParameterType.cRegisterS32:
                        result = checkSlaveId("R", intValue) + ".S";
                        return addReverse(result);
                    case FunctionEnum.ParameterType.cRegisterD1:
                        result = checkSlaveId("R", intValue) + ".d1";
                        return addReverse(result);
                    case FunctionEnum.ParameterType.cRegisterD2:
                        result = checkSlaveId("R", intValue) + ".d2";
                        return addReverse(result);
                    case FunctionEnum.ParameterType.cRegisterU16:
                        result = checkSlaveId("R", intValue);
                        return addReverse(result);
                    case FunctionEnum.ParameterType.cRegisterU32:
                        result = checkSlaveId("R", intValue) + ".U";
                        return addReverse(result);
                    case FunctionEnum.ParameterType.cSystemParameter:
                        switch (this.intValue)
                        {
                            case 0:
                                return "INIT.p";
                            case 1:
                                return "SEC.p";
                            case 2:
                                return "MIN.p";
                            case 3:
                                return "HOUR.p";
                            case 4:
                                return "DAY.p";
                            case 5:
                                return "SEC";
                            case 6:
                                return "MIN";
                            case 7:
                                return "HOUR";
                            case 8:
                                return "DAY";
                            case 9:
                                return "MON";
                            case 10:
                                return "YEAR";
                            case 13:
                                return "ADDR";
                            case 11:
                                return "DOW";
                            case 12:
                                return "DMIN";
                            case 200:
                                return "if";
                            case 201:
                                return "elif";
                        }
                        // Pulses are ids 16 to 47 and print as P0 to P31; any other id not matched
                        // above prints as an empty string.
                        if (intValue >= 16 && intValue <= 47)
                        {
                            return "P" + ((int)(intValue - 16)).ToString();
                        }
                        return result;
                    case FunctionEnum.ParameterType.const_u8:
                    case FunctionEnum.ParameterType.const_s8:
                    case FunctionEnum.ParameterType.const_u16:
                    case FunctionEnum.ParameterType.const_s16:
                    case FunctionEnum.ParameterType.const_u32:
                    case FunctionEnum.ParameterType.const_s32:
                        return intValue.ToString();
                    case FunctionEnum.ParameterType.const_float:
                        // The invariant culture keeps '.' as the decimal separator, matching the
                        // InvariantCulture float parse in the text constructor.
                        return floatValue.ToString(System.Globalization.CultureInfo.InvariantCulture);
                }
                return "";
            }
        }
        public FunctionEnum.RevType Reverse
        {
            get { return this.reverse; }
        }
        /// <summary>
        /// Set by any failed decode or parse step, and never cleared once set.
        /// </summary>
        private bool error = false;
        public bool Error
        {
            get { return this.error; }
        }
        /// <summary>
        /// System parameters other than if and elif cannot be written, and constants never can.
        /// </summary>
        public bool IsReadonly
        {
            get { return (isSystemParameter && !isIf) || isConstant; }
        }
        public bool IsNull
        {
            get { return (type == FunctionEnum.ParameterType.const_Null); }
        }
        /// <summary>
        /// True for ids 0 to 4: INIT.p and the SEC, MIN, HOUR and DAY .p forms, whose range is 0 to
        /// 1.
        /// </summary>
        public bool isSystemBoolean
        {
            get
            {
                return type == FunctionEnum.ParameterType.cSystemParameter
                    && (intValue == 0 || intValue == 1 || intValue == 2 || intValue == 3 || intValue == 4);
            }
        }
        public bool isSystemParameter
        {
            get
            {
                return type == FunctionEnum.ParameterType.cSystemParameter;
            }
        }
        public bool isConstant
        {
            get
            {
                return type == FunctionEnum.ParameterType.const_0 ||
                    type == FunctionEnum.ParameterType.const_1 ||
                    type == FunctionEnum.ParameterType.const_End ||
                    type == FunctionEnum.ParameterType.const_float ||
                    type == FunctionEnum.ParameterType.const_Null ||
                    type == FunctionEnum.ParameterType.const_s16 ||
                    type == FunctionEnum.ParameterType.const_s32 ||
                    type == FunctionEnum.ParameterType.const_s8 ||
                    type == FunctionEnum.ParameterType.const_u16 ||
                    type == FunctionEnum.ParameterType.const_u32 ||
                    type == FunctionEnum.ParameterType.const_u8;
            }
        }
        public bool isBranch
        {
            get
            {
                return type == FunctionEnum.ParameterType.cBranch ||
                    type == FunctionEnum.ParameterType.cBranchDef ||
                    type == FunctionEnum.ParameterType.cBranchFloat ||
                    type == FunctionEnum.ParameterType.cBranchS32 ||
                    type == FunctionEnum.ParameterType.cBranchU32;
            }
        }
        public bool isRegister
        {
            get
            {
                return type == FunctionEnum.ParameterType.cNorReg ||
                type == FunctionEnum.ParameterType.cRegisterD1 ||
                type == FunctionEnum.ParameterType.cRegisterD2 ||
                type == FunctionEnum.ParameterType.cRegisterFloat ||
                type == FunctionEnum.ParameterType.cRegisterS16 ||
                type == FunctionEnum.ParameterType.cRegisterS32 ||
                type == FunctionEnum.ParameterType.cRegisterU16 ||
                type == FunctionEnum.ParameterType.cRegisterU32;
            }
        }
        /// <summary>
        /// Operands that hold a single bit: coils, the one-bit system parameters and the constants
        /// 0 and 1. const_Null also counts.
        /// </summary>
        public bool isBoolean
        {
            get
            {
                return isCoil || isSystemBoolean
                    || type == FunctionEnum.ParameterType.const_0
                    || type == FunctionEnum.ParameterType.const_Null
                    || type == FunctionEnum.ParameterType.cCoil
                    || type == FunctionEnum.ParameterType.const_1;
            }
        }
        public bool isCoil
        {
            get
            {
                return type == FunctionEnum.ParameterType.cRevCoil ||
                    type == FunctionEnum.ParameterType.cNorCoil
                    | type == FunctionEnum.ParameterType.cCoil;
            }
        }
        public bool isCoilU16
        {
            get
            {
                return type == FunctionEnum.ParameterType.cCoilU16;
            }
        }
        /// <summary>
        /// Index just past the consumed input. It is a byte index for the byte constructor and a
        /// token index for the text constructor, and -1 when the type-only constructor was used.
        /// </summary>
        private int offset = -1;
        public int Offset
        {
            get { return this.offset; }
        }
        /// <summary>
        /// const_Null until a constructor assigns a type; a text parse that finds no non-whitespace
        /// token keeps it.
        /// </summary>
        private FunctionEnum.ParameterType type = FunctionEnum.ParameterType.const_Null;
        public FunctionEnum.ParameterType Type
        {
            get { return type; }
        }
        /// <summary>
        /// Register, coil, branch or system parameter index, or the value of an integer constant.
        /// It is a long, so signed constants are stored with their sign.
        /// </summary>
        private long intValue;
        public long IntValue
        {
            get { return this.intValue; }
        }
        /// <summary>
        /// Used by const_float. Integer constants too large for a 32-bit form are stored here as
        /// well.
        /// </summary>
        private float floatValue;
        public float FloatValue
        {
            get { return this.floatValue; }
        }
    }
}
