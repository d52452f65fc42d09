/*
 * Returns the part of a string before its first separator, and applies a replacement to text held
 * in a StringBuilder.
 */
namespace TextCleaning
{
    using System;
    using System.Collections.Generic;
    using System.Text;

    internal partial class TextCleaner
    {
        private string[] separators;

        private List<string> entries;

        #region Mail Address Parser Function

        /// <summary>
        /// The builder is changed in place, so the caller's instance also keeps the replacement.
        /// </summary>
        string ReplaceIn(StringBuilder oStrbuild_OldMailId, string strToBeReplaced, string strReplacedWith)
        {
            oStrbuild_OldMailId.Replace(strToBeReplaced, strReplacedWith);
            return oStrbuild_OldMailId.ToString();
        }

        public string FirstSegment(string value)
        {
            try
            {
                if (!string.IsNullOrEmpty(value))
                {
                    // Empty pieces are dropped, so with separator ";" the value ";a;b" gives "a";
                    // a value made only of separators gives an empty array, the index throws, and
                    // the input is returned unchanged.
                    string[] strDLMailAdrtn = value.Split(separators, StringSplitOptions.RemoveEmptyEntries);

                    value = strDLMailAdrtn[0];
                }
            }
            catch { }
            return value;
        }

        #endregion
    }
}
