using System;
using System.Data;
using Espir_Data;
using Espir_Properties;

namespace ObmeRex
{
    /// <summary>
	/// Static class to manage the Business layer for Search
    /// <para>This class is the layer between the presentation layer</para>
    /// <para> and </para>
    /// <para>the data layer to search for serach items</para>
	/// </summary>

    public static class SearchBus
    {
        /// <summary>
        /// Through this method we execute a search <seealso cref="SearchData.ExecuteSearch(Search, Int64, String)"/>
        /// </summary>
        /// <param name="Input"/>
        /// <param name="RoleCode"/>
        /// <param name="RegionCode"/>
        /// <returns>The Search results</returns>
        public static Search ExecuteSearch(Search Input, Int64 RoleCode, String RegionCode)
        {
            // Only spare-part searches get post-processing; every other level returns the
            // data-layer result unchanged.
            if (Input.Level == "SPAREPART")
            {
                var result = new Search();
                var spbus = new SparePartBus();
                result = SearchData.ExecuteSearch(Input, RoleCode, RegionCode);
                // In advisor builds the article number is shown without leading zeros, so each
                // result row is rewritten in place before it is returned.
                if (Espir_Properties.CurrentBuild.IsAdvisorBuild)
                {
                    foreach (System.Data.DataRow r in result.FindResults.Rows)
                    {
                        // The value is read through ToString, so a DBNull cell turns into an empty
                        // string before the zeros are stripped.
                        r["SAPMMArtNo"] = spbus.RemoveLeadingZerosFromString(r["SAPMMArtNo"].ToString());                        
                    }
                }
                return result;
            }
            else
                return SearchData.ExecuteSearch(Input, RoleCode, RegionCode);
        }
        
    }
}
