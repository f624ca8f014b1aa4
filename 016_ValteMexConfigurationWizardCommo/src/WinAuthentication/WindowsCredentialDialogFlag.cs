/*
 * Options for the Windows credential prompt, mirroring the CREDUIWIN flags of
 * CredUIPromptForWindowsCredentials; each is a power of two, so they combine with bitwise OR.
 */
using System;
using ValteMex.Logging;

namespace ValteMex.ConfigurationWizard.Common.WinAuthentication
{
    [Flags]
    public enum WindowsCredentialDialogFlag
    {
        CREDUIWIN_GENERIC = 1,
        CREDUIWIN_CHECKBOX = 2,
        CREDUIWIN_AUTHPACKAGE_ONLY = 16,
        CREDUIWIN_IN_CRED_ONLY = 32,
        CREDUIWIN_ENUMERATE_ADMINS = 256,
        CREDUIWIN_ENUMERATE_CURRENT_USER = 512,
        CREDUIWIN_SECURE_PROMPT = 4096,
        CREDUIWIN_PACK_32_WOW = 268435456
    }
}
