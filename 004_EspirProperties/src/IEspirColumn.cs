using System.Collections.Generic;

namespace Espir_Properties
{
    /// <summary>
    /// Defines a collumn in a Espir Spare
    /// Interface for generating Espir Spare
    /// </summary>
    public interface IEspirColumn
    {
        /// <summary>
        /// Gets the header of the column
        /// </summary>
        string ColumnHeaderName { get; }

        /// <summary>
        /// Gets the collumns data
        /// </summary>
        List<string> Data { get; }

        /// <summary>
        /// Loads the collumns data
        /// </summary>
        void Load();
    }
}
