/*
 * Lists Express, then releases from 2000 through 2017 in order, with Unknown last.
 */
namespace ValteMex.ConfigurationWizard.Common
{
    public enum SQLServerVersion
    {
        SQLExpress,
        SQL2000,
        SQL2005,
        SQL2008,
        SQL2012,
        SQL2014,
        SQL2016,
        SQL2017,
        Unknown
    }
}
