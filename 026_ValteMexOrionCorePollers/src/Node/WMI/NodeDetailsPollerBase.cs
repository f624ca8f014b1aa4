/*
 * Collects Windows node details over WMI into a WinNodeDetailsResult. DoPoll opens one connection,
 * keeps it in a field and calls Query twice. Each Query entry pairs a WMI class name, plus an
 * optional condition, with a dictionary. The dictionary's keys are the columns to select, and its
 * values are actions that copy a row into the result. The first pass reads the operating system,
 * processor and computer system. The second pass uses the Domain found in the first pass to filter
 * Win32_NTDomain, and can also read network adapters. Subclasses supply the operating system,
 * computer system and domain mappings.
 */
namespace ValteMex.Orion.Core.Pollers.Node.WMI
{
	using ValteMex.Logging;
	using ValteMex.Net.WMI;
	using ValteMex.Orion.Common;
	using ValteMex.Orion.Core.Pollers.Node.Results;
	using ValteMex.Orion.Core.Pollers.Node.Settings;
	using ValteMex.Orion.Pollers.Framework;
	using System;
	using System.Collections.Generic;
	using System.Data;
	using System.Linq;
	using System.Management;

	public abstract class NodeDetailsPollerBase : NodePollerBase
	{
		/// <summary>
		/// Set by the using statement in DoPoll and read by Query, so Query only works while that
		/// using block is open.
		/// </summary>
		private WmiConnection chachedConnection;

		protected abstract Dictionary<string, Action<WinNodeDetailsResult, IDataReader>> DictActAddOperatingSystem();

		protected abstract Dictionary<string, Action<WinNodeDetailsResult, IDataReader>> DictActAddComputerSystem();

		/// <summary>
		/// Returning null makes Query log and skip the Win32_NTDomain class.
		/// </summary>
		protected abstract Dictionary<string, Action<WinNodeDetailsResult, IDataReader>> DictActAddNtDomain();

		protected NodeDetailsPollerBase(string pollerType) : base(pollerType, typeof(WinNodeDetailsResult).Name)
		{
		}

		protected override PollerResultBase CreateResultInstance()
		{
			return new WinNodeDetailsResult();
		}

		/// <summary>
		/// Each processor row overwrites Description, so with several processors the last row read
		/// wins; the computer system pass later appends to this text.
		/// </summary>
		protected Dictionary<string, Action<WinNodeDetailsResult, IDataReader>> DictActAddProcessor()
		{
			return new Dictionary<string, Action<WinNodeDetailsResult, IDataReader>>
			{ 
				{ 
					"Caption",
					(result, reader) => result.Description = "Hardware: " + reader.ReadValue<string>("Caption")
				}
			};
		}

		/// <summary>
		/// Each adapter row adds one MAC; values that TryParse turns into null or empty are
		/// dropped.
		/// </summary>
		protected Dictionary<string, Action<WinNodeDetailsResult, IDataReader>> DictActAddMacAddresses()
		{
			return new Dictionary<string, Action<WinNodeDetailsResult, IDataReader>>
			{ 
				{ 
					"MACAddress",
					(result, reader) =>
					{
						string _mac = MacAddressesHelper.TryParse(reader.ReadValue<string>("MACAddress"));
						if (!string.IsNullOrEmpty(_mac))
						{
							result.MAC.Add(_mac);
						}
					}
				}
			};
		}

