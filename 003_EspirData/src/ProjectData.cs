/*
 * Reads and writes rows of the PROJECT table through one Database object that the static
 * constructor fetches for the whole type. The reader-based queries select the same 19 columns so
 * that FillDataRecord can map each row into a Project. getdsProjects instead returns a DataSet
 * with the region name joined in, and SaveProjects writes such a DataSet back. Save inserts or
 * updates a single project depending on IsNew, and UpdateRangeCounter changes the counter only
 * while it still holds the value the caller last saw. The logo methods keep the CompanyLogo blob
 * and its file type in Logo side by side.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Drawing;
using System.IO;
using System.Text;
using Espir_Properties;
using System.Windows.Forms;

namespace Espir_Data
{
    public class ProjectData
    {
        #region Local variable

        private static Database database;

        #endregion Local variable

        #region Functions

        /// <summary>
        /// Runs once before ProjectData is first used; GetInstance fills the static field by
        /// reference, and every instance then shares that one Database.
        /// </summary>
        static ProjectData()
        {
            Database.GetInstance(ref database);
        }

        /// <summary>
        /// Creates Project from database record
        /// </summary>
        /// <param name="reader"></param>
        /// <returns></returns>
        public static Project FillDataRecord(IDataRecord reader)
        {
            if (reader == null)
            {
                throw new ArgumentNullException("reader");
            }

            // Each column is found by name with GetOrdinal, which throws if the reader lacks it,
            // so any query passed here must select all 19 columns, MergeScopeCode included. A NULL
            // column is skipped and leaves the Project's own default for that property.
            Project myProject = new Project();

            int ordProjectCode = reader.GetOrdinal("Projectcode");
            if (!reader.IsDBNull(ordProjectCode))
                myProject.ProjectCode = reader.GetString(ordProjectCode);

            int ordOperating = reader.GetOrdinal("Operating");
            if (!reader.IsDBNull(ordOperating))
                myProject.Operating = reader.GetString(ordOperating);

            int ordPlant = reader.GetOrdinal("Plant");
            if (!reader.IsDBNull(ordPlant))
                myProject.Plant = reader.GetString(ordPlant);

            int ordPlantNo = reader.GetOrdinal("PlantNo");
            if (!reader.IsDBNull(ordPlantNo))
                myProject.PlantNo = reader.GetString(ordPlantNo);

            int ordProjectName = reader.GetOrdinal("ProjectName");
            if (!reader.IsDBNull(ordProjectName))
                myProject.ProjectName = reader.GetString(ordProjectName);

            int ordPasswordProj = reader.GetOrdinal("PasswordProj");
            if (!reader.IsDBNull(ordPasswordProj))
                myProject.PasswordProj = reader.GetString(ordPasswordProj);

            // The typed getters need the provider type to match: Budget must come back as a
            // double, the three flags as booleans, and the heights and RegionCode as Int32; a
            // mismatch throws instead of converting.
            int ordBudget = reader.GetOrdinal("Budget");
            if (!reader.IsDBNull(ordBudget))
                myProject.budget = reader.GetDouble(ordBudget);

            int ordLastOpened = reader.GetOrdinal("LastOpened");
            if (!reader.IsDBNull(ordLastOpened))
                myProject.LastOpened = reader.GetDateTime(ordLastOpened);

            int ordLogo = reader.GetOrdinal("Logo");
            if (!reader.IsDBNull(ordLogo))
                myProject.Logo = reader.GetString(ordLogo);

            int ordAbbrevname = reader.GetOrdinal("AbbrevName");
            if (!reader.IsDBNull(ordAbbrevname))
                myProject.Abbrevname = reader.GetBoolean(ordAbbrevname);

            int ordUcasedescr = reader.GetOrdinal("UCaseDescr");
            if (!reader.IsDBNull(ordUcasedescr))
                myProject.Ucasedescr = reader.GetBoolean(ordUcasedescr);

            int ordPreview = reader.GetOrdinal("Preview");
            if (!reader.IsDBNull(ordPreview))
                myProject.Preview = reader.GetBoolean(ordPreview);

            int ordAbbheight = reader.GetOrdinal("AbbHeight");
            if (!reader.IsDBNull(ordAbbheight))
                myProject.Abbheight = reader.GetInt32(ordAbbheight);

            int ordObjheight = reader.GetOrdinal("ObjHeight");
            if (!reader.IsDBNull(ordObjheight))
                myProject.Objheight = reader.GetInt32(ordObjheight);

            int ordRegionCode = reader.GetOrdinal("RegionCode");
            if (!reader.IsDBNull(ordRegionCode))
                myProject.RegionCode = reader.GetInt32(ordRegionCode);

            int ordRangeCounter = reader.GetOrdinal("RangeCounter");
            if (!reader.IsDBNull(ordRangeCounter))
                myProject.RangeCounter = reader.GetString(ordRangeCounter);

            int ordERange = reader.GetOrdinal("ERange");
            if (!reader.IsDBNull(ordERange))
                myProject.ERange = reader.GetString(ordERange);

            int ordSRange = reader.GetOrdinal("SRange");
            if (!reader.IsDBNull(ordSRange))
                myProject.SRange = reader.GetString(ordSRange);

            // The stored integer is cast to MergedSharingScope without a range check, so a value
            // that no enum member defines is kept as it is.
            int ordMergeSharingScope = reader.GetOrdinal("MergeScopeCode");
            if(!reader.IsDBNull(ordMergeSharingScope)) myProject.MergeScope = (MergedSharingScope)reader.GetInt32(ordMergeSharingScope);

            return myProject;
        }

        /// <summary>
        /// Gets the Project based on the uniue Primary key Project Code .
        /// </summary>
        /// <param name="projectCode">The project code.</param>
        /// <returns></returns>
        public Project GetProjectByCode(string projectCode)
        {
            // Stays null when no row matches; if several rows matched, only the first would be
            // read.
            Project myProject = null;
            StringBuilder queryProject = new StringBuilder();
            // The select names exactly the 19 columns that FillDataRecord maps.
            queryProject.Append("SELECT Projectcode, Operating, Plant, PlantNo, ProjectName, ");
            queryProject.Append("PasswordProj, Budget, LastOpened, Logo, AbbrevName, UCaseDescr, ");
            queryProject.Append("Preview, AbbHeight, ObjHeight, RegionCode, RangeCounter, ERange, SRange, MergeScopeCode FROM PROJECT WHERE Projectcode = @ProjectCode");

            // A null code is sent as an empty string, so it matches only a project whose code is
            // empty.
            DbParameter[] dbParameters = { database.CreateParameter("@ProjectCode", projectCode ?? string.Empty) };
            DbCommand cmdGetProjects = database.CreateSqlCommand(queryProject.ToString(), dbParameters);
            using (DbDataReader reader = database.ExecuteReader(cmdGetProjects))
            {
                if (reader.HasRows)
                {
                    reader.Read();
                    myProject = FillDataRecord(reader);
                }
                database.CloseAndDispose(reader);
            }

            return myProject;
        }

        /// <summary>
        /// Gets the project by project name and RegionCode .
        /// </summary>
        /// <param name="regioncode">Region code.</param>
        /// <returns></returns>
        public ProjectList GetProject(long? regioncode)
        {
            ProjectList myProjectList = new ProjectList();
            // With no region given, every project is returned except the row whose code is the
            // literal '@@@@', which both branches exclude.
            if (regioncode == null)
            {
                StringBuilder queryProject = new StringBuilder();
                queryProject.Append("SELECT Projectcode, Operating, Plant, PlantNo, ProjectName, PasswordProj, Budget, LastOpened, Logo, AbbrevName, UCaseDescr, Preview, AbbHeight, ObjHeight, RegionCode, RangeCounter, ERange, SRange, MergeScopeCode FROM PROJECT WHERE NOT Projectcode = '@@@@'");

                DbCommand getProjectByRegionCodeCmd = database.CreateSqlCommand(queryProject.ToString());
                using (DbDataReader reader = database.ExecuteReader(getProjectByRegionCodeCmd))
                {
                    if (reader.HasRows)
                    {
                        // Each Read advances one row and FillDataRecord builds a new Project from
                        // it; with no ORDER BY, the list follows whatever order the database
                        // returns.
                        while (reader.Read())
                        {
                            myProjectList.Add(FillDataRecord(reader));
                        }
                    }
                    database.CloseAndDispose(reader);
                }
            }
            else
            {
                string queryProject = "SELECT Projectcode, Operating, Plant, PlantNo, ProjectName, PasswordProj, Budget, LastOpened, Logo, AbbrevName, UCaseDescr, Preview, AbbHeight, ObjHeight, RegionCode, RangeCounter, ERange, SRange, MergeScopeCode FROM PROJECT WHERE RegionCode = @RegCode AND NOT Projectcode='@@@@'";

                // The long region code is narrowed to int before it becomes the parameter.
                DbParameter paraRegCode = database.CreateParameter("@RegCode", (int)regioncode);
                DbCommand getProjectByRegionCodeCmd = database.CreateSqlCommand(queryProject, paraRegCode);
                using (DbDataReader reader = database.ExecuteReader(getProjectByRegionCodeCmd))
                {
                    if (reader.HasRows)
                    {
                        while (reader.Read())
                        {
                            myProjectList.Add(FillDataRecord(reader));
                        }
                    }
                    database.CloseAndDispose(reader);
                }
            }

            return myProjectList;
        }

        /// <summary>
        /// Save Project.
        /// </summary>
        /// <param name="myProject"></param>
        public void Save(Project myProject)
        {
            string insertProject;
            // IsNew picks INSERT or UPDATE, and both statements share the parameter set built
            // below. Neither writes RangeCounter or MergeScopeCode, so an update keeps their
            // stored values and an insert does not set them.
            if (myProject.IsNew)
            {
                insertProject = "INSERT INTO PROJECT (OPERATING, PLANT, PLANTNO, PROJECTNAME, PASSWORDPROJ, BUDGET, LASTOPENED, LOGO, ABBREVNAME, UCASEDESCR, PREVIEW, ABBHEIGHT, OBJHEIGHT, SRange, ERange, PROJECTCODE, RegionCode) VALUES (@OPERATING, @PLANT, @PLANTNO, @PROJECTNAME, @PASSWORDPROJ, @BUDGET, @LASTOPENED, @LOGO, @ABBREVNAME, @UCASEDESCR, @PREVIEW, @ABBHEIGHT, @OBJHEIGHT, @SRange, @ERange, @PROJECTCODE, @RegCode)";
            }
            else
            {
                // The update matches on both project code and region code, so it cannot move a
                // project to another region. If the stored region differs, no row changes, and
                // since the affected-row count is discarded, no error is raised.
                insertProject = "UPDATE PROJECT SET OPERATING = @OPERATING, PLANT = @PLANT, PLANTNO = @PLANTNO, PROJECTNAME = @PROJECTNAME, PASSWORDPROJ = @PASSWORDPROJ, BUDGET = @BUDGET, LASTOPENED = @LASTOPENED, LOGO = @LOGO, ABBREVNAME = @ABBREVNAME, UCASEDESCR = @UCASEDESCR, PREVIEW = @PREVIEW, ABBHEIGHT = @ABBHEIGHT, OBJHEIGHT = @OBJHEIGHT, SRange = @SRange, ERange = @ERange WHERE PROJECTCODE = @PROJECTCODE AND RegionCode = @RegCode";
            }

            // The three flags are sent as integers through Convert.ToInt32, so for example Preview
            // true goes to the database as 1 and false as 0.
            DbParameter[] parameters = 
				{
					database.CreateParameter("@OPERATING", myProject.Operating),
					database.CreateParameter("@PLANT", myProject.Plant),
					database.CreateParameter("@PLANTNO", myProject.PlantNo),
					database.CreateParameter("@PROJECTNAME", myProject.ProjectName),
					database.CreateParameter("@PASSWORDPROJ", myProject.PasswordProj),
					database.CreateParameter("@BUDGET", myProject.budget),
					database.CreateParameter("@LASTOPENED", myProject.LastOpened),
					database.CreateParameter("@LOGO", myProject.Logo),
					database.CreateParameter("@ABBREVNAME", Convert.ToInt32(myProject.Abbrevname)),
					database.CreateParameter("@UCASEDESCR", Convert.ToInt32(myProject.Ucasedescr)),
					database.CreateParameter("@PREVIEW", Convert.ToInt32(myProject.Preview)),
					database.CreateParameter("@ABBHEIGHT", myProject.Abbheight),
					database.CreateParameter("@OBJHEIGHT", myProject.Objheight),
	                database.CreateParameter("@SRange", myProject.SRange),
                    database.CreateParameter("@ERange", myProject.ERange),
					database.CreateParameter("@PROJECTCODE", myProject.ProjectCode),
					database.CreateParameter("@RegCode", myProject.RegionCode)
				};

            try
            {
                DbCommand cmdSaveProject = database.CreateSqlCommand(insertProject, parameters);
                database.ExecuteNonQuery(cmdSaveProject);
            }
            catch 
            {
                throw;
            }
        }

        /// <summary>
        /// Gets  all project   data .
        /// </summary>
        /// <param name="regioncode">Region code.</param>
        /// <returns></returns>
        public DataSet getdsProjects(long? regioncode)
        {

            StringBuilder queryProject = new StringBuilder();
           
            // A null region uses LEFT JOIN, so projects whose RegionCode has no Region row still
            // appear, with a null Regionname. A given region uses INNER JOIN and filters on it.
            // Both selects add the Addition column, which FillDataRecord does not read.
            if (regioncode == null)
            {
                    queryProject.Append("SELECT Projectcode, Operating, Plant, PlantNo, ProjectName, ");
                    queryProject.Append("PasswordProj, Budget, LastOpened, Logo, AbbrevName, UCaseDescr, ");
                    queryProject.Append("Preview, AbbHeight, ObjHeight, Srange, Erange, Addition, MergeScopeCode, ");
                    queryProject.Append("Project.RegionCode, Region.Regionname FROM Project LEFT JOIN Region ON ");
                    queryProject.Append("Project.RegionCode = Region.RegionCode WHERE NOT PROJECTCODE = '@@@@'  ");                    
                    DbCommand cmdGetProjects = database.CreateSqlCommand(queryProject.ToString());
                    return (database.ExecuteDataSet(cmdGetProjects));
                    
            }
            else
            {
                    queryProject.Append("SELECT Projectcode, Operating, Plant, PlantNo, ProjectName, ");
                    queryProject.Append("PasswordProj, Budget, LastOpened, Logo, AbbrevName, UCaseDescr, ");
                    queryProject.Append("Preview, AbbHeight, ObjHeight, Srange, Erange, Addition, MergeScopeCode, ");
                    queryProject.Append("Project.RegionCode, Region.Regionname FROM Project INNER JOIN Region ON ");
                    queryProject.Append("Project.RegionCode = Region.RegionCode WHERE Project.RegionCode=@REGCODE AND NOT PROJECTCODE = '@@@@'");

                    // Unlike GetProject, the long? value is passed as it is, without narrowing to
                    // int.
                    DbParameter paraRegCode = database.CreateParameter("@REGCODE", regioncode);
                    DbCommand getProjectByRegionCodeCmd = database.CreateSqlCommand(queryProject.ToString(), paraRegCode);
                    return (database.ExecuteDataSet(getProjectByRegionCodeCmd));
            }
           
        }

        /// <summary>
        /// Updates the dataset to database.
        /// </summary>
        /// <param name="ds">The dataset to be saved to database.</param>
        /// <returns>No of rows that was updated in the database.</returns>
        public int SaveProjects(DataSet ds)
        {
            // The select names the Project columns of getdsProjects without the joined Regionname.
            // The first table's name is passed so that UpdateDataSet works on that table, and the
            // count UpdateDataSet returns is passed back unchanged.
            string selectproject = "SELECT Projectcode, Operating, Plant, PlantNo, ProjectName, PasswordProj, Budget, LastOpened, Logo, AbbrevName, UCaseDescr, Preview, AbbHeight, ObjHeight, Srange, Erange, Addition, MergeScopeCode, RegionCode FROM Project";
            return database.UpdateDataSet(ds, database.CreateSqlCommand(selectproject), ds.Tables[0].TableName);
        }

        /// <summary>
        /// Update current counter value
        /// </summary>
        /// <param name="counter">new counter value</param>
        /// <param name="projectCode">project code</param>
        /// <param name="oldCounter">existing counter for reference(to prevent concurrency)</param>
        /// <returns>true if updated</returns>
        public bool UpdateRangeCounter(string counter, string projectCode, string oldCounter)
        {
            // The old value in the WHERE clause makes this a compare-and-set. If the stored
            // counter is "0005" and two callers both read it, the first to send oldCounter "0005"
            // with counter "0006" changes the row. The second then finds no matching row and gets
            // false. An unknown project code also gives false.
            string updatecounter = "UPDATE PROJECT SET rangecounter = @rangecounter WHERE projectcode = @projectcode AND rangecounter = @oldCounter";

            DbParameter[] dbParameters = { database.CreateParameter("@rangecounter", counter),
                                           database.CreateParameter("@projectcode", projectCode),
                                           database.CreateParameter("@oldCounter",oldCounter)
            };

            DbCommand cmdCountUpdate = database.CreateSqlCommand(updatecounter, dbParameters);
            int intRows = database.ExecuteNonQuery(cmdCountUpdate);
            if (intRows == 0)
                return false;

            return true;
        }

        public long SpirCount(string projectcode)
        {
            long i = 0;
            string sql = "SELECT count(*) FROM Spir where ProjectCode = @PROJCODE";

            DbParameter[] dbParameters = { database.CreateParameter("@PROJCODE", projectcode) };

            DbCommand dbCommand = database.CreateSqlCommand(sql, dbParameters);
            using (DbDataReader reader = database.ExecuteReader(dbCommand))
            {
                // count(*) yields a single row, and Convert.ToInt64 accepts whichever numeric type
                // the provider returns for it; i stays 0 if no row is read.
                if (reader.Read())
                    i = Convert.ToInt64(reader[0]);
                database.CloseAndDispose(reader);
            }
            return i;
        }

        /// <summary>
        /// Gets list of project codes for the given project name .
        /// </summary>
        /// <param name="projectname">Project name.</param>
        /// <returns>Project code</returns>
        public ArrayList GetProjectCodes(string projectname)
        {
            // Several projects may share one name, so every matching code is collected; an unknown
            // name gives an empty list.
            ArrayList projectcodes = new ArrayList();
            string sql = "Select PROJECTCODE FROM Project Where PROJECTNAME=@PROJECTNAME";
            DbParameter[] dbParameters = { database.CreateParameter("@PROJECTNAME", projectname) };
            using (DbDataReader reader = database.ExecuteReader(database.CreateSqlCommand(sql, dbParameters)))
            {
                if (reader.HasRows)
                {
                    while (reader.Read())
                    {
                        // Convert.ToString turns a NULL code into an empty string rather than
                        // throwing.
                        projectcodes.Add(Convert.ToString(reader[0]));
                    }
                }
                database.CloseAndDispose(reader);
            }
            return projectcodes;
        }

        /// <summary>
        /// <para>Saves the Company logo for the given Project code</para>
        /// </summary>
        /// <param name="fileType">Type of the file (Effective with BMP,GIF,PNG only)</param>
        /// <param name="companyLogo">Company logo (byte[])</param>
        /// <param name="projectCode">Project Code</param>
        public void SaveCompanyLogo(string fileType, byte[] companyLogo, string projectCode)
        {
            // Blob and file type are written in one statement, so the two stay paired for that
            // project.
            string sql = "UPDATE PROJECT SET companyLogo = @companyLogo, logo = @fileType WHERE projectcode = @projectCode";

            DbParameter[] dbParameters = { database.CreateParameter("@companyLogo",companyLogo),
                                           database.CreateParameter("@fileType" , fileType),
                                           database.CreateParameter("@projectCode", projectCode)
            };

            database.ExecuteNonQuery(database.CreateSqlCommand(sql, dbParameters));
        }

        /// <summary>
        /// <para>Saves the Company logo for the current Project. Future changes that will allow changing the Project the must be changed in the query</para>
        /// </summary>
        /// <param name="fileType">Type of the file (Effective with BMP,GIF,PNG only)</param>
        /// <param name="companyLogo">Company logo (byte[])</param>
        public void SaveCompanyLogo(string fileType, byte[] companyLogo)
        {
            // With no WHERE clause, this overwrites the logo and type on every row of PROJECT, the
            // '@@@@' row included.
            string sql = "UPDATE PROJECT SET companyLogo = @companyLogo, logo = @fileType";

            DbParameter[] dbParameters = { database.CreateParameter("@companyLogo", companyLogo),
                                           database.CreateParameter("@fileType" , fileType)
            };

            database.ExecuteNonQuery(database.CreateSqlCommand(sql, dbParameters));
        }

        // The name of the table and the names of the columns are hard coded. Maintain this
        // in a proper way only after more tables have a BLOB requirement.
        /// <summary>
        /// <para>Gets the Company Logo or the Project for the requested project code </para>
        /// </summary>
        /// <param name="projectCode">Project Code</param>
        /// <returns>Company logo</returns>
        public byte[] GetCompanyLogo(string projectCode)
        {
            byte[] logo = null;
            string sql = "SELECT logo, CompanyLogo FROM Project WHERE ProjectCode = @ProjectCode";

            // projectCode.ToString() throws NullReferenceException on a null code before any query
            // runs.
            DbParameter[] dbParameters = {  
                                                database.CreateParameter("@ProjectCode", projectCode.ToString()),
                                         };

            using (DbDataReader reader = database.ExecuteReader(database.CreateSqlCommand(sql, dbParameters)))
            {
                // Column 1 is the blob; a missing row or a NULL blob leaves logo null. Column 0 is
                // selected but not read here.
                if (reader.HasRows && reader.Read() && reader.GetValue(1).GetType() != typeof(System.DBNull))
                {
                    System.IO.MemoryStream memoryStream = new System.IO.MemoryStream();
                    long startPoint = 0;
                    byte[] chunk = new byte[100];
                    long returnedBytes;
                    // The blob is copied in 100-byte pieces until a call returns fewer than 100. A
                    // 250-byte logo reads 100, 100, then 50 and stops, while a 200-byte logo needs
                    // a third call that returns 0 bytes. An empty blob, as written by
                    // DeleteCompanyLogo, yields a zero-length array, not null.
                    do
                    {
                        chunk = new byte[100];
                        returnedBytes = reader.GetBytes(1, startPoint, chunk, 0, 100);
                        memoryStream.Write(chunk, 0, (int)returnedBytes);
                        startPoint += returnedBytes;
                    } while (returnedBytes == 100);
                    logo = memoryStream.ToArray();
                    memoryStream.Dispose();
                }
                database.CloseAndDispose(reader);
            }
            return logo;
        }

        /// <summary>
        /// Gets the project company logo type.
        /// </summary>
        /// <param name="projectCode">The project code.</param>
        /// <returns></returns>
        public string GetCompanyLogoType(string projectCode)
        {
            string logoType = string.Empty;
            string sql = "SELECT logo FROM Project WHERE ProjectCode = @ProjectCode";

            DbParameter[] dbParameters = {  
                                                database.CreateParameter("@ProjectCode", projectCode.ToString()),
                                         };

            using (DbDataReader reader = database.ExecuteReader(database.CreateSqlCommand(sql, dbParameters)))
            {
                // The empty string is returned both when the project is not found and when Logo is
                // NULL.
                if (reader.HasRows && reader.Read() )
                {
                    if (!(reader.IsDBNull(0)))
                        logoType = reader.GetString(0);
                    
                }
            }
            return logoType;
        }

        //Empties the CompanyLogo Field for the Project title mentioned.
        /// <summary>
        /// <para>Deletes the Company Logo for the Project title mentioned </para>
        /// </summary>
        /// <param name="projectCode">Project Code</param>
        public void DeleteCompanyLogo(string projectCode)
        {
            // An empty array and an empty type are written instead of NULL. Afterwards
            // GetCompanyLogo returns a zero-length array and GetCompanyLogoType returns an empty
            // string.
            byte[] emptyBytes = new byte[0];
            SaveCompanyLogo(string.Empty, emptyBytes, projectCode);
        }

        //Empties the current Project's CompanyLogo Field
        /// <summary>
        /// <para>Deletes the Company Logo for the current project. Future developers MUST be making the query independant of the Project.</para>
        /// </summary>
        public void DeleteCompanyLogo()
        {
            // This goes through the overload that takes no project code, so the logo is cleared on
            // every project row.
            byte[] emptyBytes = new byte[0];
            SaveCompanyLogo(string.Empty, emptyBytes);
        }

        /// <summary>
        ///  Gets all projects in the database
        /// </summary>
        /// <returns></returns>
        public IEnumerable<Project> GetAllProjects()
        {
            // There is no '@@@@' filter here, unlike GetProject, so that row is included when
            // present.
            List<Project> projects = new List<Project>();
            StringBuilder sql = new StringBuilder();
            sql.Append("SELECT Projectcode, Operating, Plant, PlantNo, ProjectName, ");
            sql.Append("PasswordProj, Budget, LastOpened, Logo, AbbrevName, UCaseDescr, ");
            sql.Append("Preview, AbbHeight, ObjHeight, RegionCode, RangeCounter, ERange, SRange, MergeScopeCode FROM PROJECT");

            DbCommand cmdGetProjects = database.CreateSqlCommand(sql.ToString());
            using (DbDataReader reader = database.ExecuteReader(cmdGetProjects))
            {
                if (reader.HasRows)
                {
                    while (reader.Read())
                    {
                        projects.Add(FillDataRecord(reader));
                    }
                }
                database.CloseAndDispose(reader);
            }

            return projects;
        }

        #endregion Functions
    }
}
