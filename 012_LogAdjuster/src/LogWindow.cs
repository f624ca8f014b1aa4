/*
 * Builds a WinForms window that finds log configuration definitions, shows their level and
 * file-rollover settings grouped by product, and writes edited values back. The constructor first
 * publishes install folders from the registry as process environment variables. It then gathers
 * every *LogConfigurations.xml in the working directory and its immediate subfolders, drops
 * duplicates and reads current values. If a user configuration file named on the command line
 * loads, its values are applied without building any grid; otherwise the form switches to UI mode
 * and draws one grid per product. Grid edits reach the matching LogConfig through a hidden Id
 * column and set its changed flag, which Apply uses to decide what to write.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Serialization;
using Microsoft.Win32;
using ValteMex.Logging;
using ValteMex.Orion.Core.Strings;

namespace LogAdjuster
{
	public class LogWindow : Form
	{
		// ReSharper disable InconsistentNaming
		private const string InstallRegKey = "ValteMex\\Network Topology Mapper";
		/// <summary>
		/// Each key below pairs with the value name of the same prefix; all keys are relative to
		/// the SOFTWARE branch picked by SoftwareKey or SoftwareAlt.
		/// </summary>
		private const string WebsiteRegKey = "ValteMex.net\\ValteMex 2002\\Orion";
		private const string SWIS1RegKey = "ValteMex\\Orion\\Information Service";
		private const string SWIS2RegKey = "ValteMex\\Orion\\Information Service\\v2";
		private const string NetworkAtlasRegKey = "ValteMex\\NetworkAtlas";
		private const string InstallRegValue = "InstallRoot";
		private const string WebsiteRegValue = "Web Root Dir";
		private const string SWIS1RegValue = "InstallDir";
		private const string SWIS2RegValue = "InstallDir";
		private const string NetworkAtlasRegValue = "InstallDir";

		private static readonly Log _log = new Log();
		/// <summary>
		/// The first entry is the plain SOFTWARE branch and the second the Wow6432Node branch; the
		/// two properties below pick between them by process bitness.
		/// </summary>
		private static readonly string[] _regSoftware = new[] { "SOFTWARE", "SOFTWARE\\Wow6432Node" };

		private string defaultsFilename = "logadjuster.defaults.xml";

		// ReSharper restore InconsistentNaming

		private List<LogConfig> logConfigs;

		private IContainer components;
		private TableLayoutPanel cGrids;
		private Button btnCancel;
		private Button btnOK;
		private Button btnSetToDefault;
		private Button btnReset;
		private Label label1;
		private FlowLayoutPanel setBtnsPanel;

		private static string SoftwareKey
		{
			get
			{
				// A 4-byte pointer means a 32-bit process, which looks in SOFTWARE first; a 64-bit
				// process looks in the Wow6432Node branch first.
				return IntPtr.Size == 4 ? _regSoftware[0] : _regSoftware[1];
			}
		}

		private static string SoftwareAlt
		{
			get
			{
				// This is always the opposite branch of SoftwareKey and is used only when
				// SoftwareKey itself cannot be opened.
				return IntPtr.Size == 4 ? _regSoftware[1] : _regSoftware[0];
			}
		}

		/// <summary>
		/// Disposes through the caller's variable and then nulls it, so calling it on a null
		/// reference, or a second time, does nothing.
		/// </summary>
		private static void Dispose<T>(ref T obj) where T : class, IDisposable
		{
			var disposable = (IDisposable)obj;

			if (disposable == null)
			{
				return;
			}

			disposable.Dispose();
			obj = null;
		}

		/// <summary>
		/// Reads HKLM\&lt;SOFTWARE branch&gt;\key\valueName and stores it in the named process
		/// environment variable, returning false when nothing was set. The fallback branch is tried
		/// only when the SOFTWARE branch itself fails to open, not when the product key is missing
		/// under it.
		/// </summary>
		private static bool RegisterKey(string variable, string key, string valueName)
		{
			// search for OS specific product registration
			RegistryKey swRegSubKey = null;

			try
			{
				swRegSubKey = Registry.LocalMachine.OpenSubKey(SoftwareKey);
			}
			catch (Exception ex)
			{
				_log.Error(string.Format("RegisterKey: {0}", SoftwareKey), ex);
			}

			if (null == swRegSubKey)
			{
				// try the other SOFTWARE registration key
				_log.InfoFormat("RegisterKey: {0}", SoftwareKey);

				try
				{
					swRegSubKey = Registry.LocalMachine.OpenSubKey(SoftwareAlt);
				}
				catch (Exception ex)
				{
					_log.Error(string.Format("RegisterKey: {0}", SoftwareKey), ex);

					return false;
				}

				if (null == swRegSubKey)
				{
					_log.WarnFormat("RegisterKey: {0}", SoftwareAlt);

					return false;
				}
			}
			// ensure we dispose of SOFTWARE subkeys
			try
			{
				string value;

				using (var swRegKey = swRegSubKey.OpenSubKey(key))
				{
					if (swRegKey == null)
					{
						_log.WarnFormat("RegisterKey: {0}\\{1}", swRegSubKey.Name, key);

						return false;
					}

					// A non-string registry value such as a DWORD becomes null through the as
					// cast, and the check below treats it the same as a missing value.
					value = swRegKey.GetValue(valueName, string.Empty) as string;

					if (_log.IsDebugEnabled)
					{
						_log.DebugFormat("RegisterKey: {0}\\{1}=={2}", swRegKey.Name, valueName, value ?? "<null>");
					}
				}

				if (string.IsNullOrEmpty(value))
				{
					return false;
				}

				// Only one trailing backslash is removed, for example "C:\Tools\App\" becomes
				// "C:\Tools\App".
				var setValue = value.EndsWith("\\") ? value.Substring(0, value.Length - 1) : value;

				if (_log.IsDebugEnabled)
				{
					_log.DebugFormat("RegisterKey: $({0})<-{1}", variable, setValue);
				}

				// Because the variable is set in process scope only, it lasts for this run and
				// affects nothing outside it.
				Environment.SetEnvironmentVariable(variable, setValue);

				// In debug mode this expands %variable% again and logs only when the expansion
				// differs from the value just set.
				if (_log.IsDebugEnabled)
				{
					var keyVar = string.Format("%{0}%", variable);
					var envVar = Environment.ExpandEnvironmentVariables(keyVar);

					if (setValue != envVar)
					{
						_log.DebugFormat("RegisterKey: $({0})=={1}", keyVar, envVar);
					}
				}
			}
			finally
			{
				// Runs on every exit path, including the early returns above; the product subkey
				// is released separately by its using block.
				Dispose(ref swRegSubKey);
			}

			return true;
		}


		public LogWindow()
		{
			InitializeComponent();
			UpdateTexts();
			// Sizes the window to the primary screen's working area minus 30 pixels.
			Height = Screen.PrimaryScreen.WorkingArea.Size.Height - 30;

			try
			{
				// Each return value is ignored, so a product that is not installed simply leaves
				// its variable unset.
				RegisterKey("INSTALLPATH", InstallRegKey, InstallRegValue);
				RegisterKey("WEBSITEROOT", WebsiteRegKey, WebsiteRegValue);
                RegisterKey("SWIS1PATH", SWIS1RegKey, SWIS1RegValue);
				RegisterKey("SWIS2PATH", SWIS2RegKey, SWIS2RegValue);
				RegisterKey("NETATLASPATH", NetworkAtlasRegKey, NetworkAtlasRegValue);

                //Get the current working directory
                var curLocation = new DirectoryInfo(".");
				// Searches the current directory and one level of subdirectories; deeper folders
				// are not scanned.
				var allConfigFiles = curLocation.GetFiles("*LogConfigurations.xml")
					.Union(
						curLocation.GetDirectories().SelectMany(dir => dir.GetFiles("*LogConfigurations.xml")))
					.Select(info => info.FullName);
				// One file can yield several definitions, and only those whose Exists check passes
				// are kept.
				var allConfigs = allConfigFiles.SelectMany(LogConfig.LoadDefinitions).Where(cfg => cfg.Exists()).ToList();
				this.logConfigs = new List<LogConfig>();
				// The query is lazy, so each Any check runs against the list as the loop fills it.
				// The first definition with a given file path, level XPath and product is
				// therefore kept, and any later one with the same three values is skipped.
				foreach (var cfg in allConfigs.Select(logConfigItem1 => new { logConfigItem1, isDuplicate = this.logConfigs.Any(logConfigItem2 => logConfigItem1.ConfigFilePath == logConfigItem2.ConfigFilePath && logConfigItem1.ConfigLevelXPath == logConfigItem2.ConfigLevelXPath && logConfigItem1.Product == logConfigItem2.Product) }).Where(c => ! c.isDuplicate).Select(c => c.logConfigItem1))
				{
					this.logConfigs.Add(cfg);
				}
				// Current values are read before the defaults file is written, so a first-run
				// defaults file holds the values found on disk.
				this.logConfigs.ForEach(cfg => cfg.LoadCurrentValue());

              
                // The defaults file name is relative, so it is looked up and written in the
                // current working directory.
                if (!File.Exists(defaultsFilename))
                {
                    //Save the initial configuration as defaults.
                    SaveDefaults();
                }

                // When the command-line file fails to load, execution falls through to UI mode.
                // Clearing DontShowUI there stops LogWindow_Load from closing the form.
                if (!string.IsNullOrEmpty(CommandLineData.UserConfigFileName) && LoadCustomConfiguration(CommandLineData.UserConfigFileName))
                {
                    Apply();
                    LogHelper.WriteInfo("Update from file {0} successfull", new object[] { CommandLineData.UserConfigFileName });
                }
                else
                {
                    LogHelper.WriteInfo("Going to UI mode");
                    CommandLineData.DontShowUI = false;
                    //Draw the configuration option rows in the UI.
                    SetupGrids();
                }
                
			}
			catch (Exception ex)
			{
                // In silent mode the process ends at once with exit code 100; otherwise the
                // exception is shown before the application is asked to exit.
                if (CommandLineData.DontShowUI)
                {
                    LogHelper.WriteError("Fatal error occured. Exiting.", ex);
                    Environment.Exit(100);
                }
                else
                {
                    _log.Error("Fatal error occured.", ex);

                    MessageBox.Show(ex.ToString());
                }

				Application.Exit();
			}
		}

		/// <summary>
		/// Must run after InitializeComponent, because it replaces the designer's fixed texts on
		/// controls that only exist once that method has run.
		/// </summary>
		private void UpdateTexts() {
			this.Text = Resources.LogAdjusterGUIDATA_TM0_4;
			btnCancel.Text = Resources.LogAdjusterGUIDATA_TM0_5;
			btnOK.Text = Resources.LogAdjusterGUIDATA_TM0_6;
			btnReset.Text = Resources.LogAdjusterGUIDATA_TM0_7;
			btnSetToDefault.Text = Resources.LogAdjusterGUIDATA_TM0_8;
		}

		/// <summary>
		/// Iterates through all the available logconfigs and displays the clickable log settings
		/// </summary>
		private void SetupGrids()
		{
			// Ids are reassigned from 0 in list order on every call, so the hidden Id column
			// always matches positions in the current logConfigs list, including after Reset
			// replaces it.
			var id = 0;
			// Clearing first lets a rebuild after Reset start with no cached grids, so every
			// product gets a fresh grid.
			this.cGrids.Controls.Clear();
			foreach (var cfg in logConfigs)
			{
				//Setup an ID for the GUI element
				cfg.Id = id++;
				try
				{
					//Draw a section in the GUI
					AddRowToDatagrid(cfg);
				}
				catch (Exception ex)
				{
					_log.ErrorFormat("Exception when AddRowToDatagrid called. Ex= {0}", ex);
				}
			}
		}

		/// <summary>
		/// Iterates through all the available products and displays them in the GUI
		/// </summary>
		/// <param name="cfg"></param>
		private void AddRowToDatagrid(LogConfig cfg)
		{
			//if the configuration is detected, the product is displayed in the GUI
			DataGridView dg;
			//this is called only once if the configuration exists, after that it uses cached one (just fills custom data)
			if (this.cGrids.Controls[cfg.Product] == null)
			{
				// The first config of a product creates a checkbox, a product-wide level combo and
				// a grid. The grid is named after the product, the combo "cb_" plus the product
				// and the checkbox "cb2_" plus the product, and the handlers strip those prefixes
				// to find the grid again.
				dg = DatagridFactory(cfg.Product);
				
				//Setup of common drop down list for the products
				var cb = new ComboBox()
						 {
							 Enabled = !cfg.DisableParentComboBox,
							 DropDownStyle = ComboBoxStyle.DropDownList,
							 DataSource = new BindingSource(cfg.ValueParser.VisibleValues, null),
							 BindingContext = new BindingContext(),
							 DisplayMember = "Value",
							 ValueMember = "Key",
							 SelectedItem = cfg.ValueParser.DefaultValue,
							 Name = "cb_" + cfg.Product,
							 Anchor = ((AnchorStyles.Top | AnchorStyles.Right)),
							 Width = 140
						 };
				// This is wired after SelectedItem is set in the initializer, so the initial
				// selection does not mark every config as changed.
				cb.SelectedIndexChanged += CbSelectedIndexChanged;

				var checkbox = new CheckBox()
							   {
								   Text = cfg.ProductDescription ?? cfg.Product,
								   Name = "cb2_" + cfg.Product,
								   Anchor = AnchorStyles.Top | AnchorStyles.Left,
								   CheckAlign = ContentAlignment.BottomLeft,
								   TextAlign = ContentAlignment.BottomLeft,
								   Checked = true,
								   AutoSize = true
							   };

				checkbox.CheckedChanged += CbHideCheckedChanged;
				this.cGrids.Controls.Add(checkbox);
				this.cGrids.Controls.Add(cb);

				this.cGrids.Controls.Add((Control)dg);
				this.cGrids.SetColumnSpan(dg, 4);
			}
			else
			{   //just get reference to the cached entry of the current product
				dg = (DataGridView)this.cGrids.Controls[cfg.Product];
			}

			var dgRow = new DataGridViewRow();
			var nameCell = new DataGridViewTextBoxCell() { Value = cfg.LogName };
			var max = new DataGridViewTextBoxCell() { Value = cfg.MaximumFileSize };
			var maxRollback = new DataGridViewTextBoxCell() { Value = cfg.MaxSizeRollBackups };
			var hiddenId = new DataGridViewTextBoxCell() { Value = cfg.Id };

			var list = new DataGridViewComboBoxCell();
			list.DataSource = new BindingSource(cfg.ValueParser.VisibleValues, null);
			list.DisplayMember = "Value";
			list.ValueMember = "Key";
			// The level is stored as its string form, which must equal a Key in VisibleValues for
			// the cell to show a matching entry.
			list.Value = cfg.LogLevel.ToString();

			dgRow.Cells.Add(nameCell);
			dgRow.Cells.Add(list);
			dgRow.Cells.Add(max);
			dgRow.Cells.Add(maxRollback);
			dgRow.Cells.Add(hiddenId);
			dgRow.Cells[0].ReadOnly = true;

			// The grid neither scrolls nor autosizes, so each added row grows its height from the
			// 25-pixel starting height to keep every row visible.
			dg.Rows.Add(dgRow);
			//setting the height of the product definition area
			dg.Height += dgRow.Height;
		}

		/// <summary>
		/// This method is called when the drop-down top level change Verbose-Debug etc. is clicked
		/// Changes are made to the drop down settings for all the subitems
		/// </summary>
		private void CbSelectedIndexChanged(object sender, EventArgs e)
		{
			var cb = sender as ComboBox;
			//skipping the 1st 3 characters because of PREFIX_ cb is control box
			var dgName = cb.Name.Substring(3);
			var dg = this.cGrids.Controls[dgName] as DataGridView;
			foreach (DataGridViewRow dtRow in dg.Rows)
			{
				// Every row in the product's grid gets the chosen key, and UpdateLogLevel marks
				// each matching config as changed.
				dtRow.Cells["Control"].Value = ((KeyValuePair<string, string>)cb.SelectedItem).Key;
				var id = (int)dtRow.Cells["Id"].Value;
				UpdateLogLevel(id, ((KeyValuePair<string, string>)cb.SelectedItem).Key);
			}
		}

		private void CbHideCheckedChanged(object sender, EventArgs e)
		{
			var chb = sender as CheckBox;
			//skipping the 1st 4 characters because of PREFIX_ cb2 is control box
			var dgName = chb.Name.Substring(4);
			// Only the grid is shown or hidden; the checkbox and the product combo stay visible.
			if (chb.Checked)
			{
				this.cGrids.Controls[dgName].Visible = true;
			}
			else
			{
				this.cGrids.Controls[dgName].Visible = false;
			}
		}

		private void UpdateLogLevel(int cfgId, string value)
		{
			// Finds the config by the Id assigned in SetupGrids and turns the selected key back
			// into a level through the config's own ValueParser.
			var cfg = logConfigs.Where(c => c.Id == cfgId).FirstOrDefault();
			cfg.LogLevel = cfg.ValueParser.Parse(value);
			// The changed flag is what makes Apply write this config.
			cfg.changed = true;
		}

		private void UpdateMaxSizeRollBackups(int cfgId, string value)
		{
			var cfg = logConfigs.Where(c => c.Id == cfgId).FirstOrDefault();
			// The text is stored as typed.
			cfg.MaxSizeRollBackups = value;
			cfg.changed = true;
		}

		private void UpdateMaximumFileSize(int cfgId, string value)
		{
			var cfg = logConfigs.Where(c => c.Id == cfgId).FirstOrDefault();
			cfg.MaximumFileSize = value;
			cfg.changed = true;
		}

		/// <summary>
		/// The column order here, Name, Control, MaximumFileSize, MaxSizeRollBackups and Id, must
		/// match the cell order in AddRowToDatagrid and the column indexes 1 to 3 tested in
		/// DgCellValidating.
		/// </summary>
		private DataGridView DatagridFactory(string name)
		{
			/*
			 * this is the template, from it the datagridviews are created - the first cell is the log name (Name)
			 * the second log column is control(Control) which has the list of log levels
			 */
			//the columns in the datagridview
			var nameCell = new DataGridViewTextBoxColumn()
						   {
							   Name = "Name",
							   HeaderText = Resources.WEBJS_AK0_9,
							   MinimumWidth = 180
						   };
			var control = new DataGridViewComboBoxColumn()
						  {
							  Name = "Control",
							  HeaderText = Resources.LogAdjusterGUIDATA_TM0_9,
							  Width = 100
						  };
			var maximumFileSize = new DataGridViewTextBoxColumn()
						  {
							  Name = "MaximumFileSize",
							  HeaderText = Resources.LogAdjusterGUIDATA_TM0_2,
							  AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells
						  };
			var maxSizeRollingBackups = new DataGridViewTextBoxColumn()
						  {
							  Name = "MaxSizeRollBackups",
							  HeaderText = Resources.LogAdjusterGUIDATA_TM0_3,
							  AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells
						  };
			
			//an ID for the datagridview, where all products are displayed (each product has jst one grid)
			var hiddenId = new DataGridViewTextBoxColumn() { Name = "Id", Visible = false };
			// Naming the grid after the product is what lets cGrids.Controls[product] find the
			// grid again, both for the cached lookup and in the combo and checkbox handlers.
			var dataGrid = new DataGridView() { Name = name };
			//because of the way the DatagridView is made here, it needs to have the autosize for this cell to get the horizontal space to the rest of the columns
			nameCell.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
			dataGrid.EditingControlShowing += DgEditingControlShowing;
			dataGrid.CellValidating += DgCellValidating;
			
			//removing the scollbars because in the small datagridview are not going to be that many lines, 
			//also auto scrolling wouldn't help becuase the component is not inside some kind of auto scrolling panel 
			//that could determine the right place to scroll to
			dataGrid.ScrollBars = ScrollBars.None;
			//Notrmal form settings
			dataGrid.Anchor = ((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right);
			dataGrid.AllowUserToResizeRows = false;
			dataGrid.MultiSelect = false;
			dataGrid.AutoSize = false;
			dataGrid.SelectionMode = DataGridViewSelectionMode.CellSelect;
			// EditOnEnter opens the editor as soon as a cell is entered, so one click on a level
			// cell shows its drop-down.
			dataGrid.EditMode = DataGridViewEditMode.EditOnEnter;
			dataGrid.Width = 310;
			dataGrid.AllowUserToAddRows = false;
			dataGrid.AllowUserToDeleteRows = false;
			dataGrid.RowHeadersVisible = false;
			dataGrid.Height = 25;
			//removing the blue hightlight and highliting in black
			dataGrid.DefaultCellStyle.SelectionBackColor = Color.White;
			dataGrid.DefaultCellStyle.SelectionForeColor = Color.Black;
			dataGrid.Columns.Add(nameCell);
			dataGrid.Columns.Add(control);
			dataGrid.Columns.Add(maximumFileSize);
			dataGrid.Columns.Add(maxSizeRollingBackups);
			dataGrid.Columns.Add(hiddenId);
			return dataGrid;
		}

		/// <summary>
		/// Validation fires whenever the user leaves a cell in columns 1 to 3, edited or not, so
		/// leaving such a cell marks that row's config as changed.
		/// </summary>
		private void DgCellValidating(object sender, DataGridViewCellValidatingEventArgs e)
		{
			// Column 1 is the level combo; the pending edit is committed, and the key is then read
			// from the editing control's selected pair.
			if (e.ColumnIndex == 1)
			{
				var dg = sender as DataGridView;
				var dropDown = dg.EditingControl as ComboBox;
				if (dg.IsCurrentCellDirty)
				{
					dg.CommitEdit(DataGridViewDataErrorContexts.Commit);
				}
				//retrieving the ID of the row to change the right value
				var id = (int)(dg["Id", e.RowIndex] as DataGridViewTextBoxCell).Value;
				UpdateLogLevel(id, ((KeyValuePair<string, string>)dropDown.SelectedItem).Key);
			}
			else if (e.ColumnIndex == 2 || e.ColumnIndex == 3)
			{
				var dg = sender as DataGridView;
				if (dg.IsCurrentCellDirty)
				{
					dg.CommitEdit(DataGridViewDataErrorContexts.Commit);
				}
				//retrieving the ID of the row to change the right value
				var id = (int)(dg["Id", e.RowIndex] as DataGridViewTextBoxCell).Value;
				if (e.ColumnIndex == 2)
				{
					UpdateMaximumFileSize(id, (string)e.FormattedValue);
				}
				if (e.ColumnIndex == 3)
				{
					UpdateMaxSizeRollBackups(id, (string)e.FormattedValue);
				}
			}
		}

		private void DgEditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
		{
			var combo = e.Control as DataGridViewComboBoxEditingControl;

			// Forcing DropDownList means users can only pick one of the listed levels and cannot
			// type free text.
			if (combo != null && combo.DropDownStyle != ComboBoxStyle.DropDownList)
			{
				combo.DropDownStyle = ComboBoxStyle.DropDownList;
			}
		}

		private void Apply()
		{
			try
			{
				// Only flagged configs are written, and the first exception stops the loop, so
				// configs later in the list are left unwritten.
				foreach (var cfg in logConfigs)
				{
					if (cfg.changed)
					{
						cfg.Apply();
					}
				}
			}
			catch (Exception ex)
			{
                // Uses the same silent-mode exit code of 100 as the constructor.
                if (CommandLineData.DontShowUI)
                {
                    LogHelper.WriteError("Fatal error occured. Exiting.", ex);
                    Environment.Exit(100);
                }
                else
                {
                    _log.Error("Fatal error occured.", ex);

                    MessageBox.Show(ex.ToString());
                }
			}
		}

		private void BtnOkClick(object sender, EventArgs e)
		{
			Apply();
		}

		private void BtnCancelClick(object sender, EventArgs e)
		{
			// Ends the application without applying, so any flagged edits are discarded.
			Application.Exit();
		}

		private void _ControlAdded(object sender, ControlEventArgs e)
		{
		}

		/// <summary>
		/// Loads custom configuration. Under Upgrade, we will backup the configuration set by user.
		/// After backup is done, it will override files with this backup to save the configuration.
		/// </summary>
		/// <param name="fileName">Filename with user configuration</param>
		/// <returns><value>True</value> if success, otherwise <value>False</value></returns>
		private bool LoadCustomConfiguration(string fileName)
		{
			// Matches entries by LogName and Product ignoring case; entries with no match are
			// logged and skipped. The method returns true even when no entry matched.
			LogHelper.WriteInfo(string.Format("LoadCustomConfiguration called with fileName={0}", fileName));
			var userConfigs = new UserLogConfigs();
			try
			{
				var serializer = new XmlSerializer(typeof(UserLogConfigs));
				using (TextReader reader = new StreamReader(fileName))
				{
					userConfigs = (UserLogConfigs)serializer.Deserialize(reader);
				}

				foreach (var item in userConfigs.Items)
				{
					var tr = this.logConfigs.Find(m => m.LogName.Equals(item.LogName, StringComparison.InvariantCultureIgnoreCase) && m.Product.Equals(item.Product, StringComparison.InvariantCultureIgnoreCase));
					if (tr == null)
					{
						LogHelper.WriteWarning(string.Format("Can't find LogName {0}", item.LogName));
						continue;
					}
					var msg = string.Format("LogLevel value changed for log {0} from {1} to {2}", tr.LogName, tr.LogLevel, item.LogLevel);
					
					// The log level is always copied, while the two size fields below are copied
					// only when non-empty; for example an entry with an empty MaximumFileSize
					// keeps the current size.
					tr.LogLevel = item.LogLevel;
					LogHelper.WriteInfo(msg);
					if (!string.IsNullOrEmpty(item.MaxSizeRollBackups))
					{
						LogHelper.WriteInfo("maxSizeRollBackups value changed for log {0} from {1} to {2}", tr.LogName, tr.MaxSizeRollBackups, item.MaxSizeRollBackups);
						tr.MaxSizeRollBackups = item.MaxSizeRollBackups;
					}
					if (!string.IsNullOrEmpty(item.MaximumFileSize))
					{
						LogHelper.WriteInfo("maximumFileSize value changed for log {0} from {1} to {2}", tr.LogName, tr.MaximumFileSize, item.MaximumFileSize);
						tr.MaximumFileSize = item.MaximumFileSize;
					}
					tr.changed = true;
				}
				return true;
			}
			catch (FileNotFoundException)
			{
				LogHelper.WriteError(string.Format("File {0} not found!", fileName));
				return false;
			}
			catch (Exception ex)
			{
				LogHelper.WriteError(string.Format("Error reading from {0} file. Ex={1}", fileName, ex));
				return false;
			}
		}

		private void BtnResetClick(object sender, EventArgs e)
		{
			try
			{
				// Replaces the whole list with the saved defaults, keeping only entries whose
				// Exists check passes, and flags every entry so the next Apply writes all of them.
				var serializer = new XmlSerializer(typeof(List<LogConfig>));
				using (TextReader reader = new StreamReader(defaultsFilename))
				{
					logConfigs =
						((List<LogConfig>)serializer.Deserialize(reader)).Where(cfg => cfg.Exists()).ToList();
				}

				foreach (var cfg in logConfigs)
				{
					cfg.changed = true;
				}
			}
			catch (FileNotFoundException)
			{
				MessageBox.Show("Please save your defaults first");
			}
			catch (Exception ex)
			{
				_log.Error("Error reading defaults", ex);

				MessageBox.Show(ex.Message);
			}

			// Runs even when loading failed, in which case the existing list is simply redrawn.
			SetupGrids();
		}

		private void SaveDefaults()
		{
			try
			{
				// Serializes the whole in-memory list, including unapplied edits, as the same
				// List<LogConfig> type that BtnResetClick deserializes. Any failure shows a
				// resource message instead of throwing.
				TextWriter textWriter = new StreamWriter(defaultsFilename);
				var serializer = new XmlSerializer(logConfigs.GetType());
				serializer.Serialize(textWriter, logConfigs);
				textWriter.Close();
			}
			catch (Exception)
			{
				MessageBox.Show(Resources.LogAdjusterGUIDATA_TM0_1);
			}
		}

		private void BtnSetToDefaultClick(object sender, EventArgs e)
		{
			SaveDefaults();
		}

		private void LogWindow_Load(object sender, EventArgs e)
		{
			// In silent mode the constructor has already applied the command-line file, so the
			// application exits as soon as the form loads.
			if (CommandLineData.DontShowUI)
			{
				Application.Exit();
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}

			base.Dispose(disposing);
		}

		/// <summary>
		/// Designer layout: the Text values set here are replaced by UpdateTexts, and the grids are
		/// added to cGrids at run time by SetupGrids.
		/// </summary>
		private void InitializeComponent()
		{
			var resources = new System.ComponentModel.ComponentResourceManager(typeof(LogWindow));
			this.cGrids = new System.Windows.Forms.TableLayoutPanel();
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnSetToDefault = new System.Windows.Forms.Button();
			this.btnReset = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.setBtnsPanel = new System.Windows.Forms.FlowLayoutPanel();
			this.setBtnsPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// cGrids
			// 
			this.cGrids.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | (System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)))
            );
			this.cGrids.AutoScroll = true;
			this.cGrids.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.cGrids.BackColor = System.Drawing.SystemColors.Control;
			this.cGrids.ColumnCount = 2;
			this.cGrids.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 55F));
			this.cGrids.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 45F));
			this.cGrids.Location = new System.Drawing.Point(12, 12);
			this.cGrids.Name = "cGrids";
			this.cGrids.RowCount = 1;
			this.cGrids.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.cGrids.Size = new System.Drawing.Size(485, 344);
			this.cGrids.TabIndex = 0;
			this.cGrids.ControlAdded += new System.Windows.Forms.ControlEventHandler(this._ControlAdded);
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnCancel.Location = new System.Drawing.Point(422, 377);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 2;
			this.btnCancel.Text = "Close";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new System.EventHandler(this.BtnCancelClick);
			// 
			// btnOK
			// 
			this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnOK.Location = new System.Drawing.Point(341, 377);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 23);
			this.btnOK.TabIndex = 1;
			this.btnOK.Text = "Apply";
			this.btnOK.UseVisualStyleBackColor = true;
			this.btnOK.Click += new System.EventHandler(this.BtnOkClick);
			// 
			// btnSetToDefault
			// 
			this.btnSetToDefault.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btnSetToDefault.AutoSize = true;
			this.btnSetToDefault.Location = new System.Drawing.Point(103, 3);
			this.btnSetToDefault.MinimumSize = new System.Drawing.Size(84, 23);
			this.btnSetToDefault.Name = "btnSetToDefault";
			this.btnSetToDefault.Size = new System.Drawing.Size(84, 23);
			this.btnSetToDefault.TabIndex = 3;
			this.btnSetToDefault.Text = "Set as default";
			this.btnSetToDefault.UseVisualStyleBackColor = true;
			this.btnSetToDefault.Click += new System.EventHandler(this.BtnSetToDefaultClick);
			// 
			// btnReset
			// 
			this.btnReset.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btnReset.AutoSize = true;
			this.btnReset.Location = new System.Drawing.Point(3, 3);
			this.btnReset.MinimumSize = new System.Drawing.Size(94, 23);
			this.btnReset.Name = "btnReset";
			this.btnReset.Size = new System.Drawing.Size(94, 23);
			this.btnReset.TabIndex = 4;
			this.btnReset.Text = "Reset to default";
			this.btnReset.UseVisualStyleBackColor = true;
			this.btnReset.Click += new System.EventHandler(this.BtnResetClick);
			// 
			// label1
			// 
			this.label1.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom);
			this.label1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.label1.Location = new System.Drawing.Point(80, 363);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(348, 2);
			this.label1.TabIndex = 5;
			this.label1.Text = "label1";
			// 
			// setBtnsPanel
			// 
			this.setBtnsPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.setBtnsPanel.Controls.Add(this.btnReset);
			this.setBtnsPanel.Controls.Add(this.btnSetToDefault);
			this.setBtnsPanel.Location = new System.Drawing.Point(9, 374);
			this.setBtnsPanel.Name = "setBtnsPanel";
			this.setBtnsPanel.Size = new System.Drawing.Size(326, 30);
			this.setBtnsPanel.TabIndex = 6;
			// 
			// LogWindow
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoSize = true;
			this.ClientSize = new System.Drawing.Size(509, 408);
			this.Controls.Add(this.setBtnsPanel);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.cGrids);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.Name = "LogWindow";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "ValteMex Log Adjuster";
			this.Load += new System.EventHandler(this.LogWindow_Load);
			this.setBtnsPanel.ResumeLayout(false);
			this.setBtnsPanel.PerformLayout();
			this.ResumeLayout(false);
		}
	}
}
