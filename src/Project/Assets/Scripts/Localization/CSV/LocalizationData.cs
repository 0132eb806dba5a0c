using System.Collections.Generic;

namespace BrivaRex.Localization.CSV
{
    /// <summary>
    /// Maps column name to key to value for one language. Empty or missing cells are never stored,
    /// so lookups can fall through to another language.
    /// </summary>
    public class LocalizationData
    {
        public readonly Dictionary<string, Dictionary<string, object>> data;

        /// <summary>
        /// Needs at least two lines. Row 0 names the languages, row 1 is "N;name1;...;nameN", and
        /// each later row is a key followed by N cells per language.
        /// </summary>
        public LocalizationData(string[] textLines, string language)
        {
            data = new Dictionary<string, Dictionary<string, object>>();

            // A missing language gives -2 and a match on the first non-empty cell gives -1. Both
            // clamp to the first language block.
            int languageIndex = IndexOf(textLines[0].Split(new[] { ';' }), language) - 1;
            languageIndex = languageIndex < 0 ? 0 : languageIndex;

            string[] splitHeader = textLines[1].Split(new[] { ';' });
            int headerColumnsCount = int.Parse(splitHeader[0]);
            string[] columnNames = new string[headerColumnsCount];
            // Throws if the header lists fewer than N names.
            System.Array.Copy(splitHeader, 1, columnNames, 0, headerColumnsCount);

            for (int i = 0; i < headerColumnsCount; i++)
            {
                // Repeated column names make Add throw.
                data.Add(columnNames[i], new Dictionary<string, object>());
            }

            for (int i = 2; i < textLines.Length; i++)
            {
                string[] splitLine = textLines[i].Split(new[] { ';' });

                string key = splitLine[0].Trim();

                if (string.IsNullOrEmpty(key))
                    continue;

                string[] valuesForKey = new string[headerColumnsCount];
                // With N = 3 and language index 2, cells 7 to 9 are read.
                int start = languageIndex * headerColumnsCount + 1;
                // Short rows copy what exists. The remaining values stay null.
                if (splitLine.Length > start)
                    System.Array.Copy(splitLine, start, valuesForKey, 0, System.Math.Min(headerColumnsCount, splitLine.Length - start));

                for (int j = 0; j < valuesForKey.Length; j++)
                {
                    if (string.IsNullOrEmpty(valuesForKey[j]))
                        valuesForKey[j] = null;

                    object valueForKey = valuesForKey[j];
                    if (valueForKey != null)
                    {
                        // Font and Sprite cells are loaded from Resources now. A failed load
                        // stores null, which Get treats as missing.
                        switch (columnNames[j])
                        {
                            case "Font":
                                valueForKey = UnityEngine.Resources.Load<UnityEngine.Font>(valuesForKey[j]);
                                break;
                            case "Sprite":
                                valueForKey = UnityEngine.Resources.Load<UnityEngine.Sprite>(valuesForKey[j]);
                                break;
                        }
                        // A later row with the same key overwrites an earlier one.
                        data[columnNames[j]][key] = valueForKey;
                    }
                }
            }
        }

        /// <summary>
        /// Empty cells are skipped and not counted. The match ignores case.
        /// </summary>
        private int IndexOf(string[] arr, string lang)
        {
            int index = 0;
            foreach (var str in arr)
            {
                if (string.IsNullOrEmpty(str))
                    continue;

                if (str.ToLower() == lang.ToLower())
                    return index;
                index++;
            }

            return -1;

        }
    }
}
