using System.Collections.Generic;

namespace ObmeRex.Searching
{
    /// <summary>
    /// Creates the finders for a SAP data search: the MainBulk finder for the material master
    /// fields, and the SAPLocations finder when a plant code is asked for.
    /// </summary>
    public static class SAPDataFinderFactory
    {
        /// <summary>
        /// Without a plant code only MainBulk is searched; with only a plant code (and perhaps a
        /// material number) only SAPLocations; otherwise both, MainBulk first.
        /// </summary>
        public static List<ISAPDataFinder> Create(string materialNumber, string plantCode, string baseUnitOfMeasure,
            string manufacturerPartNumber, string manufacturerNumber, string materialDescription, string materialGroup,
            string materialType, string manufacturerFullName, string manufacturerAbbreviatedName)
        {
            List<ISAPDataFinder> finders = new List<ISAPDataFinder>();
            bool mainBulkFilter = !string.IsNullOrEmpty(baseUnitOfMeasure + manufacturerPartNumber + manufacturerNumber
                + materialDescription + materialGroup + materialType + manufacturerFullName + manufacturerAbbreviatedName);

            if (mainBulkFilter || string.IsNullOrEmpty(plantCode))
            {
                finders.Add(new SAPMainBulkDataFinder().WithParameters(new SAPMainBulkDataFinderParameters
                    {
                        MaterialNumber = materialNumber,
                        BaseUnitOfMeasure = baseUnitOfMeasure,
                        ManufacturerPartNumber = manufacturerPartNumber,
                        ManufacturerNumber = manufacturerNumber,
                        MaterialDescription = materialDescription,
                        MaterialGroup = materialGroup,
                        MaterialType = materialType,
                        ManufacturerFullName = manufacturerFullName,
                        ManufacturerAbbreviatedName = manufacturerAbbreviatedName
                    }));
            }

            if (!string.IsNullOrEmpty(plantCode))
            {
                finders.Add(new SAPLocationDataFinder().WithParameters(new SAPLocationDataFinderParameters
                    {
                        MaterialNumber = materialNumber,
                        PlantCode = plantCode
                    }));
            }
            return finders;
        }
    }
}
