/*
 * Hands out database connections from a provider factory, keeps at most one idle connection for
 * reuse, and tracks which connections are still tied to a transaction or an open data reader.
 * GetConnection takes the idle connection or opens a new one. Each Return method finds the record
 * that owns the connection, drops it and passes the connection to ReturnConnection, which either
 * keeps it idle or disposes it. Each connection GetConnection creates is recorded with its
 * creation time, and its Disposed event removes that record. A one-minute timer disposes
 * connections queued as too old, then queues any that have reached thirty minutes. Each list is
 * locked on the list object itself.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Diagnostics;
using System.Text;
using System.Timers;
using System.Transactions;

namespace Espir_Data {
  internal class DbManager {
    /// <summary>
    /// Links a connection to the local transaction BeginTransaction started on it, so
    /// ReturnTransaction(DbTransaction) can find the connection by reference.
    /// </summary>
    private struct DbBegunTransaction {
      public DbConnection DbConnection;
      public DbTransaction DbTransaction;
    }

    /// <summary>
    /// Creation time is used for the thirty-minute age checks in GetConnectionDuration,
    /// CleanUpConnectionsLists and ReturnConnection.
    /// </summary>
    private struct DbConnectionLife {
      public DbConnection DbConnection;
      public DateTime CreationTime;
    }

    /// <summary>
    /// Links a connection to a CommittableTransaction; lookups match on the transaction's
    /// LocalIdentifier, not on the reference.
    /// </summary>
    private struct DbEnlistedTransaction {
      public DbConnection DbConnection;
      public CommittableTransaction DbTransaction;
    }

    /// <summary>
    /// While the reader is not closed, ConnIsDone reports its connection as busy.
    /// </summary>
    private struct DbStoredReader {
      public DbConnection DbConnection;
      public DbDataReader DbDataReader;
    }

    /// <summary>
    /// Created by InitializeTransaction and consumed by ReturnTransaction(ITransaction).
    /// </summary>
    private struct InitializedTransaction {
      public DbConnection Connection;
      public Espir_Properties.ITransaction Transaction;
    }

    /// <summary>
    /// ReturnConnection disposes a returned connection once one idle connection is already waiting,
    /// so at most one is kept for reuse.
    /// </summary>
    private const int MaxPoolSize = 1;
    /// <summary>
    /// Wait stalls new connection creation while more than this many connections are tracked.
    /// </summary>
    private const int MaxNrLifeConnections = 20;

    private readonly DbProviderFactory dbProviderFactory;
    private readonly string dbConnectionString;
    private readonly bool isApplicationRole;
    /// <summary>
    /// Idle, open connections ready to be handed out by GetConnection.
    /// </summary>
    private readonly List<DbConnection> connectionsList;
    /// <summary>
    /// One entry per connection created by GetConnection; ConnectionDisposed and
    /// CleanConnectionPools remove entries.
    /// </summary>
    private readonly List<DbConnectionLife> connectionLifeList;
    private readonly List<DbEnlistedTransaction> enlistedTransactionsList;
    private readonly List<DbBegunTransaction> begunTransactionsList;
    private readonly List<InitializedTransaction> initializedTransactions;
    private readonly List<DbStoredReader> storedReaderList;
    /// <summary>
    /// Filled by CleanUpConnectionsLists with expired connections; DeleteConnectionsEvent disposes
    /// them on the next tick.
    /// </summary>
    private readonly List<DbConnection> deletableConnectionsList;
    /// <summary>
    /// Interval of 60000 ms, so cleanup runs once a minute.
    /// </summary>
    private readonly Timer timerDeleteConnections = new Timer(60000);
    private readonly TimeSpan maxLifetime = new TimeSpan(0, 30, 0);
    /// <summary>
    /// Starts at construction time and only moves earlier, so ReturnConnection's age checks begin
    /// thirty minutes after construction.
    /// </summary>
    private DateTime oldestConnectionCreation = DateTime.Now;

    /// <summary>
    /// The cleanup timer starts as soon as the manager is built.
    /// </summary>
    public DbManager(DbProviderFactory dbProviderFactory, string dbConnectionString, bool isApplicationRole) {
      this.dbProviderFactory = dbProviderFactory;
      this.dbConnectionString = dbConnectionString;
      this.isApplicationRole = isApplicationRole;

      connectionsList = new List<DbConnection>();
      connectionLifeList = new List<DbConnectionLife>();
      enlistedTransactionsList = new List<DbEnlistedTransaction>();
      storedReaderList = new List<DbStoredReader>();
      begunTransactionsList = new List<DbBegunTransaction>();
      deletableConnectionsList = new List<DbConnection>();
      initializedTransactions = new List<InitializedTransaction>();

      timerDeleteConnections.Elapsed += DeleteConnectionsEvent;
      timerDeleteConnections.Enabled = true;
    }

    /// <summary>
    /// Counts of the tracked lists; each reads Count without taking the list's lock.
    /// </summary>
    public int NrConnections {
      get {
        if (connectionsList == null) return 0;
        return connectionsList.Count;
      }
    }
    public int NrLifeConnections {
      get {
        if (connectionLifeList == null) return 0;
        return connectionLifeList.Count;
      }
    }
    public int NrEnlistedTransactions {
      get {
        if (enlistedTransactionsList == null) return 0;
        return enlistedTransactionsList.Count;
      }
    }
    public int NrInitializedTransactions {
      get {
        if (initializedTransactions == null) return 0;
        return initializedTransactions.Count;
      }
    }
    public int NrBegunTransactions {
      get {
        if (begunTransactionsList == null) return 0;
        return begunTransactionsList.Count;
      }
    }
    public int NrStoredDbReaders {
      get {
        if (storedReaderList == null) return 0;
        return storedReaderList.Count;
      }
    }

    /// <summary>
    /// Takes the single idle connection if there is one, or else opens a new one. The new
    /// connection is tracked in the life list before Open, and is disposed (which untracks it) when setup throws.
    /// </summary>
    public DbConnection GetConnection() {
      DbConnection conn = null;
      try {
        // With MaxPoolSize 1 the idle list holds at most one connection, so the first entry is the
        // only candidate.
        lock (connectionsList)
          if (connectionsList.Count > 0) {
            conn = connectionsList[0];
            connectionsList.Remove(conn);
          }
        if (conn == null) {
          // May spin for up to three seconds before a new connection is made.
          Wait();

          conn = dbProviderFactory.CreateConnection();
          if (conn == null) throw new InvalidOperationException("Failed to create connection.");
          // Disposed removes the connection from tracking; StateChange disposes it once it closes,
          // so closing a connection also untracks it.
          conn.Disposed += ConnectionDisposed;
          conn.StateChange += ConnectionStateChange;
          DbConnectionLife dbLife = new DbConnectionLife {DbConnection = conn, CreationTime = DateTime.Now};
          lock (connectionLifeList) connectionLifeList.Add(dbLife);

          try {
            conn.ConnectionString = dbConnectionString;

            conn.Open();
            if (isApplicationRole) ConnectApplicationRole(conn);
          } catch {
            conn.Dispose();
            throw;
          }
        }
      } catch (System.Data.SqlClient.SqlException exception) {
        ExceptionLogger.LogException(exception);
        StringBuilder msg = new StringBuilder();
        msg.AppendLine("The following error occured while trying to connect to the database: \n");
        msg.AppendLine(exception.Message);
        msg.AppendFormat("\nIf this problem keeps occurring then send the logfile ({0})  to the E-SPIR helpdesk.",
                         TextFileLogger.getLogFile());
        throw new InvalidOperationException(msg.ToString(), exception);
      }
      return conn;
    }

    /// <summary>
    /// This overload checks ConnIsDone: a connection still tied to a transaction or an open reader
    /// is neither pooled nor disposed.
    /// </summary>
    public void ReturnConnection(DbConnection conn) {
      ReturnConnection(conn, false);
    }

    /// <summary>
    /// A null transaction is ignored. Each call enlists a connection and records it;
    /// TransactionCompleted then calls ReturnTransaction, so the connection comes back when the
    /// transaction commits or rolls back.
    /// </summary>
    public void EnlistTransaction(CommittableTransaction trans) {
      if (trans == null) return; // Nothing to do
      DbConnection dbConnection = GetConnection();
      dbConnection.EnlistTransaction(trans);
      trans.TransactionCompleted += TransactionEnlistTransactionCompleted;
      DbEnlistedTransaction dbEnlTran = new DbEnlistedTransaction {DbConnection = dbConnection, DbTransaction = trans};
      lock (enlistedTransactionsList) enlistedTransactionsList.Add(dbEnlTran);
    }

    /// <summary>
    /// The caller frees the connection by passing the returned transaction to
    /// ReturnTransaction(DbTransaction).
    /// </summary>
    public DbTransaction BeginTransaction() {
      DbConnection conn = GetConnection();
      DbTransaction trans = conn.BeginTransaction(System.Data.IsolationLevel.ReadCommitted);
      DbBegunTransaction begunTrans = new DbBegunTransaction {DbConnection = conn, DbTransaction = trans};
      lock (begunTransactionsList) begunTransactionsList.Add(begunTrans);
      return trans;
    }

    /// <summary>
    /// Reuses the connection already enlisted in the same transaction; otherwise returns a plain
    /// connection that is neither enlisted nor recorded.
    /// </summary>
    public DbConnection GetEnlistedConnection(CommittableTransaction dbTrans) {
      DbConnection dbConnection = GetConnectionFromEnlistedTransaction(dbTrans) ?? GetConnection();
      return dbConnection;
    }

    /// <summary>
    /// Scans the enlisted list without locking it and compares by LocalIdentifier.
    /// </summary>
    private DbConnection GetConnectionFromEnlistedTransaction(CommittableTransaction transaction) {
      foreach (DbEnlistedTransaction enlTran in enlistedTransactionsList)
        if (transaction.TransactionInformation.LocalIdentifier == enlTran.DbTransaction.TransactionInformation.
                                                                     LocalIdentifier)
          return enlTran.DbConnection;
      return null;
    }

    /// <summary>
    /// Non-SqlConnection connections are left unchanged. For SQL Server, credentials are read for
    /// the connection, the password is decrypted with the user name, and the role is activated on
    /// the already open connection.
    /// </summary>
    public void ConnectApplicationRole(DbConnection conn) {
      if (!(conn is System.Data.SqlClient.SqlConnection)) {
        return;
      }
      string userName;
      string password;
      SecureLogonData.GetLogonCredentials(conn, out userName, out password);
      password = DOFunctions.DecryptString(password, userName);
      SecureLogonData.ConnectApplicationRole(conn as System.Data.SqlClient.SqlConnection, userName, password);
    }

    /// <summary>
    /// A connection with no life record, for example one already disposed, reports maxLifetime, so
    /// ReturnConnection treats it as expired and disposes it.
    /// </summary>
    public TimeSpan GetConnectionDuration(DbConnection conn) {
      lock (connectionLifeList)
        foreach (DbConnectionLife dbLife in connectionLifeList)
          if (dbLife.DbConnection == conn)
          {
              return DateTime.Now - dbLife.CreationTime;
          }
      return maxLifetime;
    }

    /// <summary>
    /// The first pass queues every connection aged thirty minutes or more and takes it off the idle
    /// list so it cannot be handed out; the second pass removes those from the life list, since the
    /// list cannot change during its own foreach.
    /// </summary>
    public void CleanUpConnectionsLists() {
      lock (connectionLifeList) {
      foreach (DbConnectionLife dbLife in connectionLifeList) {
        if (DateTime.Now - dbLife.CreationTime >= maxLifetime) {
          deletableConnectionsList.Add(dbLife.DbConnection);
          if (connectionsList.Contains(dbLife.DbConnection))
            lock (connectionsList) connectionsList.Remove(dbLife.DbConnection);
        }
      }
      foreach (DbConnection dbConn in deletableConnectionsList) {
        DbConnectionLife conlLife = new DbConnectionLife();
        foreach (DbConnectionLife dbLife in connectionLifeList)
          if (dbLife.DbConnection == dbConn) {
            conlLife = dbLife;
            break;
          }
        // A default DbConnectionLife (null connection, DateTime.MinValue) means no match was
        // found.
        if (!conlLife.Equals(new DbConnectionLife()))
          connectionLifeList.Remove(conlLife);
      }
      } // lock end
    }

    /// <summary>
    /// Disposal on close raises Disposed, which runs ConnectionDisposed and untracks the
    /// connection.
    /// </summary>
    public void ConnectionStateChange(object sender, StateChangeEventArgs e) {
      if (e.CurrentState == ConnectionState.Closed)
        ((DbConnection) sender).Dispose();
    }

    /// <summary>
    /// The sender is the completed System.Transactions transaction, matched by LocalIdentifier.
    /// </summary>
    public void TransactionEnlistTransactionCompleted(object sender, TransactionEventArgs e) {
      ReturnTransaction((Transaction) sender);
    }

    /// <summary>
    /// Connections are copied out and the lists cleared under their locks; disposal happens
    /// afterwards, so ConnectionDisposed finds nothing left to remove.
    /// </summary>
    internal void CleanConnectionPools() {
      List<DbConnection> dbConnections = new List<DbConnection>();
      lock (connectionLifeList) {
        foreach (DbConnectionLife connLife in connectionLifeList)
          dbConnections.Add(connLife.DbConnection);
        connectionLifeList.Clear();
      }
      lock (connectionsList)
        connectionsList.Clear();

      lock (initializedTransactions)
        initializedTransactions.Clear();

      lock (enlistedTransactionsList)
        enlistedTransactionsList.Clear();

      foreach (DbConnection dbConn in dbConnections) {
        dbConn.Dispose();
      }
    }

    /// <summary>
    /// MS Access gets a local ReadCommitted transaction; other databases get a
    /// CommittableTransaction enlisted on the connection. Recording the pair lets
    /// ReturnTransaction(ITransaction) free the connection.
    /// </summary>
    internal Espir_Properties.ITransaction InitializeTransaction(Espir_Properties.IDatabase database) {
      Espir_Properties.ITransaction transaction;
      DbConnection connection = GetConnection();
      if (database.IsMsAccess) {
        transaction = new MsAccessTransaction(connection.BeginTransaction(System.Data.IsolationLevel.ReadCommitted));
      } else {
        CommittableTransaction committableTransaction = new CommittableTransaction();
        connection.EnlistTransaction(committableTransaction);
        transaction = new MsSqlServerTransaction(committableTransaction);
      }

      InitializedTransaction intTran = new InitializedTransaction { Connection = connection, Transaction = transaction };
      lock (initializedTransactions) initializedTransactions.Add(intTran);

      return transaction;
    }

    internal void ReturnTransaction(CommittableTransaction transaction) {
      ReturnTransaction((Transaction) transaction);
    }

    /// <summary>
    /// ReturnConnection skips the ConnIsDone check because the entry still in the list would make
    /// the connection look busy. The entry is removed after the loop because foreach forbids
    /// changing the list.
    /// </summary>
    internal void ReturnTransaction(Transaction transaction) {
      lock (enlistedTransactionsList) {
        DbEnlistedTransaction dbEnlTran = new DbEnlistedTransaction();
        bool foundEnlTran = false;
        foreach (DbEnlistedTransaction enlTran in enlistedTransactionsList) {
          if (transaction.TransactionInformation.LocalIdentifier != enlTran.DbTransaction.TransactionInformation.
                                                                      LocalIdentifier) continue;
          ReturnConnection(enlTran.DbConnection, true);
          dbEnlTran = enlTran;
          foundEnlTran = true;
          break;
        }
        if (foundEnlTran) enlistedTransactionsList.Remove(dbEnlTran);
      } // lock end
    }

    /// <summary>
    /// Matched by reference; the busy check is skipped for the same reason as in the enlisted
    /// overload.
    /// </summary>
    internal void ReturnTransaction(DbTransaction transaction) {
      lock (begunTransactionsList) {
        DbBegunTransaction dbBegTran = new DbBegunTransaction();
        bool foundBegunTransaction = false;
        foreach (DbBegunTransaction begTran in begunTransactionsList) {
          if (transaction != begTran.DbTransaction) continue;
          ReturnConnection(begTran.DbConnection, true);
          dbBegTran = begTran;
          foundBegunTransaction = true;
          break;
        }
        if (foundBegunTransaction) begunTransactionsList.Remove(dbBegTran);
      } // lock end
    }

    /// <summary>
    /// The initialized list is searched first; a match is removed before ReturnConnection so that
    /// ConnIsDone does not count it. Otherwise the wrapped transaction is passed to the matching
    /// overload.
    /// </summary>
    internal void ReturnTransaction(Espir_Properties.ITransaction transaction) {
      lock (initializedTransactions) {
        for (int i = 0; i < initializedTransactions.Count; i++) {
          if (transaction == initializedTransactions[i].Transaction) {
            DbConnection connection = initializedTransactions[i].Connection;
            initializedTransactions.RemoveAt(i);
            ReturnConnection(connection);
            return;
          }
        }
      }
      // if transaction was not enlisted directly with Connection and ReturnConnection then pass it onwards for another ReturnTransaction
      object trans = transaction.GetOriginalTransaction();
      if (trans is DbTransaction) ReturnTransaction(trans as DbTransaction);
      else if (trans is CommittableTransaction) ReturnTransaction(trans as CommittableTransaction);
    }

    /// <summary>
    /// The connection stays busy until ReturnDataReader is called or the reader is closed.
    /// </summary>
    internal void StoreReader(DbConnection conn, DbDataReader reader) {
      DbStoredReader dbReader = new DbStoredReader { DbConnection = conn, DbDataReader = reader };
      lock (storedReaderList) storedReaderList.Add(dbReader);
    }

    /// <summary>
    /// The loop breaks right after Remove, before the enumerator moves again. An unknown reader
    /// leaves conn null, and ReturnConnection then does nothing.
    /// </summary>
    internal void ReturnDataReader(DbDataReader reader) {
      DbConnection conn = null;

      lock (storedReaderList)
      {
        foreach (DbStoredReader dbReader in storedReaderList)
          {
              if (dbReader.DbDataReader != reader) continue;
              conn = dbReader.DbConnection;
              storedReaderList.Remove(dbReader);
              break;
          }
      } // lock end
      ReturnConnection(conn, false);
    }

    /// <summary>
    /// Returns at once when at most 20 connections are tracked and at most one reader is stored.
    /// Otherwise it spins until both limits hold or 3000 ms pass, then continues either way.
    /// </summary>
    private void Wait() {
      if (connectionLifeList.Count <= MaxNrLifeConnections && storedReaderList.Count <= 1)
        return;

      Stopwatch stopWatch = Stopwatch.StartNew();
      while ((connectionLifeList.Count > MaxNrLifeConnections || storedReaderList.Count > 1) && stopWatch.ElapsedMilliseconds < 3000) {}
      long time = stopWatch.ElapsedMilliseconds;
      stopWatch.Stop();
    }

    /// <summary>
    /// A null connection counts as done. A connection is busy if any transaction list refers to it
    /// or an unclosed stored reader uses it.
    /// </summary>
    private bool ConnIsDone(DbConnection connection) {
      if (connection == null) return true;
      if (enlistedTransactionsList.Count > 0)
        lock (enlistedTransactionsList)
          foreach (DbEnlistedTransaction enlTran  in enlistedTransactionsList)
            if (enlTran.DbConnection == connection)
              return false;

      if (begunTransactionsList.Count > 0)
        lock (begunTransactionsList)
          foreach (DbBegunTransaction trans  in begunTransactionsList)
            if (trans.DbConnection == connection)
              return false;

      if (initializedTransactions.Count > 0)
        lock (initializedTransactions)
          foreach (InitializedTransaction trans in initializedTransactions)
            if (trans.Connection == connection)
              return false;

      if (storedReaderList.Count > 0)
        lock (storedReaderList)
          foreach (DbStoredReader reader  in storedReaderList)
            if (reader.DbConnection == connection && !reader.DbDataReader.IsClosed)
              return false;

      return true;
    }

    /// <summary>
    /// Only moves the mark earlier, to the creation time of the oldest tracked connection.
    /// </summary>
    private void SetOldestConnectionCreation() {
      lock (connectionLifeList)
        foreach (DbConnectionLife dbLife in connectionLifeList)
          if (dbLife.CreationTime < oldestConnectionCreation)
            oldestConnectionCreation = dbLife.CreationTime;
    }

    /// <summary>
    /// Runs on a timer thread. It disposes connections queued on an earlier tick and then queues
    /// newly expired ones, so a connection is disposed up to a minute after it is queued.
    /// </summary>
    private void DeleteConnectionsEvent(Object source, ElapsedEventArgs e) {
      foreach (DbConnection dbConn in deletableConnectionsList)
        dbConn.Dispose();
      CleanUpConnectionsLists();
    }

    /// <summary>
    /// Runs for each disposal, including failed setups in GetConnection and closes handled by
    /// ConnectionStateChange.
    /// </summary>
    private void ConnectionDisposed(Object sender, EventArgs e) {
      lock (connectionLifeList)
        foreach (DbConnectionLife dbLife in connectionLifeList)
          if (dbLife.DbConnection == sender) {
            connectionLifeList.Remove(dbLife);
            break;
          }

      lock (connectionsList)
        connectionsList.Remove((DbConnection) sender);
    }

    /// <summary>
    /// Order: ignore null, leave busy connections alone, dispose when the pool is full or the state
    /// is neither Open nor Closed, then apply the age check. Example: empty pool, open connection
    /// 10 minutes old, oldest mark 40 minutes ago; 10 &lt; 30, so it is pooled.
    /// </summary>
    private void ReturnConnection(DbConnection conn, bool ignoreIsDoneCheck) {
      if (conn == null)
        return;
      if(!ignoreIsDoneCheck && !ConnIsDone(conn))
        return;

      // && binds tighter than ||, so the state test is one term, checked independently of the pool
      // size.
      if (connectionsList.Count >= MaxPoolSize || conn.State != ConnectionState.Open && conn.State != ConnectionState.Closed) {
        conn.Dispose();
        return;
      }

      // Until thirty minutes have passed since the oldest mark, connections are pooled without an
      // age lookup.
      if (DateTime.Now - oldestConnectionCreation >= maxLifetime) {
        if (GetConnectionDuration(conn) >= maxLifetime) {
          conn.Dispose();
          return;
        }
        lock (connectionsList) connectionsList.Add(conn);
        SetOldestConnectionCreation();
        return;
      }
      lock (connectionsList) connectionsList.Add(conn);
    }
  } // end class
} // end namespace
