/*
 * Assembles the columns of a SPIR progress-tracking report and loads them. The constructor builds
 * every column up front from a copy of the requested SPIR ids and the shared database. Load then
 * fills each column in list order, so the order of ReportData is the report's column order. Twelve
 * fixed columns come first. After them comes a date and user-name pair for each project user role,
 * once the role list has been adjusted.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using Espir_Properties;

namespace ObmeRex
{
    public class SpirProgressTrackingDataLoader : IDataLoader
    {
        private readonly List<int> spirIds;
        private readonly IDatabase database;

        public SpirProgressTrackingDataLoader(IEspirReportArgument argument)
        {
            if (argument == null || argument.SpirIds == null)
            {
                throw new ArgumentNullException("argument");
            }
            // The columns all share this copy, so later changes to the caller's list do not reach
            // them. Database is not checked here; a null value is rejected by columns such as
            // TotalNumberOfEquipmentInstalledColumn.
            spirIds = new List<int>(argument.SpirIds);
            database = argument.Database;
            ReportData = new List<IEspirColumn>();
            AddColumnsToReport();
        }

        public IList<IEspirColumn> ReportData
        {
            get;
            private set;
        }

        public void Load()
        {
            foreach (var espirColumn in ReportData)
            {
                espirColumn.Load();
            }
        }

        private static void AddArchiveRoleToList(IList<string> userRoleList)
        {
            userRoleList.Add("Archive");
        }

        private static void RemoveSpirCoordinatorFromList(IList<string> userRoleList)
        {
            // Each Remove drops a matching entry and does nothing when the name is absent.
            userRoleList.Remove("SPIR coordinator");
            userRoleList.Remove("SPIR coordinator2");
            userRoleList.Remove("SPIR coordinator3");
        }

        private void AlterUniqueUserRolesInProject(IList<string> userRoleList)
        {
            AddArchiveRoleToList(userRoleList);
            RemoveSpirCoordinatorFromList(userRoleList);
        }

        private void AddColumnsToReport()
        {
            var spBus = new SPBus();
            var baseTablesBus = new BaseTablesBus();
            var spareSpirEquipBus = new SpareSpirEquipBus();
            var spareSupplierBus = new SpareSupplierBus();
            // For example, roles [Engineer, SPIR coordinator] become [Engineer, Archive]. That
            // adds four role columns, for sixteen columns in total.
            var userRoleList = baseTablesBus.GetUniqueUserRolesInProject(ESPIR_Environment.ProjectCode);
            AlterUniqueUserRolesInProject(userRoleList);
            ReportData.Add(new SpirPurchaseOrderColumn(spirIds, database));
            ReportData.Add(new SpirDescriptionColumn(spirIds, database));
            ReportData.Add(new SpirSupplierNameColumn(spirIds, database));
            ReportData.Add(new SpirRevisionNumberColumn(spirIds, database));
            ReportData.Add(new NumberOfEquipmentModelsColumn(spirIds, database));
            ReportData.Add(new TotalNumberOfEquipmentInstalledColumn(spirIds, database));
            ReportData.Add(new NumberOfUniqueSparesColumn(spirIds, database));
            ReportData.Add(new TotalNumberOfSparesInstalledColumn(spirIds, spBus, spareSpirEquipBus));
            ReportData.Add(new TotalCumulativeValueOfSparesInstalledColumn(
                spirIds, spBus, spareSpirEquipBus, spareSupplierBus, baseTablesBus));
            ReportData.Add(new SpirReviewCommentsColumn(spirIds, database));
            ReportData.Add(new RoleOfCurrentSpirHolderColumn(spirIds, database, baseTablesBus));
            ReportData.Add(new UserNameOfCurrentSpirHolderColumn(spirIds, database));
            // Each role adds its two columns in sequence, so date and user-name columns alternate
            // role by role.
            foreach (var userRole in userRoleList)
            {
                ReportData.Add(new LatestDateReceivedIntoRoleColumn(spirIds, database, userRole));
                ReportData.Add(new UserNameOfLatestDateReceivedColumn(spirIds, database, userRole));
            }
        }
    }
}
