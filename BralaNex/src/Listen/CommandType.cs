/*
 * Listen commands; ReadLicense is an alias sharing ReadLicenseCode's value 0.
 */
using BralaNex.Comm;

namespace BralaNex.Listen
{
    public enum CommandType
    {
        ReadLicenseCode,
        makeLicenseCode,
        ReadSystem,
        ReadUniqueID,
        ReadAll,
        ReadLicense = ReadLicenseCode
    }
}
