using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using Espir_Properties;
using Xunit;

namespace Espir.Tests
{
    public class Part004Tests
    {
        /// <summary>
        /// A broken rule shows through IDataErrorInfo (as a bound ErrorProvider reads it), and the
        /// entity's own correction makes the property valid again.
        /// </summary>
        [Theory]
        [InlineData(typeof(Equipment), "NumberUnits", "2.505", "1")]
        [InlineData(typeof(Spir), "SpirDescrip", "  ", "Please supply a valid description")]
        [InlineData(typeof(SpareSpirEquip), "NoPartsEquip", 5, 5)]
        [InlineData(typeof(SpareSpirEquip), "NoPartsEquip", 0, 1)]
        public void RulesReportAndCorrectInvalidValues(Type entityType, string property, object value, object corrected)
        {
            var entity = (GenBusProp)Activator.CreateInstance(entityType);
            PropertyInfo propertyInfo = entityType.GetProperty(property);
            propertyInfo.SetValue(entity, value);
            var errors = (IDataErrorInfo)entity;

            Assert.Equal(value.Equals(corrected), errors[property].Length == 0);

            var rules = (List<Rule>)typeof(GenBusProp).GetMethod("CreateRules", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(entity, null);
            rules.FindAll(r => r.PropertyName == property).ForEach(r => r.CorrectRule(entity));

            Assert.Equal(corrected, propertyInfo.GetValue(entity));
            Assert.Equal(string.Empty, errors[property]);
        }

        /// <summary>
        /// Segments are cut from the last one back until the title fits the threshold; generated text
        /// is capitalised when the rule asks for it, text the user edited keeps its casing.
        /// </summary>
        [Theory]
        [InlineData("pump", "PUMP,Flowserve Corp+")]
        [InlineData("Pump", "Pump,Flowserve Corp+")]
        public void BoMTitleIsTruncatedAndCapitalisedBySegmentRules(string editedFirstSegment, string expected)
        {
            var configuration = BoMTitleConfiguration.GetInstance();
            int threshold = configuration.TruncationThreshold;
            BoMTitleGenerationRule rule1 = configuration.Segment1, rule2 = configuration.Segment2;
            try
            {
                configuration.TruncationThreshold = 20;
                configuration.Segment1 = new BoMTitleGenerationRule { Type = BoMTitleSegmentTypes.Description, AllCapitals = true };
                configuration.Segment2 = new BoMTitleGenerationRule { Type = BoMTitleSegmentTypes.MfcAbbrevOrFullName, TruncateToLength = 10 };
                var title = new EquipmentBoMTitle(1)
                {
                    Segment1 = new BoMTitleSegmentDescription { OriginalValue = "pump", EditedValue = editedFirstSegment },
                    Segment2 = new BomTitleSegmentMfcAbbrevOrFullName { OriginalValue = "Flowserve Corporation", EditedValue = "Flowserve Corporation" }
                };
                title.Configuration = configuration;

                title.UpdateTruncatedTitle();

                Assert.Equal(expected, title.EditedTitle);
            }
            finally
            {
                configuration.TruncationThreshold = threshold;
                configuration.Segment1 = rule1;
                configuration.Segment2 = rule2;
            }
        }

        /// <summary>
        /// The SAP big rules checker reports the characters it does not allow, each once, and strips
        /// them when a segment is regenerated.
        /// </summary>
        [Fact]
        public void SapBigRulesRejectAndRemoveUnsupportedCharacters()
        {
            var checker = (SAPBigRulesCharacters)BoMTitleConfiguration.GetInstance().AllowedCharacters;

            Assert.True(checker.ContainsUnsupportedChars("Seal #1 & ring #2"));
            Assert.Equal("#, &", checker.GetFoundUnsupportedCharsAsText(", "));
            Assert.False(checker.ContainsUnsupportedChars("Valve, ball (2\") 10-1/2"));
            Assert.Equal("Seal 1  ring", checker.RemoveUnsupportedCharactersFrom("Seal #1 & ring\u00b0"));
        }
    }
}