		protected void Query(WinNodeDetailsResult result, Dictionary<string[], Dictionary<string, Action<WinNodeDetailsResult, IDataReader>>> queries)
		{
			foreach (KeyValuePair<string[], Dictionary<string, Action<WinNodeDetailsResult, IDataReader>>> pair in queries)
			{
				// Element 0 of the key is the class name; an optional element 1 is a WQL
				// condition.
				string _class = pair.Key[0];
				if (log.IsDebugEnabled)
				{
					log.DebugFormat("Query() classname {0}.", _class);
				}

				if (pair.Value == null)
				{
					if (log.IsDebugEnabled)
					{
						log.DebugFormat("Query() query is empty.", new object[0]);
					}
				}
				else
				{
					// The selected columns are the dictionary keys, so each key must be a property
					// of the class.
					string[] columns = pair.Value.Select(field => field.Key).ToArray();
					SelectQuery selectQuery = WmiQueryBuilder.GetSelectQuery(_class, columns);
					if (pair.Key.Count() > 1 && !string.IsNullOrEmpty(pair.Key[1]))
					{
						WmiQueryBuilder.AddCondition(selectQuery, pair.Key[1], WmiQueryBuilder.WQLConditionType.And);
					}
					WmiRequest _wmiRequest = CreateWmiRequest(selectQuery);

					using (var reader = Manager.Query(_wmiRequest, chachedConnection))
					{
						while (reader.Read())
						{
							// A row with any selected column null is skipped whole and none of its
							// actions run, for example an adapter with no MACAddress.
							if (columns.Where(col => reader[col] == null).Count() > 0)
							{
								PollerBase.log.VerboseFormat("Query() Ignoring null results.", new object[0]);
							}
							else
							{
								// All actions of a mapping run on the same row; later actions may
								// read fields that earlier ones set, such as BuildType reading
								// Version.
								foreach (KeyValuePair<string, Action<WinNodeDetailsResult, IDataReader>> helper in pair.Value)
								{
									helper.Value(result, reader);
								}
							}
						}
					}
				}
			}
		}
		
		protected override PollerResultBase DoPoll(PollerSettingsBase pollerSettings)
		{
			if (log.IsDebugEnabled)
			{
				log.DebugFormat("Job for {0} starting.", base.Settings.TargetIP);
			}
			// This check sits outside the try, so callers receive the ArgumentException.
			if ((pollerSettings == null) || !(pollerSettings is NodeDetailsPollerSettings))
			{
				throw new ArgumentException("Argument pollerSettings is not NodeDetailsPollerSettings.");
			}

			// The result is built here directly rather than through CreateResultInstance.
			var result = new WinNodeDetailsResult();
			try
			{
				WmiRequest wmiRequest = CreateWmiRequest(null);
				using (chachedConnection = Manager.OpenConnection(wmiRequest))
				{
					var args = new Dictionary<string[], Dictionary<string, Action<WinNodeDetailsResult, IDataReader>>>
					{
						{ new string[] { "Win32_OperatingSystem"}, this.DictActAddOperatingSystem() },
						{ new string[] { "Win32_Processor" }, this.DictActAddProcessor() },
						{ new string[] { "Win32_ComputerSystem"}, this.DictActAddComputerSystem() }
					};
					this.Query(result, args);

					// Backslashes are doubled before quotes are escaped, so the added escape
					// backslashes are not doubled again; O'Neil becomes O\'Neil, and a null Domain
					// gives DnsForestName = ''.
					string escapedDomain = (result.Domain ?? string.Empty).Replace("\\", "\\\\").Replace("'", "\\'");
					args = new Dictionary<string[], Dictionary<string, Action<WinNodeDetailsResult, IDataReader>>>
					{
						{ new string[] { "Win32_NTDomain", string.Format("DnsForestName = '{0}'", escapedDomain) }, this.DictActAddNtDomain() }
					};
					if (((NodeDetailsPollerSettings)pollerSettings).CollectMAC)
					{
						args.Add(new string[] { "Win32_NetworkAdapter" }, this.DictActAddMacAddresses());
					}
					this.Query(result, args);

					// Success is set only after both passes finish without throwing.
					result.Outcome = ResultState.Success;
				}
			}
			catch (WmiExceptionBase e)
			{
				log.Debug("WMI error detected:", e);
				throw e;
			}
			catch (Exception e)
			{
				result.Outcome = ResultState.Failed;
				log.ErrorFormat("NodeDetailsPollerBase.DoPoll(...) encountered an error, exception: {0}", e);
			}
			return result;
		}
	}
}
