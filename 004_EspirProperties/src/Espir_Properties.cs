using System.ComponentModel;

namespace Espir_Properties
{
    /// <summary>
    /// Segment kinds for building a BoM title. The Description attributes hold the display text, so
    /// renaming a member does not change what the user sees.
    /// </summary>
    public enum BoMTitleSegmentTypes
    {
        /// <summary>
        /// Abbreviated name of equipment manufacturer.
        /// </summary>
        [Description("Eq mfc abbrev name")]
        AbbreviatedName = 0,

        /// <summary>
        /// Equipment description.
        /// </summary>
        [Description("Eq description")]
        Description = 1,

        /// <summary>
        /// Abbreviated name or full name of equipment manufacturer.
        /// </summary>
        [Description("Eq mfc abbrev/full name")]
        MfcAbbrevOrFullName = 2,

        /// <summary>
        /// Full name of equipment manufacturer.
        /// </summary>
        [Description("Eq mfc full name")]
        MfcFullName = 3,

        /// <summary>
        /// Model/Type nr of equipment manufacturer.
        /// </summary>
        [Description("Eq mfc model/type no")]
        MfcModelNr = 4,

        /// <summary>
        /// Equipment object type.
        /// </summary>
        [Description("Object type")]
        ObjectType = 5,

        /// <summary>
        /// No segment. Its value is 6, unlike SAPMMDescriptionSegmentTypes, where None is 0.
        /// </summary>
        [Description("None")]
        None = 6
    }

    /// <summary>
    /// The fields available for the cam manual export process
    /// </summary>
    public enum CopyToFields
    {
        /// <summary>
        /// Exporting sapmm manual
        /// </summary>
        SAPMMNr = 0,
        /// <summary>
        /// Exporting EPC manual
        /// </summary>
        EPCNr = 1,
    }

    /// <summary>
    /// A delegate, which is called when a certain group of corrections have to be applied.
    /// </summary>
    public delegate void Correction();

    /// <summary>
    /// How widely the import advisor merges automatically, ordered from no merge up to the whole
    /// database.
    /// </summary>
    public enum ImportAdvisorAutoMergeScope
    {
        None = 0,

        InputFile = 1,

        Project = 2,

        Region = 3,

        Database = 4,
    }

    /// <summary>
    /// Region is the declared default scope. There is no member with value 0, so
    /// default(MergedSharingScope) is not a named value.
    /// </summary>
    [DefaultValue(MergedSharingScope.Region)]
    public enum MergedSharingScope
    {
        [Description("Project")]
        Project = 1,

        [Description("Region")]
        Region = 2,

        [Description("Database")]
        Database = 3
    }


    /// <summary>
    /// A delegate that represents a simple, custom rule.
    /// </summary>
    /// <returns><c>true</c> if the rule was met; otherwise, <c>false</c>.</returns>
    public delegate bool SimpleRuleDelegate();

    /// <summary>
    /// Type of the SapImport
    /// </summary>
    public enum SapImportType
    {
        /// <summary>
        /// The values start at 1, so default(SapImportType) is not a named member.
        /// </summary>
        Location = 1,

        Mainbulk = 2
    }
}
