/*
 * Turns an English material name into the local language through FrameworkStrings label lookups.
 * The whole name is tried first as one label. If that gives nothing, each space-separated word is
 * translated on its own and the words are rejoined. If nothing changed, the original name is
 * returned.
 */
using System;

namespace Priteza.Framework.Materials
{
    public static class MaterialTranslator
    {
        private const string MaterialTemplateKey = "MATERIAL_TEMPLATE";
        private const string MaterialTemplateGroupKey = "MATERIAL_TEMPLATE_GROUP";

        /// <summary>
        /// Translates the given english material name into the local language based on language customizations
        /// </summary>
        /// <param name="materialName">The material name.</param>
        /// <returns>Translated material name.</returns>
        public static string GetTranslatedMaterialName(string materialName)
        {
            if (!string.IsNullOrEmpty(materialName))
            {
                string translated = TranslateSingleWordPossible(materialName);
                if (!string.IsNullOrEmpty(translated))
                {
                    return translated;
                }
                // Null here means the word-by-word pass changed nothing, so the untouched original
                // name is returned instead.
                string sentense = TranslateWordByWord(materialName);
                if (string.IsNullOrEmpty(sentense))
                {
                    sentense = materialName;
                }

                return sentense;
            }
            return string.Empty;
        }


        /// <summary>
        /// Adds one space after each word, then drops the trailing one. Untranslated words stay as
        /// they are, so for "Red Marble" with only "Marble" known, the result is "Red" followed by
        /// the label for Marble. Null is returned when the rebuilt text equals the input, which
        /// signals that nothing was translated. Runs of spaces collapse to one, so such input comes
        /// back changed even when no word was translated. Empty input gives an empty string.
        /// </summary>
        private static string TranslateWordByWord(string materialName)
        {
            if (!string.IsNullOrEmpty(materialName))
            {
                //Try translation word by word
                string[] parts = materialName.Split(new char[] { ' ' }, System.StringSplitOptions.RemoveEmptyEntries);
                string newSentense = string.Empty;
                foreach (string part in parts)
                {
                    string translatedPart = TranslateSingleWordPossible(part);
                    if (translatedPart == String.Empty)
                    {
                        newSentense += part;
                    }
                    else
                    {
                        newSentense += translatedPart;
                    }
                    newSentense += " ";

                }
                newSentense = newSentense.Remove(newSentense.Length - 1);

                if (materialName.Equals(newSentense, System.StringComparison.InvariantCulture))
                {
                    return null;
                }

                return newSentense;
            }
            return string.Empty;
        }

        /// <summary>
        /// Translates into local language the given label if possible, otherwise returns empty String 
        /// </summary>
        /// <param name="stringToTranslate">A label.</param>
        /// <returns></returns>
        public static string TranslateSingleWordPossible(string stringToTranslate)
        {
            // The group key is tried before the template key, so a label defined under both
            // resolves to its group text.
            string translated = FrameworkStrings.GetStringByFieldNameParts(new string[] { MaterialTranslator.MaterialTemplateGroupKey, stringToTranslate });
            if (translated == string.Empty)
            {
                translated = FrameworkStrings.GetStringByFieldNameParts(new string[] { MaterialTranslator.MaterialTemplateKey, stringToTranslate });
            }

            return translated;
        }
    }
}
