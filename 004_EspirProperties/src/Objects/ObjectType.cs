namespace Espir_Properties.Objects
{
    using System;
    using System.Collections.Generic;
    using System.Data.Common;
    using System.Text;

    /// <summary>
    /// An object type instance
    /// </summary>
    public class ObjectType
    {
        private string text;
        private string type;
        private int index;

        /// <summary>
        /// Initializes a new instance of the <see cref="ObjectType" /> class.
        /// </summary>
        public ObjectType()
        {
            // A fresh instance counts as new but not dirty, so Save inserts it even when no
            // property was changed.
            this.IsNew = true;
            this.text = String.Empty;
            this.type = String.Empty;
            this.IsDirty = false;
        }

        /// <summary>
        /// Gets or sets the type.
        /// </summary>
        /// <value>The type.</value>
        public string Type
        {
            get
            {
                return this.type;
            }

            set
            {
                // Assigning the same value leaves IsDirty untouched, so Save skips the update when
                // nothing really changed.
                if (this.type != value)
                {
                    this.IsDirty = true;
                    this.type = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the text.
        /// </summary>
        /// <value>The text.</value>
        public string Text
        {
            get
            {
                return this.text;
            }

            set
            {
                if (this.text != value)
                {
                    this.IsDirty = true;
                    this.text = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the index.
        /// </summary>
        /// <value>The index.</value>
        public int Index
        {
            get
            {
                return this.index;
            }

            set
            {
                if (this.index != value)
                {
                    this.IsDirty = true;
                    this.index = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is new.
        /// </summary>
        /// <value><c>true</c> if this instance is new; otherwise, <c>false</c>.</value>
        public bool IsNew { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is dirty.
        /// </summary>
        /// <value><c>true</c> if this instance is dirty; otherwise, <c>false</c>.</value>
        public bool IsDirty { get; set; }

        /// <summary>
        /// Saves the specified database.
        /// </summary>
        /// <param name="database">The database.</param>
        public void Save(IDatabase database)
        {
            // New rows are always inserted rather than updated, whatever IsDirty says; Insert
            // clears IsNew but leaves IsDirty as it was.
            if (this.IsNew)
            {
                this.Insert(database);
                return;
            }

            if (this.IsDirty)
            {
                this.Update(database);
            }
        }

        /// <summary>
        /// Determines whether [is connected to equipment] [the specified database].
        /// </summary>
        /// <param name="database">The database.</param>
        /// <returns>
        /// <c>true</c> if [is connected to equipment] [the specified database]; otherwise, <c>false</c>.
        /// </returns>
        public bool IsConnectedToEquipment(IDatabase database)
        {
            // Counts SpirEquip rows that carry this object type code; any count above zero means
            // the type is in use.
            var sqlText = new StringBuilder();
            sqlText.Append("SELECT COUNT(*)");
            sqlText.Append(" FROM SpirEquip");
            sqlText.Append(" WHERE ObjectType = @ObjectType");
            var parameters = new List<DbParameter>
				{
					database.CreateParameter("@ObjectType", this.Type)
				};

            var sqlCommand = database.CreateSqlCommand(sqlText.ToString(), parameters);
            using (var reader = database.ExecuteReader(sqlCommand))
            {
                var count = 0;
                // With no row returned the count stays 0 and the method reports that the type is
                // not connected.
                if (reader.Read())
                {
                    count = Convert.ToInt32(reader[0]);
                }

                database.CloseAndDispose(reader);
                return count > 0;
            }
        }

        /// <summary>
        /// Deletes the specified database.
        /// </summary>
        /// <param name="database">The database.</param>
        /// <exception cref="System.InvalidOperationException">Failed to delete the object type.</exception>
        public void Delete(IDatabase database)
        {
            // Deletes by ObjectTypeIndex, so the index must be set from the stored row; a zero
            // index matches only a row whose key is zero.
            var sqlText = new StringBuilder();
            sqlText.Append("DELETE FROM ObjectType ");
            sqlText.Append("WHERE ObjectTypeIndex =  @ObjectTypeIndex");
            var parameters = new List<DbParameter>
             {
                database.CreateParameter("@ObjectTypeIndex", this.index)
             };

            var transaction = database.CreateTransaction();
            try
            {
                var sqlCommand = database.CreateSqlCommand(sqlText.ToString(), parameters);
                database.ExecuteNonQuery(transaction, sqlCommand);
                transaction.Commit();

                // Only IsDirty is cleared; IsNew is left unchanged, so Save on a deleted instance
                // runs Update against the removed key.
                this.IsDirty = false;
            }
            catch (Exception exception)
            {
                // Any failure rolls back and surfaces as InvalidOperationException, with the
                // database error kept as the inner exception.
                transaction.Rollback();
                throw new InvalidOperationException("Failed to delete the object type.", exception);
            }
            finally
            {
                transaction.Dispose();
            }
        }

        /// <summary>
        /// Inserts the specified database.
        /// </summary>
        /// <param name="database">The database.</param>
        /// <exception cref="System.InvalidOperationException">Failed to insert the object type.</exception>
        private void Insert(IDatabase database)
        {
            // The insert sets only type and text, and index is not read back afterwards, so a
            // later Update or Delete on this instance uses whatever Index held before.
            var sqlText = new StringBuilder();
            sqlText.Append("INSERT INTO ObjectType (ObjType, ObjText)");
            sqlText.Append(" VALUES (@ObjectType, @ObjectText)");
            var parameters = new List<DbParameter>
				{
					database.CreateParameter("@ObjectType", this.Type),
					database.CreateParameter("@ObjectText", this.Text),
				};

            var transaction = database.CreateTransaction();
            try
            {
                var sqlCommand = database.CreateSqlCommand(sqlText.ToString(), parameters);
                database.ExecuteNonQuery(transaction, sqlCommand);
                transaction.Commit();

                this.IsNew = false;
            }
            catch (Exception exception)
            {
                transaction.Rollback();
                throw new InvalidOperationException("Failed to insert the object type.", exception);
            }
            finally
            {
                transaction.Dispose();
            }
        }

        /// <summary>
        /// Updates the specified database.
        /// </summary>
        /// <param name="database">The database.</param>
        /// <exception cref="System.InvalidOperationException">Failed to update the object type.</exception>
        private void Update(IDatabase database)
        {
            // Type and text are written back by ObjectTypeIndex; both columns are written even if
            // only one of them changed.
            var sqlText = new StringBuilder();
            sqlText.Append("UPDATE ObjectType SET ObjType = @ObjectType, ObjText = @ObjectText ");
            sqlText.Append("WHERE ObjectTypeIndex =  @ObjectTypeIndex");
            var parameters = new List<DbParameter>
				{
					database.CreateParameter("@ObjectType", this.Type),
					database.CreateParameter("@ObjectText", this.Text),
					database.CreateParameter("@ObjectTypeIndex", this.index)
				};

            var transaction = database.CreateTransaction();
            try
            {
                var sqlCommand = database.CreateSqlCommand(sqlText.ToString(), parameters);
                database.ExecuteNonQuery(transaction, sqlCommand);
                transaction.Commit();

                // The dirty flag is cleared only after the commit succeeds, so a failed update
                // leaves the instance dirty for another try.
                this.IsDirty = false;
            }
            catch (Exception exception)
            {
                transaction.Rollback();
                throw new InvalidOperationException("Failed to update the object type.", exception);
            }
            finally
            {
                transaction.Dispose();
            }
        }
    }
}
