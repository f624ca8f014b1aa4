/*
 * Saves, reads and deletes typed credentials. Each credential is one Credential row tagged with
 * its owner and its runtime type's full name, and each public read/write property marked
 * CredentialProperty becomes a name/value row stored as invariant-culture text. Adds and updates
 * write the credential row and its property rows in one transaction that is committed only at the
 * end. Reads join both tables, build one T per credential ID and convert each property text back
 * with the property type's TypeDescriptor converter. Updates and deletes are filtered by owner,
 * while reads filter by owner only when one is given.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.Linq;
using System.Reflection;
using ValteMex.Logging;
using ValteMex.Orion.Common;

namespace ValteMex.Orion.Core.SharedCredentials
{
    /// <summary>
    /// Stores credentials in the product's database: one [Credential] row per credential (its owner
    /// and type) and one [CredentialProperty] row per property marked with CredentialProperty.
    /// </summary>
    public class CredentialManager
    {
        private static readonly Log log = new Log();

        /// <summary>
        /// Reads by ID across all owners and returns null when no credential of type T has that ID.
        /// </summary>
        public T GetCredential<T>(int id) where T : Credential, new()
        {
            return Read<T>(null, id, false).FirstOrDefault();
        }

        public T GetCredential<T>(string owner, int id) where T : Credential, new()
        {
            return GetCredential<T>(owner, id, false);
        }

        /// <summary>
        /// With ignoreErrors, a property that cannot be read back marks the credential broken
        /// instead of failing.
        /// </summary>
        public T GetCredential<T>(string owner, int id, bool ignoreErrors) where T : Credential, new()
        {
            return Read<T>(owner, id, ignoreErrors).FirstOrDefault();
        }

        /// <summary>
        /// Returns every credential of type T for the owner; a null owner matches every owner.
        /// </summary>
        public IEnumerable<T> GetCredentials<T>(string owner) where T : Credential, new()
        {
            return Read<T>(owner, null, false);
        }

        public IEnumerable<T> GetCredentials<T>(string owner, bool ignoreErrors) where T : Credential, new()
        {
            return Read<T>(owner, null, ignoreErrors);
        }

        /// <summary>
        /// Name matching is case-insensitive and done in memory after all of the owner's
        /// credentials of type T are read; several credentials may share a name.
        /// </summary>
        public IEnumerable<T> GetCredentials<T>(string owner, string name) where T : Credential, new()
        {
            return Read<T>(owner, null, false).Where(c => string.Equals(c.Name, name, StringComparison.OrdinalIgnoreCase)).ToList();
        }

        /// <summary>
        /// The ID comes from SCOPE_IDENTITY in the same batch and is set on the passed credential
        /// before its properties are written, because each property row needs it; nothing is
        /// committed until every property row is in.
        /// </summary>
        public void AddCredential(string owner, Credential credential)
        {
            using (SqlConnection connection = DatabaseFunctions.CreateConnection())
            using (SqlTransaction transaction = connection.BeginTransaction())
            {
                using (SqlCommand command = SqlHelper.GetTextCommand("INSERT INTO [dbo].[Credential] ([Name], [Description], [CredentialType], [CredentialOwner]) VALUES (@Name, @Description, @CredentialType, @CredentialOwner) SELECT CAST(SCOPE_IDENTITY() AS INT)"))
                {
                    command.Parameters.AddWithValue("@Name", (object)credential.Name ?? DBNull.Value);
                    command.Parameters.AddWithValue("@Description", (object)credential.Description ?? DBNull.Value);
                    // The stored type is the runtime type's full name, which Read compares with
                    // typeof(T), so a credential is read back only as its exact type and not as a
                    // base type.
                    command.Parameters.AddWithValue("@CredentialType", credential.GetType().FullName);
                    command.Parameters.AddWithValue("@CredentialOwner", owner);
                    command.Connection = connection;
                    command.Transaction = transaction;
                    credential.ID = (int)command.ExecuteScalar();
                }
                WriteProperties(credential, connection, transaction);
                transaction.Commit();
            }
        }

        /// <summary>
        /// Property rows are replaced rather than updated: all of them are deleted and the current
        /// ones inserted, in the same transaction as the name and description change.
        /// </summary>
        public void UpdateCredential(string owner, Credential credential)
        {
            using (SqlConnection connection = DatabaseFunctions.CreateConnection())
            using (SqlTransaction transaction = connection.BeginTransaction())
            {
                using (SqlCommand command = SqlHelper.GetTextCommand("UPDATE [dbo].[Credential] SET [Name] = @Name, [Description] = @Description WHERE [ID] = @ID AND [CredentialOwner] = @CredentialOwner; DELETE FROM [dbo].[CredentialProperty] WHERE [CredentialID] = @ID"))
                {
                    command.Parameters.AddWithValue("@Name", (object)credential.Name ?? DBNull.Value);
                    command.Parameters.AddWithValue("@Description", (object)credential.Description ?? DBNull.Value);
                    // The credential's ID must be set; a null ID throws here before the command
                    // runs.
                    command.Parameters.AddWithValue("@ID", credential.ID.Value);
                    command.Parameters.AddWithValue("@CredentialOwner", owner);
                    SqlHelper.ExecuteNonQuery(command, connection, transaction);
                }
                WriteProperties(credential, connection, transaction);
                transaction.Commit();
            }
        }

        /// <summary>
        /// Needs a stored credential; a null ID throws.
        /// </summary>
        public void DeleteCredential(string owner, Credential credential)
        {
            DeleteCredential(owner, credential.ID.Value);
        }

        public void DeleteCredential(string owner, int id)
        {
            // Property rows are deleted first, limited through the subquery to the owner's
            // credential, then the credential row; a wrong owner or ID deletes nothing.
            using (SqlCommand command = SqlHelper.GetTextCommand("DELETE FROM [dbo].[CredentialProperty] WHERE [CredentialID] IN (SELECT [ID] FROM [dbo].[Credential] WHERE [ID] = @ID AND [CredentialOwner] = @CredentialOwner); DELETE FROM [dbo].[Credential] WHERE [ID] = @ID AND [CredentialOwner] = @CredentialOwner"))
            {
                command.Parameters.AddWithValue("@ID", id);
                command.Parameters.AddWithValue("@CredentialOwner", owner);
                SqlHelper.ExecuteNonQuery(command);
            }
        }

        /// <summary>
        /// Selects public instance properties with both a getter and a setter that carry
        /// CredentialProperty, inherited attributes included; only these are written and read back.
        /// </summary>
        private static IEnumerable<PropertyInfo> StoredProperties(Type type)
        {
            return type.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(p => p.CanRead && p.CanWrite && p.IsDefined(typeof(CredentialPropertyAttribute), true));
        }

        /// <summary>
        /// Inserts one row per stored property on the caller's connection and transaction; a null
        /// value is stored as NULL and any other as invariant-culture text, e.g. 3.5 as "3.5"
        /// whatever the thread culture.
        /// </summary>
        private static void WriteProperties(Credential credential, SqlConnection connection, SqlTransaction transaction)
        {
            foreach (PropertyInfo property in StoredProperties(credential.GetType()))
            {
                using (SqlCommand command = SqlHelper.GetTextCommand("INSERT INTO [dbo].[CredentialProperty] ([CredentialID], [Name], [Value]) VALUES (@CredentialID, @Name, @Value)"))
                {
                    object value = property.GetValue(credential, null);
                    command.Parameters.AddWithValue("@CredentialID", credential.ID.Value);
                    command.Parameters.AddWithValue("@Name", property.Name);
                    command.Parameters.AddWithValue("@Value", value == null ? (object)DBNull.Value : Convert.ToString(value, CultureInfo.InvariantCulture));
                    SqlHelper.ExecuteNonQuery(command, connection, transaction);
                }
            }
        }

        /// <summary>
        /// The credentials of type T (of the owner, when given; with the ID, when given).
        /// </summary>
        private static List<T> Read<T>(string owner, int? id, bool ignoreErrors) where T : Credential, new()
        {
            // The join yields one row per property, or a single row with null property columns for
            // a credential without properties, so credentials are collected by ID and each further
            // row only adds a property to its credential.
            var credentials = new Dictionary<int, T>();
            // Stored property names are matched to T's properties case-insensitively.
            var properties = StoredProperties(typeof(T)).ToDictionary(p => p.Name, StringComparer.OrdinalIgnoreCase);
            using (SqlConnection connection = DatabaseFunctions.CreateConnection())
            using (SqlCommand command = SqlHelper.GetTextCommand(@"SELECT c.[ID], c.[Name], c.[Description], p.[Name] AS PropertyName, p.[Value]
FROM [dbo].[Credential] c LEFT JOIN [dbo].[CredentialProperty] p ON p.[CredentialID] = c.[ID]
WHERE c.[CredentialType] = @CredentialType AND (@CredentialOwner IS NULL OR c.[CredentialOwner] = @CredentialOwner) AND (@ID IS NULL OR c.[ID] = @ID)"))
            {
                command.Parameters.AddWithValue("@CredentialType", typeof(T).FullName);
                // A null owner or ID is sent as DBNull so the matching IS NULL test in the query
                // switches that filter off.
                command.Parameters.AddWithValue("@CredentialOwner", (object)owner ?? DBNull.Value);
                command.Parameters.AddWithValue("@ID", (object)id ?? DBNull.Value);
                using (IDataReader reader = SqlHelper.ExecuteReader(command, connection))
                {
                    while (reader.Read())
                    {
                        int credentialId = reader.GetInt32(0);
                        T credential;
                        if (!credentials.TryGetValue(credentialId, out credential))
                        {
                            // Name and Description are taken from the first row of each
                            // credential; they repeat on every row of that credential.
                            credential = new T { ID = credentialId, Name = DatabaseFunctions.GetString(reader, "Name"), Description = DatabaseFunctions.GetString(reader, "Description") };
                            credentials.Add(credentialId, credential);
                        }

                        PropertyInfo property;
                        // A row with no property, or with a name T does not store, adds nothing
                        // more to the credential.
                        if (reader.IsDBNull(3) || !properties.TryGetValue(reader.GetString(3), out property))
                        {
                            continue;
                        }

                        try
                        {
                            // A NULL value is set as null; other text is converted back with the
                            // property type's converter, e.g. "42" becomes 42 for an int property.
                            string text = reader.IsDBNull(4) ? null : reader.GetString(4);
                            property.SetValue(credential, text == null ? null : TypeDescriptor.GetConverter(property.PropertyType).ConvertFromInvariantString(text), null);
                        }
                        catch (Exception ex)
                        {
                            // Without ignoreErrors the first conversion failure aborts the whole
                            // read; with it, the property keeps its prior value, a warning is
                            // logged, the credential is marked broken and reading goes on.
                            if (!ignoreErrors)
                                throw;
                            log.Warn(string.Format("Unable to read property {0} of credential {1}.", property.Name, credentialId), ex);
                            credential.IsBroken = true;
                        }
                    }
                }
            }
            // The query has no ORDER BY, so no order of the result is promised.
            return credentials.Values.ToList();
        }
    }
}
