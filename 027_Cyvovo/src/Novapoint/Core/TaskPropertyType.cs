namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// The kind of value a task property holds; the task serializers read and write each property by its kind.
    /// </summary>
    public enum TaskPropertyType
    {
        String,
        Integer,
        Char,
        Boolean,
        Double,
        Time,
        Date,
        ShortDate,
        Enum,
        StringList,
        IntegerList,
        Attachment,
        AttachmentList,
        AttachmentBlob,
        AttachmentBlobList,
        NormalInputQuery,
        PredecessorAwareInputQuery,
        ProcessBasedInputQuery,
        CombinedNormalInputAndResultQuery,
        CombinedPredecessorAwareInputAndResultQuery,
        ResultQuery,
        ExternalQuery,
        TaskRelationStrong,
        TaskRelationStrongSingle,
        TaskRelationWeak,
        LineString2D,
        Statistical,
        ReportDefinition,
        Version,
        /// <summary>The design extension's name of the calculation basis query of a process-based task.</summary>
        ProcessedBase = ProcessBasedInputQuery,
        /// <summary>The design extension's name of the calculation basis query of a design task.</summary>
        DesignSolution = NormalInputQuery,
        /// <summary>The field code task's name of its feature selection query.</summary>
        Selection = NormalInputQuery,
        /// <summary>The name other versions give the kind of a property that holds a geometry.</summary>
        Geometry = LineString2D,
        /// <summary>The export tool's name of the feature selection query of an export preprocessing step.</summary>
        AssetData = NormalInputQuery,
        /// <summary>The watershed tool's name of the query of its calculation basis.</summary>
        Watershed = NormalInputQuery,
        /// <summary>The intersection tool's name of the query of its alignments.</summary>
        QueryAlignment = NormalInputQuery,
        /// <summary>The water and sewer tool's name of the query of its trench calculation basis.</summary>
        Make = NormalInputQuery,
        /// <summary>The map and SketchUp tasks' name of the query of the features they work on.</summary>
        QuadriSelection = NormalInputQuery,
        /// <summary>The map tools' name of the query of their target features.</summary>
        FeatureQuery = NormalInputQuery,
        /// <summary>The 3D Warehouse tool's name of the query of its reference point.</summary>
        Input = NormalInputQuery,
        /// <summary>The model server preview task's name of its query of the server's objects.</summary>
        ExternalSelection = ExternalQuery,
        /// <summary>The reference model task's name of the attachment holding its input file.</summary>
        AttachmentFolder = Attachment,
        /// <summary>The location tool options' name of the kind of a property that holds a plain value.</summary>
        Simple = String,

        // Files of other versions name some values by other names: those stand for the same value.
        TaskPropertySelection = NormalInputQuery,
        TaskPropertyInteger = Integer,
        OutputUI = NormalInputQuery,
        STRING_LIST = StringList,
        StringArray = StringList
    }
}
