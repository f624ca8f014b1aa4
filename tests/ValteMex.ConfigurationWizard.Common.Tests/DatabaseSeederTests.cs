/*
 * Drives DatabaseSeeder with FakeDatabase in place of SQL Server and checks the statements it
 * writes for the default settings in Defaults. The tests cover what is inserted into an empty
 * database, how existing web settings, menu items and the admin account are kept or updated, and
 * how view keys resolve to IDs. FakeDatabase serves the tables placed in it to SELECTs and records
 * every other statement with its parameters. Each scalar returns the next ID from 100, so inserted
 * IDs follow insert order. Tests find recorded statements by a part of their text.
 */
using System;
using System.Data;
using System.Reflection;
using System.Xml.Linq;
using ValteMex.ConfigurationWizard.Common.DAL;
using ValteMex.ConfigurationWizard.Common.DataSeed;
using ValteMex.Orion.Core.Common;
using Xunit;

namespace ValteMex.ConfigurationWizard.Common.Tests
{
    public class DatabaseSeederTests
    {
        /// <summary>
        /// The default settings fed to each Seed call; the Juniper mapping names a view that exists
        /// neither here nor in the existing tables, to show an unresolved key.
        /// </summary>
        private const string Defaults = @"<DefaultSettings>
  <WebSettings>
    <WebSetting SettingName='SessionTimeout' SettingValue='25' />
    <WebSetting SettingName='Theme' SettingValue='Light' />
  </WebSettings>
  <LimitationTypes>
    <LimitationType Name='Single Node' Table='Nodes' Field='NodeID' Method='SingleValue' />
  </LimitationTypes>
  <Views>
    <View Key='Summary' Title='Summary' Type='Summary' Columns='2' ColumnWidth1='400' DefaultHomePage='true' DefaultHomePagePriority='5'>
      <Resources>
        <Resource Name='All Nodes' File='/Orion/Resources/AllNodes.ascx' Column='1' Position='1' Title='All Nodes'>
          <Properties>
            <Property Name='Grouping' Value='Vendor' />
          </Properties>
        </Resource>
      </Resources>
    </View>
  </Views>
  <MenuItems>
    <MenuItem Title='Home' Link='/Orion/SummaryView.aspx' Description='Home page' System='true' />
    <MenuItem Title='Admin' Link='/Orion/Admin/Default.aspx' Description='Settings' System='true' />
  </MenuItems>
  <Accounts>
    <Account AccountID='Admin' Password='' Enabled='true' AllowAdmin='true' NodeDetailsView='NodeDetails' />
  </Accounts>
  <ViewsByDeviceType>
    <ViewByDeviceType DeviceType='Cisco' ObjectType='Node' View='NodeDetails' />
    <ViewByDeviceType DeviceType='Juniper' ObjectType='Node' View='No Such View' />
  </ViewsByDeviceType>
</DefaultSettings>";

