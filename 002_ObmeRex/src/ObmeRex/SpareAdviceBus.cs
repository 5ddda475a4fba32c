using System;
using System.Linq;
using Espir_Data;
using Espir_Properties;

namespace ObmeRex
{
	/// <summary>
	/// Business-layer entry point for spare advice; every member passes straight through to a
	/// single data-layer object shared by all instances.
	/// </summary>
	public class SpareAdviceBus 
	{
        private static SpareAdviceData spareAdviceData;

        /// <summary>
        /// The static constructor creates the shared data object once per application domain,
        /// before any instance member first uses it.
        /// </summary>
        static SpareAdviceBus()
        {
            spareAdviceData = new SpareAdviceData();
        }

        /// <summary>
        /// <para>Retreves <see cref="SpareAdviceList"/> from database</para>
        /// this function calls <see cref="SpareAdviceData.GetFullSpareAdviceList(System.Int32)"/>
        /// </summary>
        /// <param name="SparePartID"></param>
        /// <returns></returns>
        public SpareAdviceList GetFullSpareAdviceList(Int32 SparePartID)
        {
            return spareAdviceData.GetFullSpareAdviceList(SparePartID);
        }
        /// <summary>
        /// <para>Retrieves <see cref="SpareAdvice"/> from database</para>
        /// this function calls <see cref="SpareAdviceData.GetFullSpareAdvice(System.Int32, System.Int32)"/>
        /// </summary>
        /// <param name="SparePartID"></param>
        /// <param name="SpirID"></param>
        /// <returns></returns>
        public SpareAdvice GetFullSpareAdvice(Int32 SparePartID, Int32 SpirID)
        {
            return spareAdviceData.GetFullSpareAdvice(SparePartID, SpirID);
        }
        /// <summary>
        /// <para>Saves <see cref="SpareAdvice"/> to database</para>
        /// this function calls <see cref="SpareAdviceData.SaveSpareAdvice(Espir_Properties.SpareAdvice)"/>
        /// </summary>
        /// <param name="spareAdvice"></param>
        public void SaveSpareAdvice(SpareAdvice spareAdvice)
        {
            spareAdviceData.SaveSpareAdvice(spareAdvice);
        }

        /// <summary>
        /// <para>Retreves <see cref="SpareAdviceList"/> form database</para>
        ///  this function calls <see cref="SpareAdviceData.GetSpareAdviceList(System.Int32, System.Int32)"/>
        /// </summary>
        /// <param name="SpirID"></param>
        /// <param name="SparePartID"></param>
        /// <returns></returns>
        public SpareAdviceList GetSpareAdviceList(Int32 SpirID, Int32 SparePartID)
        {
            return spareAdviceData.GetSpareAdviceList(SpirID, SparePartID);
        }

        /// <summary>
        /// Internal, so only callers inside the business layer can ask whether advice already
        /// exists for an item number within a SPIR.
        /// </summary>
        internal bool CheckSparePartAdvice(int SpirID, string SpirItemNumber)
        {
            return spareAdviceData.CheckSparePartAdvice(SpirID, SpirItemNumber);
        }

        /// <summary>
        /// Resolves the spare part identifier that belongs to an item number within a SPIR; what
        /// comes back when nothing matches is decided by the data layer.
        /// </summary>
        internal int GetSparePartID(int SpirID, string SpirItemNumber)
        {
            return spareAdviceData.GetSparePartID(SpirID, SpirItemNumber);
        }
        }
}
