/*
 * Holds the special characters for CSV handling, with Delimiter and Quote as settable views of the
 * first two slots.
 */
namespace Mono.Csv
{
    public abstract class CsvFileCommon
    {
        /// <summary>
        /// Delimiter, quote, carriage return and line feed; the setters change this array in place.
        /// </summary>
        protected char[] SpecialChars = { ',', '"', '\r', '\n' };
        const int DelimiterIndex = 0;
        const int QuoteIndex = 1;

        protected CsvFileCommon()
        {
        }

        public char Delimiter
        {
            get { return this.SpecialChars[DelimiterIndex]; }
            set { this.SpecialChars[DelimiterIndex] = value; }
        }

        public char Quote
        {
            get { return this.SpecialChars[QuoteIndex]; }
            set { this.SpecialChars[QuoteIndex] = value; }
        }
    }
}
