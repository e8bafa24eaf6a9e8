/*
 * Immutable holder for one variation's text, option type, remark and processing type, all set only
 * through the constructor. Remark defaults to an empty string and the processing type to Unknown.
 * Unlike the other types here, it is not marked [Serializable].
 */
namespace Priteza.Datamodel.Priteza.Datamodel.IDM
{
    public class IDMVariationInfoType
    {
        private string m_variationText;
        private IDMVarOptionTypes m_optionType;
        private IDMVariationProcessingTypes m_IDMVariationProcessingTypes;
        private string m_remark;

        public IDMVariationInfoType(string variationText, IDMVarOptionTypes optionType, string remark = "", IDMVariationProcessingTypes processingType = IDMVariationProcessingTypes.Unknown)
        {
            m_variationText = variationText;
            m_optionType = optionType;
            m_remark = remark;
            m_IDMVariationProcessingTypes = processingType;
        }

        public string VariationText { get => m_variationText; }

        public IDMVarOptionTypes OptionType { get => m_optionType; }

        public IDMVariationProcessingTypes ProcessingType { get => m_IDMVariationProcessingTypes; }

        public string Remark { get => m_remark; }
    }
}
