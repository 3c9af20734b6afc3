/*
 * Turns semicolon-separated localization text into a key-to-text dictionary, optionally layered on
 * a copy of an existing one. Each line starting with TID, bare or quoted, opens an entry from its
 * first two fields. Other non-empty lines are appended to the most recent entry, so one text can
 * span several lines.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Assets.Scripts.Localization.Parsers
{
    public class CsvLocalizationParser : ILocalizationParser
    {
        private const string TextIdKey = "TID";
        private const string TextIdQuotedKey = "\"TID";
        private const char Spliter = ';';
        private const char KeyEncapsulator = '"';

        public Dictionary<string, string> Parse(string data)
        {
            return Parse(data, null);
        }

        public Dictionary<string, string> Parse(string data, Dictionary<string, string> merge)
        {
            // The merge dictionary is copied, not modified; parsed entries overwrite merged ones
            // with the same key, and later duplicates in data overwrite earlier ones.
            Dictionary<string, string> d = (merge != null)? new Dictionary<string, string>(merge) : new Dictionary<string, string>();
            using (StringReader reader = new StringReader(data))
            {
                string line;
                string key = null;
                while ((line = reader.ReadLine()) != null)
                {
                    if (line.StartsWith(TextIdKey))
                    {
                        // Only the first two fields are used, so a value containing a semicolon is
                        // cut at it.
                        string[] s = line.Split(Spliter);
                        // A TID line with no semicolon is skipped, but key still points at the
                        // previous entry, so the continuation lines that follow are appended
                        // there.
                        if (s.Length > 1)
                        {
                            key = s[0].ToUpper();
                            d[key] = s[1];
                        }
                    }
                    else if (line.StartsWith(TextIdQuotedKey))
                    {
                        string[] s = line.Split(Spliter);
                        if (s.Length > 1)
                        {
                            // Removes the surrounding quotes from the key and the value.
                            key = Unquote(s[0]).ToUpper();
                            d[key] = Unquote(s[1]);
                        }
                    }
                    else if (!string.IsNullOrEmpty(line) && key != null)
                    {
                        d[key] += Environment.NewLine + line;
                    }
                }
            }

            return d;
        }

        /// <summary>
        /// Strips at most one quote from each end; inner quotes are left as they are.
        /// </summary>
        private static string Unquote(string field)
        {
            if (field.Length > 0 && field[0] == KeyEncapsulator)
            {
                field = field.Substring(1);
            }

            if (field.Length > 0 && field[field.Length - 1] == KeyEncapsulator)
            {
                field = field.Substring(0, field.Length - 1);
            }

            return field;
        }
    }

}