        /// <summary>
        /// Puts the fake into the seeder's private sqlHelper field by reflection; if the field is
        /// renamed, GetField returns null and SetValue throws.
        /// </summary>
        private static DatabaseSeeder Seeder(FakeDatabase database, bool isNewDatabase)
        {
            var seeder = new DatabaseSeeder(isNewDatabase);
            typeof(DatabaseSeeder).GetField("sqlHelper", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(seeder, database);
            return seeder;
        }

        /// <summary>
        /// Builds an existing Views table holding NodeDetails with ID 7, the ID that view keys in
        /// the XML resolve to; Column3 to Column17 fill positions 3 to 17, so NOCView sits at index
        /// 18 with the later columns after it.
        /// </summary>
        private static DataTable ExistingViews()
        {
            var views = new DataTable();
            views.Columns.Add("ViewID", typeof(int));
            views.Columns.Add("ViewKey");
            views.Columns.Add("ViewTitle");
            for (int i = 3; i < 18; i++)
                views.Columns.Add("Column" + i);
            views.Columns.Add("NOCView", typeof(bool));
            views.Columns.Add("NOCViewRotationInterval");
            views.Columns.Add("DefaultHomePage", typeof(bool));
            views.Columns.Add("DefaultHomePagePriority", typeof(int));
            var row = views.NewRow();
            row["ViewID"] = 7;
            row["ViewKey"] = "NodeDetails";
            row["ViewTitle"] = "Node Details";
            row["NOCView"] = false;
            row["DefaultHomePage"] = false;
            row["DefaultHomePagePriority"] = 0;
            views.Rows.Add(row);
            return views;
        }

        [Fact]
        public void Seed_InsertsTheRowsOfTheXml()
        {
            var database = new FakeDatabase();
            // Without a Views table the lookups would find no NodeDetails and would resolve its
            // key to 0.
            database.Tables["Views"] = ExistingViews();

            Seeder(database, false).Seed(XDocument.Parse(Defaults));

            Assert.Equal(2, database.Rows("INSERT INTO WebSettings").Count);
            Assert.Equal("NodeID", Assert.Single(database.Rows("INSERT INTO LimitationTypes"))["@LimitationTypeField"]);
            var view = Assert.Single(database.Rows("INSERT INTO Views"));
            Assert.Equal("Summary", view["@ViewKey"]);
            // IDs come in insert order: 100 the limitation type, 101 the view, 102 its resource.
            Assert.Equal(101, Assert.Single(database.Rows("INSERT INTO Resources "))["@ViewID"]);
            var property = Assert.Single(database.Rows("INSERT INTO ResourceProperties"));
            Assert.Equal(102, property["@ResourceID"]);
            Assert.Equal("Vendor", property["@PropertyValue"]);
            Assert.Equal(2, database.Rows("INSERT INTO [dbo].[MenuItems]").Count);
            var account = Assert.Single(database.Rows("INSERT INTO [dbo].[Accounts]"));
            // The password is stored hashed with the account ID, so the expected value comes from
            // the same EncryptionHelper call.
            Assert.Equal(EncryptionHelper.HashPassword("", "Admin"), account["@PasswordHash"]);
            // NodeDetails resolves to the existing view's ID 7.
            Assert.Equal(7, account["@NodeDetailsViewId"]);
            // The mapping to an unknown view resolves to 0 and is left out.
            var mapping = Assert.Single(database.Rows("INSERT INTO [dbo].[ViewsByDeviceType]"));
            Assert.Equal("Cisco", mapping["@DeviceType"]);
            Assert.Equal(7, mapping["@ViewId"]);
        }

        [Fact]
        public void Seed_KeepsExistingRows_AndUpdatesOnlyUncustomizedMenuLinks()
        {
            var database = new FakeDatabase();
            var settings = new DataTable();
            settings.Columns.Add("SettingName");
            settings.Columns.Add("SettingValue");
            // The stored name is lower case, yet SessionTimeout still counts as present, so only
            // Theme is inserted.
            settings.Rows.Add("sessiontimeout", "60");
            database.Tables["WebSettings"] = settings;
            var menuItems = new DataTable();
            menuItems.Columns.Add("MenuItemID", typeof(int));
            foreach (var column in new[] { "Title", "Link", "System", "NewWindow", "Description", "GUID" })
                menuItems.Columns.Add(column);
            // HOME differs from the XML's Home only in case and link and has the same description;
            // it is the row expected to get the new link.
            menuItems.Rows.Add(1, "HOME", "/Orion/Old.aspx", "Y", "N", "Home page", DBNull.Value);
            // Admin has its own link and description, and the test expects no update for it.
            menuItems.Rows.Add(2, "Admin", "/Orion/MyAdmin.aspx", "Y", "N", "My own description", DBNull.Value);
            database.Tables["MenuItems"] = menuItems;

            Seeder(database, false).Seed(XDocument.Parse(Defaults));

            Assert.Equal("Theme", Assert.Single(database.Rows("INSERT INTO WebSettings"))["@name"]);
            // Both titles already exist, so no menu item is inserted.
            Assert.Empty(database.Rows("INSERT INTO [dbo].[MenuItems]"));
            var update = Assert.Single(database.Rows("UPDATE [dbo].[MenuItems]"));
            Assert.Equal(1, update["@MenuItemId"]);
            Assert.Equal("/Orion/SummaryView.aspx", update["@Link"]);
        }

        [Fact]
        public void UpdateMenuItem_WithoutGuid_WritesNull()
        {
            var database = new FakeDatabase();

            // The item sets neither Guid nor Description.
            new MenuItemsDAL(database).UpdateMenuItem(new[] { new MenuItem { MenuItemId = 1, Title = "Home", Link = "/Orion/SummaryView.aspx", System = "Y", NewWindow = "N" } });

            var update = Assert.Single(database.Rows("UPDATE [dbo].[MenuItems]"));
            // Missing values must go in as DBNull.Value, because ADO.NET sends no value for a
            // parameter whose Value is null.
            Assert.Equal(DBNull.Value, update["@Guid"]);
            Assert.Equal(DBNull.Value, update["@Description"]);
        }

        [Fact]
        public void Seed_OnAnExistingAdmin_KeepsItsVolumeDetailsView()
        {
            var database = new FakeDatabase();
            var accounts = new DataTable();
            // All 43 columns are strings except index 12, an int holding the admin's volume
            // details view ID 9; index 0 holds the account ID.
            for (int i = 0; i < 43; i++)
                accounts.Columns.Add("Column" + i, i == 12 ? typeof(int) : typeof(string));
            var admin = accounts.NewRow();
            admin[0] = "Admin";
            admin[12] = 9;
            accounts.Rows.Add(admin);
            database.Tables["Accounts"] = accounts;

            Seeder(database, false).Seed(XDocument.Parse(Defaults));

            // The existing 9 comes back as the string "9", showing that the seeder keeps the
            // stored value.
            Assert.Equal("9", Assert.Single(database.Rows("UPDATE [dbo].[Accounts]"))["@VolumeDetailsViewId"]);
        }
    }
}
