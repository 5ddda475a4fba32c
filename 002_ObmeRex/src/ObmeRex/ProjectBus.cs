/*
 * Passes project operations, including project lists, saving, SPIR counts, project numbers and
 * company logos, through to one ProjectData and one UniqueID. The static constructor creates both,
 * and every ProjectBus instance shares them. Most methods only forward their arguments.
 * SaveProjects, SpirCount and GetCompanyLogoPath add their own checks or file handling.
 */
using System;
using System.IO;
using Espir_Data;
using Espir_Properties;
using System.Data;
using System.Collections.Generic;

namespace ObmeRex
{

    public class ProjectBus
    {
        /// <summary>
        /// Static, so all instances share the same data-access object.
        /// </summary>
        private static ProjectData projectData;
        private static UniqueID uniqueID;
        
        static ProjectBus()
        {
            projectData = new ProjectData();
            uniqueID = new UniqueID();
        }

        /// <summary>
        /// Returns a ProjectList for the given regioncode.
        /// </summary>
        /// <param name="regioncode">Nullable long parameter for the regioncode.</param>
        /// <returns>Returns a projectList or null if no projects were found.</returns>
        public ProjectList getProject(Nullable<long> regioncode)
        {
            return projectData.GetProject(regioncode);
        }

        public Project GetProjectByCode(string projectCode)
        {
            return projectData.GetProjectByCode(projectCode);
        }

        public IEnumerable<Project> GetAllProjects()
        {
            return projectData.GetAllProjects();
        }

        public void Save(Project myProject)
        {
            projectData.Save(myProject);
        }

        public DataSet getdsProjects(Nullable<long> regioncode)
        {
            return projectData.getdsProjects(regioncode);
        }

        public void SaveProjects(DataSet ds)
        {
            // Only the changed rows, from GetChanges, are passed on. A DataSet with no changes
            // causes no save call at all.
            if (ds.HasChanges())
            {
                DataSet dtChanged = ds.GetChanges();
                bool anyErrors = dtChanged.HasErrors;
                projectData.SaveProjects(dtChanged);
            }
        }

        public long SpirCount(string projectcode)
        {

            // An empty code returns the sentinel 99999 without querying. A null code is not equal
            // to string.Empty, so it is passed through to ProjectData.
            if (projectcode != string.Empty)
                return projectData.SpirCount(projectcode);

            return 99999;
        }

        public string GetProjectNumber()
        {
            return uniqueID.GetProjectNumber();
        }

        public void SaveCompanyLogoToDatabase(string fileType, byte[] companyLogo, string projectCode)
        {
            projectData.SaveCompanyLogo(fileType, companyLogo, projectCode);
        }

        public void SaveCompanyLogoToDatabase(string fileType, byte[] companyLogo)
        {
            projectData.SaveCompanyLogo(fileType, companyLogo);
        }

        public byte[] GetCompanyLogo(string projectCode)
        {
            return projectData.GetCompanyLogo(projectCode);
        }

        public string GetCompanyLogoType(string projectCode)
        {
            return projectData.GetCompanyLogoType(projectCode);
        }

        /// <summary>
        /// When no logo bytes are stored, the stored logo-type value is treated as a file path and
        /// returned only if that file exists, otherwise "" is returned. When bytes are stored, they
        /// are written to a new temp file. For example, type "png" gives the temp folder plus a
        /// unique "logo_" name plus ".png".
        /// </summary>
        public string GetCompanyLogoPath(string projectCode)
        {
            string path = string.Empty;

            byte[] companyLogo = GetCompanyLogo(projectCode);
            if (companyLogo == null || companyLogo.Length == 0)
            {
                path = GetCompanyLogoType(projectCode);

                if (!File.Exists(path))
                    return string.Empty;
            }
            else
            {
                path = Path.GetTempPath() + ESPIR_Utility.GenerateUniqueFileName("logo_") + "." + GetCompanyLogoType(projectCode);
                SaveCompanyLogoToDisk(path, companyLogo, projectCode);

            }

            return path;
        }

        public void SaveCompanyLogoToDisk(string path, byte[] companyLogo, string projectCode)
        {
            // An existing file at the path is never overwritten, and empty or null logo data
            // writes nothing.
            if (!File.Exists(path) && companyLogo != null && companyLogo.Length > 0)
            {
                FileStream strImg = new FileStream(path, FileMode.Create, FileAccess.ReadWrite);
                strImg.Write(companyLogo, 0, companyLogo.Length);
                strImg.Close();
                strImg.Dispose();
            }
        }

        public void DeleteCompanyLogo(string projectCode)
        {
            projectData.DeleteCompanyLogo(projectCode);
        }

        public void DeleteCompanyLogo()
        {
            projectData.DeleteCompanyLogo();
        }

        /// <summary>
        /// If GetProjectByCode returns null for the SPIR's project code, reading ProjectName throws
        /// NullReferenceException.
        /// </summary>
        public string GetProjectNameOfSpir(Spir spir)
        {
            string projectCode = spir.ProjectCode;
            Project myProject = this.GetProjectByCode(projectCode);

            return myProject.ProjectName;
        }

    }
}
