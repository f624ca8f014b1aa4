/*
 * Reports whether the user is an administrator. It then lists the access rules the Authenticated
 * Users group holds on the license store file and on the registry key from RegistryTask.GetSwKey.
 * The file check and the registry check sit in separate try blocks, so a failure in one is logged
 * and the other still runs. Both helpers pick rules by translating each rule's identity to a SID
 * and comparing SID strings.
 */
using System.Security.Principal;
using ValteMex.Licensing.Framework;

namespace ValteMex.Licensing.Analysis.Tasks
{
	internal class UserTask : TaskBase
	{
		/// <summary>
		/// Gets the name of the task.
		/// </summary>
		/// <value>The name of the task.</value>
		public override string TaskName
		{
			get
			{
				return "User Task";
			}
		}

		internal override void Run()
		{
			var admin = Utility.IsAnAdministrator();

			Print("User is administrator", admin);

			// Built once with a null domain SID, since this well-known SID is not domain-specific;
			// the same instance feeds both privilege checks.
			var sid = new SecurityIdentifier(WellKnownSidType.AuthenticatedUserSid, null);

			try
			{
				var fi = new System.IO.FileInfo(LicenseStoreTask.LicenseStoreFileName);

				Print("License store file exists", fi.Exists);

				if (fi.Exists)
				{
					CheckFilePrivileges(fi, sid);
				}
			}
			catch (System.Exception e)
			{
				Log.Error("Exception occurred when trying to check file privileges", e);
			}

			try
			{
				var key = RegistryTask.GetSwKey();

				Print("Registry key exists", key != null);

				if (key != null)
				{
					CheckRegistryPrivileges(key, sid);
				}
			}
			catch (System.Exception e)
			{
				Log.Error("Exception occurred when trying to check registry privileges", e);
			}
		}

		private void CheckRegistryPrivileges(Microsoft.Win32.RegistryKey regKey,
			SecurityIdentifier sid)
		{
			var acr = RegistryTask.GetAccessRules(regKey);
			// Translating every identity to a SID lets rules stored as account names match by
			// value; an identity that cannot be mapped throws, which aborts the whole check
			// through the caller's catch.
			var authRules = acr.FindAll(o =>
				o.IdentityReference.Translate(typeof(SecurityIdentifier)).Value == sid.Value);

			foreach (var rule in authRules)
			{
				var value = string.Format("Rights: [{0}], Access: [{1}]", rule.RegistryRights,
					rule.AccessControlType);

				Print("Registry - Authenticated Users' Privileges", value);
			}
		}

		private void CheckFilePrivileges(System.IO.FileInfo fileInfo,
			SecurityIdentifier sid)
		{
			var acr = LicenseStoreTask.GetFileAccessRules(fileInfo);
			var authRules = acr.FindAll(o =>
				o.IdentityReference.Translate(typeof(SecurityIdentifier)).Value == sid.Value);

			// One line is printed per matching rule; when no rule names Authenticated Users,
			// nothing is printed for the file.
			foreach (var rule in authRules)
			{
				var value = string.Format("Rights: [{0}], Access: [{1}]", rule.FileSystemRights,
					rule.AccessControlType);

				Print("License store - Authenticated Users' Privileges", value);
			}
		}
	}
}
