/*
 * Installs web resources into the views of a database-backed website from an XML config that
 * groups resource entries by version. The constructor parses the config into resource metadata.
 * AddResources reads the module's stored website version, applies each later version up to the
 * highest one in the config, then writes the new version back. For each resource it checks the
 * server role, finds the matching views, may skip duplicates by path or by properties, and inserts
 * the resource and its properties. Views, per-view resources and per-view properties are cached in
 * fields, and database calls go through wrapper interfaces that the internal constructor accepts
 * in place of the defaults.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Xml.Linq;
using ValteMex.Logging;
using ValteMex.Orion.Common;
using ValteMex.Orion.Core.Common;
using ValteMex.Orion.Core.Common.i18n;
using ValteMex.Orion.Web;
using ValteMex.Orion.Web.DAL;

namespace ValteMex.ConfigurationWizard.Plugin.Common
{
	public class ResourceInstaller
	{
		private static readonly Log log = new Log();

		/// <summary>
		/// Role tokens accepted in the includeInRole and excludeFromRole attributes, matched after
		/// ToUpperInvariant; the first maps to two package types and the second to one.
		/// </summary>
		public const string StandaloneOrionRole = "STANDALONEORION";
		public const string UnifiedManagerRole = "UNIFIEDMANAGER";

		/// <summary>
		/// Package type of the running server, checked against each resource's include and exclude
		/// lists.
		/// </summary>
		private readonly PackageType _currentRole;
		private List<_ResourceMetadata> _metadata;
		private string _moduleName;
		/// <summary>
		/// Stored version assumed when no web setting exists yet; it is 1 when the config lacks the
		/// attribute, so with no setting the first version applied is 2.
		/// </summary>
		private int _databaseUpgradeInitalVersion;
		/// <summary>
		/// Filled by the first GetAllViews call and reused for the life of the instance.
		/// </summary>
		private List<_ViewMetadata> _allViews;

		private readonly IViewsDALWrapper _viewsDal;
		private readonly IResourcesDALWrapper _resourcesDal;
		private readonly IResourcePropertiesDALWrapper _resourcePropertiesDal;
		private readonly IWebSettingsDALWrapper _webSettingsDal;

		public ResourceInstaller(string resourceConfigFile)
			: this(resourceConfigFile, RegistrySettings.OrionPackageType(), new ViewsDALWrapper(), new ResourcesDALWrapper(),
				new ResourcePropertiesDALWrapper(), new WebSettingsDALWrapper())
		{
		}

		internal ResourceInstaller(string resourceConfigFile, PackageType currentRole, IViewsDALWrapper viewsDal,
			IResourcesDALWrapper resourcesDal, IResourcePropertiesDALWrapper resourcePropertiesDal, IWebSettingsDALWrapper webSettingsDal)
		{
			_currentRole = currentRole;
			_viewsDal = viewsDal;
			_resourcesDal = resourcesDal;
			_resourcePropertiesDal = resourcePropertiesDal;
			_webSettingsDal = webSettingsDal;

			LoadMetaData(resourceConfigFile);
		}

		/// <summary>
		/// Per view id, maps resource id to resource file path; a view is loaded the first time a
		/// uniqueness check reaches it.
		/// </summary>
		private Dictionary<int, Dictionary<int, string>> _viewResources = new Dictionary<int, Dictionary<int, string>>();
		/// <summary>
		/// Per view id, maps resource id to its property collection; each view is loaded once.
		/// </summary>
		private Dictionary<int, Dictionary<int, ResourcePropertyCollection>> _resourceProperties = new Dictionary<int, Dictionary<int, ResourcePropertyCollection>>();


		/// <summary>
		/// When moveColliding is true, resources already at the target column and position are
		/// shifted down before the insert. Example: stored version 4 and latest 6 apply versions 5
		/// and 6, then store 6. If the stored version is already at or above latest, nothing is
		/// applied, but the setting is still written as latest.
		/// </summary>
		public void AddResources(bool moveColliding)
		{
			var currentVersion = DatabaseWebsiteVersion;
			var latestVersion = LatestWebsiteVersion;

			log.InfoFormat("Upgrading {0} website from version {1} to version {2}.",
				_moduleName, currentVersion, latestVersion);
			for (var currentApplyingVersion = currentVersion + 1; currentApplyingVersion <= latestVersion; currentApplyingVersion++)
			{
				ApplyVersionChanges(currentApplyingVersion, moveColliding);
			}

			// The version is written only after every step succeeds, so an exception leaves the
			// old version stored and a rerun starts from the same version again.
			DatabaseWebsiteVersion = latestVersion;
		}

		public void AddResources()
		{
			AddResources(false);
		}

		private void ApplyVersionChanges(int version, bool moveColliding)
		{
			// Only entries of exactly this version are selected; a version number with no entries
			// logs zero and adds nothing.
			var resourcesToAdd = _metadata.FindAll(meta => meta.Version == version);

			log.InfoFormat("Applying Version {0}.  {1} resources.",
				version, resourcesToAdd.Count);

			foreach (var resourceMetadata in resourcesToAdd)
			{
				log.InfoFormat("Adding resource {0} to view name \"{1}\" or view type \"{2}\"",
					resourceMetadata.File, resourceMetadata.ViewName, resourceMetadata.ViewType);
				AddResourceToView(resourceMetadata, moveColliding);
			}
		}

		/// <summary>
		/// Role filter first, then each matching view gets its own uniqueness check and insert, so
		/// one entry can add the resource to several views.
		/// </summary>
		private void AddResourceToView(_ResourceMetadata resourceMetadata, bool moveColliding)
		{
			if (!IsResourceValidForCurrentRole(resourceMetadata))
				return;

			foreach (var view in GetMatchingViews(resourceMetadata.ViewName, resourceMetadata.ViewType, resourceMetadata.ViewKey))
			{
				// Unique values other than "path" or "properties" (case-insensitive) get no
				// duplicate check, and the resource is always inserted.
				if (!string.IsNullOrEmpty(resourceMetadata.Unique))
				{
					var uniqueByPath = string.Compare(resourceMetadata.Unique, "path", true) == 0;
					var uniqueByPropertiesAndPath = string.Compare(resourceMetadata.Unique, "properties", true) == 0;

					if (uniqueByPath || uniqueByPropertiesAndPath)
					{
						// Resources load only for views not yet cached; LoadResourceProperties
						// makes its own per-view check.
						if (_viewResources.ContainsKey(view.ViewId) == false)
						{
							LoadViewResources(view.ViewId);
						}
						LoadResourceProperties(view.ViewId);

						bool skip = false;
						foreach (var existingResource in _viewResources[view.ViewId])
						{
							// File paths are compared trimmed and case-insensitively. Under "path"
							// any match skips. Under "properties" the property sets must also be
							// equal, and an existing resource with no stored properties is
							// compared as null.
							if (string.Compare(resourceMetadata.File.Trim(), existingResource.Value.Trim(), StringComparison.InvariantCultureIgnoreCase) == 0)
							{
								if (uniqueByPath)
								{
									log.InfoFormat("Skipping add resource \"{0}\" to view \"{1}\"", resourceMetadata.Name, view.ViewTitle);
									skip = true;
									break;
								}
							
								var currentProperties = _resourceProperties[view.ViewId].ContainsKey(existingResource.Key) ?
									_resourceProperties[view.ViewId][existingResource.Key] : null;

								if (ArePropertiesEqual(resourceMetadata.Properties, currentProperties))
								{
									log.InfoFormat("Skipping add resource based on properties \"{0}\" to view \"{1}\"", resourceMetadata.Name, view.ViewTitle);
									skip = true;
									break;
								}
							}
						}

						if (skip)
						{
							// Moves on to the next view without inserting into this one.
							continue;
						}
					}
				}

				// Column is capped at the view's column count, so column 3 on a two-column view
				// becomes 2. There is no lower bound.
				int column = Math.Min(resourceMetadata.Column, view.ColumnCount);

				// A negative position becomes null, which is passed to Insert and also turns off
				// the shift below.
				int? position = (resourceMetadata.Position < 0) ? (int?)null : resourceMetadata.Position;

				if (moveColliding && position.HasValue)
				{
					// Shifting comes before the insert so the new resource takes the freed slot.
					_resourcesDal.MoveAllOnePositionBelow(view.ViewId, column, position.Value);
				}

				var resourceId = _resourcesDal.Insert(view.ViewId, column, resourceMetadata.Name,
					resourceMetadata.File, resourceMetadata.Title, resourceMetadata.Subtitle, position);

				// Properties are stored against the id returned by Insert, so they must follow it.
				foreach (var propertyKVP in resourceMetadata.Properties)
					_resourcePropertiesDal.AddProperty(resourceId, propertyKVP.Key, propertyKVP.Value);
			}
		}

		/// <summary>
		/// Exclusion wins over inclusion, and an empty include list allows every role. Example:
		/// include STANDALONEORION on a SupportabilityOnly server returns false.
		/// </summary>
		private bool IsResourceValidForCurrentRole(_ResourceMetadata resourceMetadata)
		{
			if (resourceMetadata.ExcludeFromRole.Contains(_currentRole))
				return false;

			if (resourceMetadata.IncludeInRole.Any() && !resourceMetadata.IncludeInRole.Contains(_currentRole))
				return false;

			return true;
		}

		private void LoadViewResources(int viewID)
		{
			_viewResources[viewID] = new Dictionary<int, string>();

			_resourcesDal.GetResourcesByViewID(viewID,
				delegate(IDataReader reader, ViewInfo view)
				{
					// The callback may be called with a null reader; such calls add nothing.
					if (reader != null)
					{
						_viewResources[viewID].Add(DatabaseFunctions.GetInt32(reader, "ResourceID"), DatabaseFunctions.GetString(reader, "ResourceFile"));
					}
				});
		}

		private void LoadResourceProperties(int viewId)
		{
			if (_resourceProperties.ContainsKey(viewId) == false)
			{
				_resourceProperties[viewId] = _resourcePropertiesDal.GetResourceProperties(viewId);
			}
		}

		/// <summary>
		/// Null and empty count as the same on both sides. Otherwise the counts must match and each
		/// current property must exist in the new set with a value equal ignoring case. Config
		/// dictionaries use a case-insensitive comparer, so {a:1} equals {A:1} but not {a:2}.
		/// </summary>
		private static bool ArePropertiesEqual(IDictionary<string, string> newProperties, ResourcePropertyCollection currentProperties)
		{
			if ((newProperties == null || newProperties.Count == 0) && (currentProperties == null || currentProperties.Count == 0))
				return true;

			bool isEqual = true;
			if (newProperties != null && currentProperties != null && newProperties.Count == currentProperties.Count)
			{
				foreach (DictionaryEntry kvp in currentProperties)
				{
					var propertyName = (string) kvp.Key;
					var propertyValue = (string) kvp.Value;

					string newValue;
					if (newProperties.TryGetValue(propertyName, out newValue) == false ||
					    string.Equals(newValue, propertyValue, StringComparison.InvariantCultureIgnoreCase) == false)
					{
						isEqual = false;
						break;
					}
				}
			}
			else
			{
				isEqual = false;
			}
			return isEqual;
		}

		/// <summary>
		/// A view key takes precedence over a view name, and the name takes precedence over the
		/// type; the name matches either title or key. Stored view fields are never null, so if all
		/// three arguments are empty, no view matches. The query runs when enumerated.
		/// </summary>
		private IEnumerable<_ViewMetadata> GetMatchingViews(string viewName, string viewType, string viewKey)
		{
			var allViews = GetAllViews();
			if (!string.IsNullOrEmpty(viewKey))
			{
				return from v in allViews
					   where string.Equals(v.ViewKey, viewKey, StringComparison.OrdinalIgnoreCase)
					   select v;
			}
			if (!string.IsNullOrEmpty(viewName))
			{
				return from v in allViews
					   where string.Equals(v.ViewTitle, viewName, StringComparison.OrdinalIgnoreCase)
							||
							string.Equals(v.ViewKey, viewName, StringComparison.OrdinalIgnoreCase)
					   select v;
			}
			return from v in allViews
			                  where string.Equals(v.ViewType, viewType, StringComparison.OrdinalIgnoreCase)
			                  select v;
		}

		private IEnumerable<_ViewMetadata> GetAllViews()
		{
			if (_allViews != null)
				return _allViews;

			var allViews = new List<_ViewMetadata>();
			_viewsDal.GetAllRecords(reader =>
				{
					// Fields are trimmed so padded database values still match the config values.
					var viewMetadata = new _ViewMetadata
						{
							ViewKey = reader["ViewKey"].ToString().Trim(),
							ViewType = reader["ViewType"].ToString().Trim(),
							ViewTitle = reader["ViewTitle"].ToString().Trim(),
							ColumnCount = Convert.ToInt32(reader["Columns"]),
							ViewId = Convert.ToInt32(reader["ViewID"])
						};
					allViews.Add(viewMetadata);
				});
			_allViews = allViews;
			return _allViews;
		}

		private void LoadMetaData(string resourceConfigFile)
		{
			log.InfoFormat("Loading resource config from \"{0}\".", resourceConfigFile);

			XDocument resourcesFile;
			// The config is loaded and token-substituted while the primary locale scope is held,
			// and the scope ends right after.
			using (LocaleThreadState.EnsurePrimaryLocale())
				resourcesFile = TokenSubstitution.LoadXDoc(resourceConfigFile);

			// With no root element, the module name and metadata are left unset.
			if (resourcesFile.Root == null)
				return;

			_moduleName = (string)resourcesFile.Root.Attribute("ModuleName");

			log.DebugFormat("Loading information for module \"{0}\".", _moduleName);

			// The module name is required because it forms the web setting key for the stored
			// version.
			if (string.IsNullOrEmpty(_moduleName))
				throw new ArgumentException("Resource Config file does not contain a ModuleName. " + resourceConfigFile);

			var upgradeInitialValAttr = resourcesFile.Root.Attribute("DatabaseUpgradeInitalVersion");
			// An explicit int cast throws if the attribute is not an integer.
			_databaseUpgradeInitalVersion = (upgradeInitialValAttr == null) ? 1 : (int)upgradeInitialValAttr;
			log.DebugFormat("DatabaseUpgradeInitalVersion is {0}", _databaseUpgradeInitalVersion);

			// Takes every resource under every version element. The int casts throw if column,
			// position or the version value is missing. ToDictionary throws on property names that
			// repeat ignoring case.
			var metadataQuery = from version in resourcesFile.Descendants("version")
								from resourceElement in version.Descendants("resource")
								select new _ResourceMetadata
								{
									Version = (int)version.Attribute("value"),
									ViewName = (string)resourceElement.Attribute("viewName"),
									ViewKey = (string)resourceElement.Attribute("viewKey"),
									ViewType = (string)resourceElement.Attribute("viewType"),
									Name = (string)resourceElement.Attribute("name"),
									File = (string)resourceElement.Attribute("file"),
									Column = (int)resourceElement.Attribute("column"),
									Position = (int)resourceElement.Attribute("position"),
									Title = (string)resourceElement.Attribute("title"),
									Subtitle = (string)resourceElement.Attribute("subtitle"),
									Unique = (resourceElement.Attribute("unique") == null ? null : (string)resourceElement.Attribute("unique")),
									IncludeInRole = GetRolesCollection(resourceElement.Attribute("includeInRole")),
									ExcludeFromRole = GetRolesCollection(resourceElement.Attribute("excludeFromRole")),
									Properties = resourceElement.Elements("properties").
										Elements("property").ToDictionary(z => (string)z.Attribute("name"), z => (string)z.Attribute("value"), StringComparer.InvariantCultureIgnoreCase)
								};

			// ToList runs the query here, so parse errors surface in the constructor.
			_metadata = metadataQuery.ToList();

			log.DebugFormat("Metadata for {0} contains {1} entries.",
				_moduleName, _metadata.Count);
		}

		/// <summary>
		/// Splits on '|' without trimming, so a token with spaces is unknown. Unknown tokens are
		/// logged and dropped. Example: "StandaloneOrion|UnifiedManager" gives FullMaintenance,
		/// Evaluation and SupportabilityOnly. If every token is unknown, the list is empty, and as
		/// an include list it then allows all roles.
		/// </summary>
		private IEnumerable<PackageType> GetRolesCollection(XAttribute attribute)
		{
			if (attribute == null)
				return Enumerable.Empty<PackageType>();

			try
			{
				var roles = ((string)attribute).Split('|');
				var collectionToReturn = new List<PackageType>();

				foreach (var role in roles)
				{
					switch (role.ToUpperInvariant())
					{
						case StandaloneOrionRole:
							collectionToReturn.Add(PackageType.FullMaintenance);
							collectionToReturn.Add(PackageType.Evaluation);
							break;
						case UnifiedManagerRole:
							collectionToReturn.Add(PackageType.SupportabilityOnly);
							break;
						default:
							log.ErrorFormat("Unknown server role '{0}' for resource installation.", role);
							break;
					}
				}

				return collectionToReturn;
			}
			catch (Exception ex)
			{
				// Any parsing failure yields an empty list instead of propagating.
				log.ErrorFormat("Error parsing roles collection from {0}. {1}", attribute, ex);

				return Enumerable.Empty<PackageType>();
			}
		}

		private int LatestWebsiteVersion
		{
			// Needs at least one resource entry, because Max throws on an empty sequence.
			get { return _metadata.Max(m => m.Version); }
		}

		private string DatabaseVersionKey
		{
			// For module "Foo" this gives "Foo.Website.Version".
			get { return string.Format("{0}.Website.Version", _moduleName); }
		}

		private int DatabaseWebsiteVersion
		{
			// The getter reads through the static callback, while the setter writes through the
			// injected wrapper.
			get { return GetWebSetting(DatabaseVersionKey, _databaseUpgradeInitalVersion); }
			set { _webSettingsDal.SetValue(DatabaseVersionKey, value.ToString()); }
		}

		/// <summary>
		/// Static and replaceable; a missing setting raises KeyNotFoundException, which
		/// GetWebSetting turns into the default.
		/// </summary>
		internal static Func<string, string> GetWebSettingsCallback = settingName =>
			{
				string result;
				if (WebSettingsDAL.TryGetValue(settingName, out result))
				{
					return result;
				}
				throw new KeyNotFoundException(string.Format("No Web Setting with name \"{0}\" found.", settingName));
			};

		private static int GetWebSetting(string settingName, int defaultValue)
		{
			try
			{
				// Only a missing key falls back to the default; a non-numeric value throws from
				// Convert.ToInt32 and propagates.
				return Convert.ToInt32(GetWebSettingsCallback(settingName));
			}
			catch (KeyNotFoundException)
			{
				return defaultValue;
			}
		}

		/// <summary>
		/// One instance per resource element in the config; Version comes from the enclosing
		/// version element.
		/// </summary>
		private class _ResourceMetadata
		{
			public string Name { get; set; }
			public int Column { get; set; }
			public int Position { get; set; }
			public string File { get; set; }
			public string Title { get; set; }
			public string Subtitle { get; set; }
			public Dictionary<string, string> Properties { get; set; }

			// This is the viewtitle for where the resource goes
			public string ViewName { get; set; }
			public string ViewKey { get; set; }
			
			public string ViewType { get; set; }

			/// <summary>
			/// Null when the attribute is absent, which means no duplicate check.
			/// </summary>
			public string Unique { get; set; }
			public IEnumerable<PackageType> IncludeInRole { get; set; }
			public IEnumerable<PackageType> ExcludeFromRole { get; set; }
			public int Version { get; set; }
		}

		/// <summary>
		/// One row of the views table, with text fields trimmed.
		/// </summary>
		private class _ViewMetadata
		{
			public string ViewKey;
			public string ViewType;
			public string ViewTitle;
			public int ColumnCount;
			public int ViewId;
		}

		private class ViewsDALWrapper : IViewsDALWrapper
		{
			public void GetAllRecords(Action<IDataReader> handler)
			{
				// Wraps the Action in the DAL's delegate type; the other wrappers pass calls
				// straight through to the static DAL classes.
				ViewsDAL.GetAllRecords(new ViewsDALReadDelegate(handler));
			}
		}

		private class ResourcesDALWrapper : IResourcesDALWrapper
		{
			public void GetResourcesByViewID(int viewID, ResourcesDALReadDelegate handler)
			{
				ResourcesDAL.GetResourcesByViewID(viewID, handler);
			}

			public void MoveAllOnePositionBelow(int viewId, int column, int position)
			{
				ResourcesDAL.MoveAllOnePositionBelow(viewId, column, position);
			}

			public int Insert(int viewId, int column, string resourceName, string resourceFile, string title, string subtitle, int? position)
			{
				return ResourcesDAL.Insert(viewId, column, resourceName, resourceFile, title, subtitle, position);
			}
		}

		public class ResourcePropertiesDALWrapper : IResourcePropertiesDALWrapper
		{
			public Dictionary<int, ResourcePropertyCollection> GetResourceProperties(int viewId)
			{
				return ResourcePropertiesDAL.GetResourceProperties(viewId);
			}

			public void AddProperty(int resourceID, string propertyName, string propertyValue)
			{
				ResourcePropertiesDAL.AddProperty(resourceID, propertyName, propertyValue);
			}
		}

		public class WebSettingsDALWrapper : IWebSettingsDALWrapper
		{
			public bool TryGetValue<TValue>(string settingName, out TValue settingValue) where TValue : IConvertible
			{
				return WebSettingsDAL.TryGetValue(settingName, out settingValue);
			}

			public void SetValue(string settingName, string settingValue)
			{
				WebSettingsDAL.SetValue(settingName, settingValue);
			}
		}

		internal interface IViewsDALWrapper
		{
			void GetAllRecords(Action<IDataReader> handler);
		}

		internal interface IResourcesDALWrapper
		{
			void GetResourcesByViewID(int viewID, ResourcesDALReadDelegate handler);

			void MoveAllOnePositionBelow(int viewId, int column, int position);

			int Insert(int viewId, int column, string resourceName, string resourceFile, string title, string subtitle, int? position);
		}

		internal interface IResourcePropertiesDALWrapper
		{
			Dictionary<int, ResourcePropertyCollection> GetResourceProperties(int viewId);
			void AddProperty(int resourceID, string propertyName, string propertyValue);
		}

		internal interface IWebSettingsDALWrapper
		{
			bool TryGetValue<TValue>(string settingName, out TValue settingValue) where TValue : IConvertible;
			void SetValue(string settingName, string settingValue);
		}
	}
}
