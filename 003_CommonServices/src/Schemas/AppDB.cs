/*
 * Typed data set holding two tables, UserDetails and DataRegistry, both created and added to
 * Tables in the constructor. Each table overrides GetRowType and NewRowFromBuilder, so NewRow and
 * Select hand out the nested row classes. The Add methods fill ItemArray in column order and
 * append the row. Row properties read columns by name: the user row and the registry's DateTime
 * and SessionId cast directly, while the registry's string columns use "as", so a DBNull value
 * comes back as null instead of throwing.
 */
using System;
using System.Data;

namespace Common.Services.Schemas
{
    /// <summary>
    /// Data set in which UserManager keeps the users and, per user, the session registry. It is
    /// read and written as XML. The tables hand back arrays of their own row type from Select.
    /// </summary>
    public class AppDB : DataSet
    {
        /// <summary>
        /// The tables only belong to the set once added to Tables; the two properties keep the same
        /// instances for typed access.
        /// </summary>
        public AppDB()
        {
            DataSetName = "AppDB";
            UserDetails = new UserDetailsDataTable();
            DataRegistry = new DataRegistryDataTable();
            Tables.Add(UserDetails);
            Tables.Add(DataRegistry);
        }

        public UserDetailsDataTable UserDetails { get; private set; }

        public DataRegistryDataTable DataRegistry { get; private set; }

        public class UserDetailsDataTable : DataTable
        {
            public UserDetailsDataTable() : base("UserDetails")
            {
                Columns.Add("UserId", typeof(string));
                Columns.Add("UserName", typeof(string));
                Columns.Add("Password", typeof(string));
                Columns.Add("IsAdmin", typeof(bool));
            }

            /// <summary>
            /// The ItemArray order must match the column order set in the constructor: UserId,
            /// UserName, Password, IsAdmin. No key or unique constraint is declared, so a repeated
            /// UserId is accepted as a new row.
            /// </summary>
            public UserDetailsRow AddUserDetailsRow(string userId, string userName, string password, bool isAdmin)
            {
                UserDetailsRow row = (UserDetailsRow)NewRow();
                row.ItemArray = new object[] { userId, userName, password, isAdmin };
                Rows.Add(row);
                return row;
            }

            /// <summary>
            /// Together with NewRowFromBuilder this makes NewRow build a UserDetailsRow; without
            /// both, the cast in AddUserDetailsRow would fail.
            /// </summary>
            protected override Type GetRowType()
            {
                return typeof(UserDetailsRow);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new UserDetailsRow(builder);
            }
        }

        public class UserDetailsRow : DataRow
        {
            internal UserDetailsRow(DataRowBuilder builder) : base(builder)
            {
            }

            /// <summary>
            /// A direct cast, so a DBNull in this column throws InvalidCastException; the same
            /// holds for UserName, Password and IsAdmin.
            /// </summary>
            public string UserId
            {
                get { return (string)this["UserId"]; }
            }

            public string UserName
            {
                get { return (string)this["UserName"]; }
            }

            /// <summary>
            /// Password is the only column of this row that can be written through the typed class.
            /// </summary>
            public string Password
            {
                get { return (string)this["Password"]; }
                set { this["Password"] = value; }
            }

            public bool IsAdmin
            {
                get { return (bool)this["IsAdmin"]; }
            }
        }

        public class DataRegistryDataTable : DataTable
        {
            public DataRegistryDataTable() : base("DataRegistry")
            {
                Columns.Add("DateTime", typeof(DateTime));
                Columns.Add("SessionId", typeof(int));
                Columns.Add("MeasurementMode", typeof(string));
                Columns.Add("DataFile", typeof(string));
                Columns.Add("SystemMode", typeof(string));
                Columns.Add("DeviceInfo", typeof(string));
            }

            /// <summary>
            /// Values go into ItemArray in column order: DateTime, SessionId, MeasurementMode,
            /// DataFile, SystemMode, DeviceInfo.
            /// </summary>
            public DataRegistryRow AddDataRegistryRow(DateTime dateTime, int sessionId, string measurementMode,
                string dataFile, string systemMode, string deviceInfo)
            {
                DataRegistryRow row = (DataRegistryRow)NewRow();
                row.ItemArray = new object[] { dateTime, sessionId, measurementMode, dataFile, systemMode, deviceInfo };
                Rows.Add(row);
                return row;
            }

            /// <summary>
            /// The row must belong to this table; it is taken out of the collection rather than
            /// left marked for deletion.
            /// </summary>
            public void RemoveDataRegistryRow(DataRegistryRow row)
            {
                Rows.Remove(row);
            }

            /// <summary>
            /// Paired with NewRowFromBuilder so that NewRow and Select yield DataRegistryRow
            /// objects.
            /// </summary>
            protected override Type GetRowType()
            {
                return typeof(DataRegistryRow);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new DataRegistryRow(builder);
            }
        }

        public class DataRegistryRow : DataRow
        {
            internal DataRegistryRow(DataRowBuilder builder) : base(builder)
            {
            }

            /// <summary>
            /// DateTime and SessionId are cast directly and throw on DBNull, unlike the string
            /// columns below.
            /// </summary>
            public DateTime DateTime
            {
                get { return (DateTime)this["DateTime"]; }
            }

            public int SessionId
            {
                get { return (int)this["SessionId"]; }
            }

            public string MeasurementMode
            {
                // The "as" cast turns DBNull into null, so callers must check the four string
                // columns for null.
                get { return this["MeasurementMode"] as string; }
            }

            public string DataFile
            {
                get { return this["DataFile"] as string; }
            }

            public string SystemMode
            {
                get { return this["SystemMode"] as string; }
            }

            public string DeviceInfo
            {
                get { return this["DeviceInfo"] as string; }
            }
        }
    }
}
