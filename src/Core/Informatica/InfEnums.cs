namespace iValidator.Core.Informatica
{
    /// <summary>
    /// Object kinds, named like the export's elements (a shortcut takes the type it references).
    /// </summary>
    public enum ObjectTypeEnum
    {
        FILE,
        REPOSITORY,
        FOLDER,
        SOURCE,
        TARGET,
        TRANSFORMATION,
        MAPPLET,
        MAPPING,
        CONFIG,
        SESSION,
        TASK,
        WORKLET,
        WORKFLOW,
        EXPRMACRO,
        INSTANCE,
        TASKINSTANCE,
        SESSTRANSFORMATIONINST,
        SESSIONEXTENSION,
        MAPPINGVARIABLE
    }

    /// <summary>
    /// Transformation kinds; clsInfTransformation.TypeTexts gives each one's text in the file and
    /// its tree icon, in this order.
    /// </summary>
    public enum TransformationTypeEnum
    {
        Unknown,
        Source,
        Target,
        Mapplet,
        SOURCEQUALIFIER,
        LOOKUP_PROCEDURE,
        AGGREGATOR,
        CUSTOM_TRANSFORMATION,
        EXPRESSION,
        FILTER,
        INPUT_TRANSFORMATION,
        JOINER,
        XML_GENERATOR,
        XML_PARSER,
        NORMALIZER,
        OUTPUT_TRANSFORMATION,
        RANK,
        ROUTER,
        SEQUENCE,
        SORTER,
        APP_SOURCEQUALIFIER,
        APP_MULTIGROUP_SOURCEQUALIFIER,
        MQ_SOURCEQUALIFIER,
        XML_SOURCEQUALIFIER,
        STORED_PROCEDURE,
        TRANSACTION_CONTROL,
        UNION,
        UPDATE_STRATEGY
    }

    /// <summary>
    /// An instance's TYPE in the file; Partition marks an instance the session runs in several
    /// partitions.
    /// </summary>
    public enum InfInstanceTypeEnum
    {
        Source,
        Target,
        Transformation,
        Mapplet,
        Partition
    }

    public enum InfResultTypeEnum
    {
        Error,
        Warn,
        Info
    }
}
