using System;
using System.Collections.Generic;
using UnityEngine;

namespace BrivaRex.Localization.CSV
{
    public class LocalizationManager
    {
        private LocalizationData localizationData;
        private LocalizationData defLocalizationData;

        private bool isReady = false;

        /// <summary>
        /// Any failure, or a missing asset, leaves isReady false, so every Get returns its default.
        /// </summary>
        public LocalizationManager()
        {
            try
            {
			    TextAsset csvLocalization = PluginManager.Instance.Resources.Localization;
                if (csvLocalization == null)
                    return;

                LoadData(csvLocalization);
                isReady = true;
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }

        /// <summary>
        /// Order is system language, then English, then defValue. A value of another type counts as
        /// missing.
        /// </summary>
        public E Get<E>(string id, E defValue, string column) where E : class
        {
            if (!isReady)
                return defValue;

            object data;

            Dictionary<string, object> valueDictionary;

            if (localizationData.data.TryGetValue(column, out valueDictionary) && valueDictionary.TryGetValue(id, out data) && data as E != null)
            {
                return data as E;
            }
            else if (defLocalizationData.data.TryGetValue(column, out valueDictionary) && valueDictionary.TryGetValue(id, out data) && data as E != null)
            {
                return data as E;
            }
            return defValue;
        }

        public string GetText(string id, string defValue)
        {
            return Get<string>(id, defValue, "Text");
        }

        public Font GetFont(string id, Font defValue)
        {
            return Get<Font>(id, defValue, "Font");
        }

        public Sprite GetSprite(string id, Sprite defValue)
        {
            return Get<Sprite>(id, defValue, "Sprite");
        }

        private void LoadData(TextAsset csv)
        {
            string language = UnityEngine.Application.systemLanguage.ToString();

            // Accepts CRLF and LF line ends. Blank lines give empty keys, which are skipped.
            string[] lines = csv.text.Split(new[] { "\r\n", "\n" }, StringSplitOptions.None);

            localizationData = new LocalizationData(lines, language);

            // English reuses the first parse instead of reading the lines twice.
            if (language == "English")
            {
                defLocalizationData = localizationData;
            }
            else
            {
                defLocalizationData = new LocalizationData(lines, "English");
            }
        }
    }
}
