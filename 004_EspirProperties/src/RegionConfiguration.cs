/*
 * Gathers the type indicators, the BoM title configuration and the SAP MM description
 * configuration for one region. The region constructor loads all three from the database, and Save
 * writes back whichever are non-null.
 */
using System;

namespace Espir_Properties
{
    [Serializable]
    public class RegionConfiguration
    {
        /// <summary>
        /// Leaves all three properties null, so Save on such an instance writes nothing until they
        /// are assigned.
        /// </summary>
        public RegionConfiguration()
        {
        }

        public RegionConfiguration(IDatabase database, int regionCode)
        {
            TypeIndicators = new TypeIndicators();
            TypeIndicators.Load(database, regionCode);

            // Both configurations are obtained through GetInstance and loaded for the region
            // before being stored in the properties.
            BoMTitleConfiguration titleConfig = BoMTitleConfiguration.GetInstance();
            titleConfig.Load(database, regionCode);
            BoMTitleConfiguration = titleConfig;

            SAPMMDescriptions.SAPMMDescriptionConfiguration loDescriptionConfiguration = SAPMMDescriptions.SAPMMDescriptionConfiguration.GetInstance();
            loDescriptionConfiguration.Load(database, regionCode);
            SapmmDescriptionConfiguration = loDescriptionConfiguration;
        }

        public BoMTitleConfiguration BoMTitleConfiguration { get; set; }

        public TypeIndicators TypeIndicators { get; set; }

        public SAPMMDescriptions.SAPMMDescriptionConfiguration SapmmDescriptionConfiguration { get; set; }

        /// <summary>
        /// Null sections are skipped. Each type indicator saves itself, while each configuration is
        /// merged into the object returned by GetInstance through UpdateWith, which also receives
        /// the database.
        /// </summary>
        public void Save(IDatabase database)
        {
            if (BoMTitleConfiguration != null)
            {
                BoMTitleConfiguration titleConfig = BoMTitleConfiguration.GetInstance();
                titleConfig.UpdateWith(BoMTitleConfiguration, database);
            }

            if (TypeIndicators != null)
            {
                foreach (TypeIndicator indicator in TypeIndicators)
                {
                    indicator.Save(database);
                }
            }

            if (SapmmDescriptionConfiguration != null)
            {
                SAPMMDescriptions.SAPMMDescriptionConfiguration loDescriptionConfiguration = SAPMMDescriptions.SAPMMDescriptionConfiguration.GetInstance();
                loDescriptionConfiguration.UpdateWith(SapmmDescriptionConfiguration, database);
            }
        }
    }
}
